// The host's scene building: it plays the part of the Unity editor's scene and prefabs. It builds
// the title level and the "game" level in code, with blank placeholders (a GameObject, a box where
// the game stands on or touches it) and the inspector values the scripts' callers require.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// All builders share the static dictionaries below. BuildUI must run before any FillUI, Parent or
/// UIElement call, because those read s_Panels, s_Place and s_Created, and BuildUI replaces all
/// three each time the game level is built.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// One fixed step of 1/30 s, about 0.0333 s. Host advances the engine by exactly this amount
	/// per frame, so Wait(1) runs 30 frames and Wait(0.5) runs 15.
	/// </summary>
	public const float FRAME = 1.0f / 30.0f;
	/// <summary>
	/// Created only on the first Start and then kept in this static field, so later Starts reuse
	/// the same server and the same Url.
	/// </summary>
	public static TimeServer Server;

	/// <summary>
	/// BuildUI makes one child of the UI root per name, each with a UIPanel. The first segment of
	/// every Layout path must be one of these names, or Parent's s_Panels lookup throws.
	/// </summary>
	public static readonly string[] Panels = {
		"InitPanel", "LoginPanel", "MainPanel", "PausePanel", "FinishPanel", "ShopPanel", "IAPPanel",
		"OptionPanel", "RecordPanel", "CreditPanel", "RankPanel", "FatigueValuePanel", "SlotPanel" };

	/// <summary>Where each UI field's placeholder goes: a panel, "Common" (on every screen), or inside another field's object.</summary>
	static readonly string[] Layout = {
		"InitPanel: m_ItemCanBuyText m_ItemCanBuyCircle m_PlayerNameText m_ShowNameTip m_SingleRunRankNormal_InitMenu m_SingleRunRankNewRecord_InitMenu m_ActiveBtn m_ActiveNowBtn m_HurryUp m_AlreadyGain m_PlayTransform m_FatigueBtnIcon QuitGameTip m_TimeCountDownText m_LifeCurrentText m_TimesIcon m_SubOneIcon m_TaskTimeCountDownText m_TaskRewardNumText m_TaskDistanceText m_NoNetText",
		"LoginPanel: m_LoginProcessTipsText m_PlayerNameTextAuto m_PlayerNameTextModify m_LoadingPlayerNameObject m_ChangeNameButton m_RegistOK m_InsertNameObject",
		"MainPanel: m_ScoreText m_CoinNumText m_ProgressBar m_DeathHurtingBar m_ShowTips m_CountDownIcon m_BuffDoubleCoinsObj m_BuffDoubleSoulObj m_BuffDashObj m_Bloods m_SoulFullTip m_SoulFullTipCircle m_BtnDisable m_GameNewRecord m_DoubleCoinsObj m_DoubleSoulObj m_BoostAheadObj m_DoubleCoinsText m_DoubleSoulText m_BoostAheadText m_RewardCoinTip ResurrectHeroTip m_TipUp m_TipLeft m_TipRight m_TipRevive",
		"MainPanel/m_ShowTips: m_TipDistance",
		"MainPanel/ResurrectHeroTip: ResurrectCostText m_ResurrectMoney m_DeathPicBurn m_DeathPicMonster m_DeathPicBlock m_DeathPicBurnDes m_DeathPicMonsterDes m_DeathPicBlockDes",
		"PausePanel: m_StatsDistanceText m_StatsCoinNumText m_StatsTotalScore m_StatsGhostKill m_PausePanelLifeCurrentText",
		"FinishPanel: m_FinishDistanceText m_FinishCoinNumText m_FinishTotalScore m_FinishGhostKill m_FinishNewRecord m_FinishItemCanBuyText m_FinishItemCanBuyCircle m_SingleRunRankNormal_FinishPanel m_SingleRunRankNewRecord_FinishPanel FatigueRewardTip ChallengeFailureTip ChallengeRewardTip m_FinishPanelLifeCurrentText m_FinishPanelTaskRewardNumText",
		"FinishPanel/FatigueRewardTip: m_FatigueRewardNum",
		"ShopPanel: m_ItemLevel m_ItemPrice m_ItemLevelMax m_ItemEffectNum m_ItemName m_RoleLevel m_RolePrice m_BtnHeroUnlock m_BtnHeroActive m_BtnHeroEquip m_BtnHeroMoney m_SkillMax m_ShopMoney m_BoostDistanceText NotEnoughCoinsTip NeedUnlockHeroTip",
		"IAPPanel: m_IAPMoney m_IAPMask m_TapjoyTip m_ReEnterGameTip",
		"IAPPanel/m_TapjoyTip: m_OfferWallRewards m_OfferWallRewardsNum m_FirstTimeRewards m_FirstTimeRewardsNum",
		"RecordPanel: m_SingleHighscoreText m_SingleLongestRunText m_SingleMostCoinsText m_SingleGhostKillText m_TotalGamesText m_TotalDistanceText m_TotalCoinsText m_TotalGhostKillText m_RecordMoney",
		"OptionPanel: m_SensitivityBar m_MusicOn m_MusicOff m_SoundOn m_SoundOff m_TutorialOn m_TutorialOff",
		"RankPanel: m_RankTipsText m_LoadingInRankPanel m_HighScoreViewController",
		"FatigueValuePanel: m_FatigueIAPMask m_FatiguePanelHeadText",
		"SlotPanel: m_ResultWord m_SpriteText m_MoneyReward m_PullRoot m_RewardPanel m_RewardTipOpen",
	};

	/// <summary>Lengths of the UI arrays, as the code indexes them.</summary>
	static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int> {
		{ "m_ItemLevel", 5 }, { "m_ItemPrice", 5 }, { "m_ItemLevelMax", 5 }, { "m_ItemEffectNum", 5 }, { "m_ItemName", 4 },
		{ "m_RoleLevel", 54 }, { "m_RolePrice", 18 }, { "m_SkillMax", 18 }, { "m_BtnHeroUnlock", 6 }, { "m_BtnHeroActive", 6 },
		{ "m_BtnHeroEquip", 6 }, { "m_BtnHeroMoney", 6 }, { "m_CountDownIcon", 3 }, { "m_Bloods", 3 }, { "m_TimesIcon", 6 },
		{ "m_ResultWord", 8 } };

	/// <summary>Tips and dialogs are hidden until the game shows them.</summary>
	static readonly string[] HiddenAtStart = {
		"FatigueRewardTip", "NotEnoughCoinsTip", "NeedUnlockHeroTip", "QuitGameTip", "ChallengeFailureTip", "ChallengeRewardTip",
		"ResurrectHeroTip", "m_TapjoyTip", "m_ReEnterGameTip", "m_TipUp", "m_TipLeft", "m_TipRight", "m_TipRevive", "m_SubOneIcon", "m_RuneIcon" };

	/// <summary>
	/// Every UI placeholder gets all nine clips, each 0.5 s long and without events, so a script
	/// can play any of these names on any UI object.
	/// </summary>
	static readonly string[] UiClips = { "Show", "ItemAppear", "ItemDisappear", "BuffStart", "BuffEnd", "FatigueSubOnePlay",
		"ChallengeRewardAnim", "FatigueRewardAnim", "Pull" };

	/// <summary>
	/// BuildAudio turns each name into a 0.5 s clip; these 19 come first in SoundController's list,
	/// ahead of the hero sounds.
	/// </summary>
	static readonly string[] Sounds = { "BuyItem", "BuyMoney", "Coin", "CountDown", "Door_Broken", "GetItem", "Highscore", "Hit",
		"Revive", "RewardCoins", "ShowDistanceTip", "SlotFaild", "SlotWin", "SlotWinCoins", "Swing1", "Swing2", "Swing3",
		"Turning", "UnlockHero" };
	/// <summary>
	/// Each prefix is joined with every HeroSounds entry: 6 × 7 = 42 clips from "Hero1_BeAttack" to
	/// "Robot_Shout". With the 19 Sounds, SoundController gets 61 clips.
	/// </summary>
	static readonly string[] HeroSoundPrefix = { "Hero1_", "Hero2_", "Dancer_", "Magician_", "Demon_", "Robot_" };
	static readonly string[] HeroSounds = { "BeAttack", "Cheer1", "Cheer2", "Cheer3", "Death", "Jump", "Shout" };
	/// <summary>
	/// BuildAudio turns these into 30 s clips in MusicController, in this order.
	/// </summary>
	public static readonly string[] Musics = { "Title", "Ready", "InGame", "Reaper", "GameOver", "SlotMachine" };

	// ------------------------------------------------------------------ start
	/// <summary>A fresh engine on Android (invariant locale: month-first dates) with the network up, the
	/// time server on 127.0.0.1, the profile in prefsFile (null: in memory only), and the two levels
	/// registered; then the title level loads.</summary>
	public static void Start(string prefsFile)
	{
		// Set both the default for new threads and the current thread's culture, so number and
		// date formatting is culture-invariant wherever it happens.
		System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		// The engine is reset first; every setting below is then applied to the fresh engine.
		Engine.Reset();
		Application.platform = RuntimePlatform.Android;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Only the first Start creates a server; later Starts keep it.
		if (Server == null) Server = new TimeServer();
		// The game's time requests go to the local server's address.
		Common.TIME_SERVER_URL = Server.Url;
		PlayerPrefs.FilePath = prefsFile;
		// A new binding on every Start; BuildGame later points its listener at the
		// GameUIController object.
		PGHighScoreBinding.sharedInstance = new PGHighScoreBinding();
		// Registering only stores the builders. BuildTitle runs at once through the LoadLevel
		// below, and BuildGame runs only when "game" is loaded.
		Engine.RegisterLevel("title", BuildTitle);
		Engine.RegisterLevel("game", BuildGame);
		Engine.LoadLevel("title");
	}

	static void BuildTitle()
	{
		// The title level is only the main menu object and its script.
		Obj("UI_MainMenu").AddComponent<UI_MainMenu>();
	}

	// ------------------------------------------------------------------ placeholders
	static GameObject Obj(string name, Transform parent = null, Vector3 pos = default(Vector3))
	{
		// With no parent, localPosition below is a world position; with a parent it is relative to
		// that parent.
		GameObject g = new GameObject(name);
		// The parent is set before the position, so pos is read in the parent's space.
		if (parent != null) g.transform.parent = parent;
		g.transform.localPosition = pos;
		return g;
	}

	static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool trigger = false)
	{
		// Adds a collider box. center and size are local; trigger boxes report overlaps instead of
		// blocking.
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.center = center;
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	static Renderer Rend(GameObject g)
	{
		Renderer r = g.AddComponent<Renderer>();
		// Every renderer gets its own new Diffuse material, so no two placeholders share one.
		r.sharedMaterials = new Material[] { new Material(Shader.Find("Diffuse")) };
		return r;
	}

	static Animation Anim(GameObject g, params AnimationClip[] clips)
	{
		Animation a = g.AddComponent<Animation>();
		// Each clip is stored under its own name, so playing it by name finds it.
		foreach (AnimationClip c in clips) a.AddClip(c, c.name);
		return a;
	}

	/// <summary>A clip of the given length; events as time, method name pairs.</summary>
	static AnimationClip Clip(string name, float length, params object[] events)
	{
		List<AnimationEvent> list = new List<AnimationEvent>();
		// The events array is read as (time, method) pairs; the i + 1 < Length test drops an
		// unpaired last element. Convert.ToSingle accepts int or double times. Example:
		// Clip("hurt", 0.6f, 0.6f, "_event_hurt_animation_End") gives one event at 0.6 s, the end
		// of the clip.
		for (int i = 0; i + 1 < events.Length; i += 2) list.Add(new AnimationEvent(Convert.ToSingle(events[i]), (string)events[i + 1]));
		return new AnimationClip(name, length, list.ToArray());
	}

	static GameObject Prefab(string name, string tag)
	{
		// A prefab here is a plain object that differs only by its tag.
		GameObject g = Obj(name);
		g.tag = tag;
		return g;
	}

	// ------------------------------------------------------------------ UI
	static Dictionary<string, Transform> s_Panels;
	/// <summary>
	/// Maps a field name to its Layout path, such as "MainPanel/m_ShowTips". A field listed twice
	/// keeps the last path.
	/// </summary>
	static Dictionary<string, string> s_Place;
	/// <summary>
	/// Every UI placeholder, by object name, including array elements such as m_Bloods0. Parent
	/// looks up nested Layout parents here, and a later object of the same name replaces the
	/// earlier one.
	/// </summary>
	static Dictionary<string, GameObject> s_Created;

	static Transform BuildUI()
	{
		// The UI root is placed at height 10000 and gets the UIPanelManager that GameUIController
		// is given later.
		GameObject ui = Obj("UI", null, new Vector3(0, 10000, 0));
		ui.AddComponent<UIPanelManager>();
		s_Panels = new Dictionary<string, Transform>();
		foreach (string p in Panels)
		{
			// Each panel is parented to the UI root and recorded under its own name for Parent.
			GameObject panel = Obj(p, ui.transform);
			panel.AddComponent<UIPanel>();
			s_Panels[p] = panel.transform;
		}
		// "Common" is a separate root, also at height 10000 but without a UIPanel. Fields missing
		// from Layout end up here, and Host reads its texts as the hud.
		s_Panels["Common"] = Obj("Common", null, new Vector3(0, 10000, 0)).transform;
		s_Place = new Dictionary<string, string>();
		foreach (string line in Layout)
		{
			// "MainPanel/ResurrectHeroTip: ResurrectCostText ..." splits into the path before the
			// colon and the field names after it; the RemoveEmptyEntries option drops the leading
			// space.
			string[] parts = line.Split(':');
			foreach (string f in parts[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) s_Place[f] = parts[0];
		}
		// A fresh map per build, so objects from an earlier game level are not reused as parents.
		s_Created = new Dictionary<string, GameObject>();
		return ui.transform;
	}

	/// <summary>Gives every empty UI field of the script a placeholder: a GameObject with a renderer,
	/// a (button) collider and the UI animations, and the field's component on it.</summary>
	static void FillUI(MonoBehaviour script)
	{
		// Only public instance fields are filled; private and static ones are left alone.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields already set are skipped, so any value a caller assigns before FillUI
			// survives. For example, BuildGame sets slot.m_SlotArray and game.m_PanelManager
			// first.
			if (f.GetValue(script) != null) continue;
			Type t = f.FieldType;
			if (t.IsArray)
			{
				int n;
				// An array is filled only if its name has a length in ArrayLengths and its element
				// type passes IsUI; any other array stays null.
				if (!ArrayLengths.TryGetValue(f.Name, out n) || !IsUI(t.GetElementType())) continue;
				Array a = Array.CreateInstance(t.GetElementType(), n);
				// Elements are named field plus index (m_Bloods0 to m_Bloods2) and all share the
				// field's parent. Because HiddenAtStart matches exact names, array elements are
				// never hidden by it.
				for (int i = 0; i < n; i++) a.SetValue(UIElement(t.GetElementType(), f.Name + i, Parent(f.Name)), i);
				f.SetValue(script, a);
			}
			else if (IsUI(t))
			{
				f.SetValue(script, UIElement(t, f.Name, Parent(f.Name)));
			}
		}
	}

	static bool IsUI(Type t)
	{
		// Besides the three engine types, any MonoBehaviour type defined in the same assembly as
		// SpriteText counts as a UI type.
		return t == typeof(GameObject) || t == typeof(Transform) || t == typeof(Animation)
			|| (typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly == typeof(SpriteText).Assembly);
	}

	static Transform Parent(string field)
	{
		string path;
		// Fields missing from Layout go under Common.
		if (!s_Place.TryGetValue(field, out path)) return s_Panels["Common"];
		string[] parts = path.Split('/');
		Transform t = s_Panels[parts[0]];
		// Each later segment replaces t with the transform of that created object, so the result
		// is the last segment's object. That object must already be in s_Created, or the lookup
		// throws.
		for (int i = 1; i < parts.Length; i++) t = s_Created[parts[i]].transform;
		return t;
	}

	static object UIElement(Type t, string name, Transform parent)
	{
		GameObject g = Obj(name, parent);
		Rend(g);
		// A plain Collider, so button presses have something to hit.
		g.AddComponent<Collider>();
		AnimationClip[] clips = new AnimationClip[UiClips.Length];
		for (int i = 0; i < clips.Length; i++) clips[i] = Clip(UiClips[i], 0.5f);
		Anim(g, clips);
		// Hidden objects are still recorded below, so nested fields can be parented under a tip
		// that starts hidden.
		if (Array.IndexOf(HiddenAtStart, name) >= 0) g.active = false;
		s_Created[name] = g;
		if (t == typeof(GameObject)) return g;
		if (t == typeof(Transform)) return g.transform;
		if (t == typeof(Animation)) return g.animation;
		// For script types, the placeholder carries a new component of that type, and the
		// component is what the field receives.
		return g.AddComponent(t);
	}

	// ------------------------------------------------------------------ the game level
	static void BuildGame()
	{
		// The UI is built first because the gear, the slot machine and every FillUI below need
		// s_Panels and s_Place.
		Transform ui = BuildUI();
		Prefabs p = BuildPrefabs();

		PrefabInterface pi = Obj("PrefabInterface").AddComponent<PrefabInterface>();
		pi.m_EmptyObj = p.Empty;
		pi.m_MonsterArray = p.Monsters;
		pi.m_OrnamentArray = p.Ornaments;
		pi.m_CoinArray = p.Coins;
		// An empty array instead of null, so there are no animated coins.
		pi.m_AnimCoinArray = new GameObject[0];
		pi.m_SectionPrefabArray = p.Sections;
		pi.m_EffectList = p.Effects;
		pi.m_BlockList = p.Blocks;
		pi.m_StuffList = p.Stuff;
		pi.m_Item = p.Items;

		Obj("SceneManager").AddComponent<SceneManager>();

		MonsterPercent percent = Obj("MonsterPercent").AddComponent<MonsterPercent>();
		// Parallel to p.Monsters: Skeleton 40, Bet 30, BigMouth 20, Fire 10, summing to 100.
		percent.m_MonsterTypeList = new List<GameObject>(p.Monsters);
		percent.m_MonsterTypePercentList = new List<float> { 40, 30, 20, 10 };
		// The deltas sum to 0 (−10 + 0 + 5 + 5), so applying them once to the percentages above
		// gives 30, 30, 25, 15, which still sum to 100.
		percent.m_MonsterTypeDeltaPercentList = new List<float> { -10, 0, 5, 5 };
		Obj("MonsterManager").AddComponent<MonsterManager>();

		EffectFactory effects = Obj("EffectFactory").AddComponent<EffectFactory>();
		// Each effect is built through Prefabs.Effect as its own asset; several entries below
		// reuse the EffectHit script under different names.
		effects.EffectBlood = p.Effect("EffectBlood", typeof(EffectBlood));
		effects.EffectPick = p.Effect("EffectPick", typeof(EffectPick));
		effects.EffectHIT = p.Effect("EffectHit", typeof(EffectHit));
		effects.EffectRevive = p.Effect("EffectRevive", typeof(EffectRevive));
		effects.EffectDeathHurt = p.Effect("EffectDeathHurt", typeof(EffectHit));
		effects.EffectDeathDie = p.Effect("EffectDeathDie", typeof(EffectHit));
		effects.EffectMagicianFire = p.Effect("EffectMagicianFire", typeof(EffectHit));
		effects.EffectMagicianIce = p.Effect("EffectMagicianIce", typeof(EffectHit));
		effects.EffectMagicianHoly = p.Effect("EffectMagicianHoly", typeof(EffectHit));
		effects.EffectDoorBroken = p.Effect("EffectDoorBroken", typeof(EffectHit));

		// the hero
		GameObject hero = Obj("Hero", null, Common.START_POS);
		// The hero gets the "Player" tag.
		hero.tag = "Player";
		// Hero and reaper share the same capsule from Controller.
		Controller(hero);
		RoleLogic logic = hero.AddComponent<RoleLogic>();
		// The model root is an empty child of the hero.
		logic.m_ModelRoot = Obj("ModelRoot", hero.transform).transform;
		hero.AddComponent<RoleControl>();
		// The hero's rage effect object has a renderer and is handed to SpeedManager below as its
		// only rage effect.
		GameObject rage = Obj("RageEffect", hero.transform);
		Rend(rage);

		SpeedManager speed = Obj("SpeedManager").AddComponent<SpeedManager>();
		// One rage texture; each normal array has a single empty or default entry.
		speed.m_RageTexArray = new Texture[] { new Texture() };
		speed.m_NormalTexArray = new Texture[1];
		speed.m_NormalShaderArray = new Shader[1];
		speed.m_NormalColorArray = new Color[1];
		speed.m_RageEffectList = new GameObject[] { rage };

		// the reaper
		GameObject death = Obj("Death", null, Common.ROLE_DEAD_POS);
		// The reaper's movement uses the same capsule as the hero.
		Controller(death);
		GameObject deathModel = Obj("DeathModel", death.transform);
		Rend(deathModel);
		// The reaper's clips go on its model child, not on Death itself. Its "hurt" clip calls
		// _event_hurt_animation_End at 0.6 s, its end. Host.Show checks this clip, because it is
		// the first Animation among Death's children.
		Anim(deathModel, Clip("run", 0.8f), Clip("jump", 0.9f), Clip("hurt", 0.6f, 0.6f, "_event_hurt_animation_End"), Clip("injure", 1.0f));
		deathModel.AddComponent<DeathAnimEvent>();
		death.AddComponent<DeathControl>();
		// DeathLogic is given the model that carries the clips.
		death.AddComponent<DeathLogic>().DeathModel = deathModel;

		Obj("SceneBuilder").AddComponent<SceneBuilder>();

		// the start gate and its run-up road
		SceneStartObj start = Obj("SceneStart").AddComponent<SceneStartObj>();
		// The first road is tagged RoadStart.
		start.m_FirstRoad = Obj("FirstRoad", start.transform);
		start.m_FirstRoad.tag = "RoadStart";
		// The box is centred at z −35 and 70 long, so it spans z −70 to 0. Its top is at −0.6 +
		// 0.5 = −0.1, the same height as a normal section from Floor, and it is 5.5 wide, the road
		// width.
		Box(start.m_FirstRoad, new Vector3(0, -0.6f, -35.0f), new Vector3(5.5f, 1, 70));
		// The door stands at z −50, on the run-up road. GameUIController later uses its transform
		// as DoorEffectRoot.
		start.m_Door = Obj("Door", start.transform, new Vector3(0, 0, -50));
		Rend(start.m_Door);
		Anim(start.m_Door, Clip("DoorBreak", 1.0f));
		// side takes −1 and 1 only, giving two walls at x −4 and x 4 beside the door.
		for (int side = -1; side <= 1; side += 2)
		{
			GameObject gate = Obj("GateWall", start.transform, new Vector3(side * 4.0f, 0, -50));
			// The walls go on the off-road building layer.
			gate.layer = Common.OFF_ROAD_BUILDING_COLLIDER;
			// Each box is 2 × 6 × 2 and centred 3 up, so it spans y 0 to 6. Its inner face is at x
			// ±3, just outside the road's ±2.75.
			Box(gate, new Vector3(0, 3, 0), new Vector3(2, 6, 2));
		}

		GameObject cam = Obj("Main Camera");
		// Tagged MainCamera, the tag Camera.main looks for; Host.Show reads the camera through
		// Camera.main.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraFocus>();

		WaterBuild water = Obj("Water").AddComponent<WaterBuild>();
		water.m_WaterMat = new Material(Shader.Find("Water"));
		// Nine tiles in a 3 × 3 grid, 120 apart at y −5. i % 3 − 1 gives x of −120, 0 or 120, and
		// 1 − i / 3 gives z of 120, 0 or −120, so tile 4 is at (0, −5, 0).
		water.m_GridObjSerilizationArray = new GameObject[9];
		for (int i = 0; i < 9; i++)
			water.m_GridObjSerilizationArray[i] = Obj("WaterTile" + i, water.transform, new Vector3((i % 3 - 1) * 120, -5, (1 - i / 3) * 120));
		GameObject sky = Obj("Sky");
		sky.AddComponent<SkyDoom>();
		UVMoveAnim clouds = sky.AddComponent<UVMoveAnim>();
		clouds.m_Mat = new Material(Shader.Find("Sky"));
		// The cloud texture scrolls at 0.05.
		clouds.m_Speed = 0.05f;
		// LightingBuild is given the camera object built above.
		Obj("LightingBuild").AddComponent<LightingBuild>().Camera = cam;
		GameObject shadow = Obj("Shadow");
		Rend(shadow);
		shadow.AddComponent<Shadow>();
		GameObject flag = Obj("WarningFlag");
		Rend(flag);
		flag.AddComponent<WarningFlag>();
		// The gear hangs under Common.
		UI_RotateGear gear = Obj("Gear", s_Panels["Common"]).AddComponent<UI_RotateGear>();
		gear.m_GearSmall = Obj("GearSmall", gear.transform);
		gear.m_GearLarge = Obj("GearLarge", gear.transform);

		Obj("TouchScreenInput").AddComponent<TouchScreenInput>();
		// FillUI creates TutorialManager's fields, including m_TipUp, m_TipLeft, m_TipRight and
		// m_TipRevive, hidden at start. Host.Show reads these four directly.
		FillUI(Obj("TutorialManager").AddComponent<TutorialManager>());
		BuildAudio();

		Obj("DailyTime").AddComponent<DailyTime>();
		FillUI(Obj("TaskSystem").AddComponent<TaskSystem>());
		FatigueValueControl fatigue = Obj("FatigueValueControl").AddComponent<FatigueValueControl>();
		FillUI(fatigue);
		// m_SubOneIcon exists only after FillUI, which creates it under InitPanel and hides it.
		// FatigueValueSubOne therefore has to be added after FillUI.
		fatigue.m_SubOneIcon.AddComponent<FatigueValueSubOne>();

		UI_SlotMachine slot = Obj("SlotMachine", s_Panels["SlotPanel"]).AddComponent<UI_SlotMachine>();
		// Three reels 100 apart along x (0, 100, 200), all at height ITEM_POS[5].
		slot.m_SlotArray = new UI_Slot[3];
		for (int i = 0; i < 3; i++)
		{
			slot.m_SlotArray[i] = Obj("Reel" + i, slot.transform, new Vector3(i * 100, SlotData.ITEM_POS[5], 0)).AddComponent<UI_Slot>();
		}
		// Only the last reel has m_bNotifyEnd set.
		slot.m_SlotArray[2].m_bNotifyEnd = true;
		// m_SlotArray is already set, so FillUI leaves it and fills only the empty fields.
		FillUI(slot);

		GameObject controller = Obj("GameUIController");
		GameUIController game = controller.AddComponent<GameUIController>();
		// Set before FillUI so that FillUI does not replace it.
		game.m_PanelManager = ui.GetComponent<UIPanelManager>();
		game.DoorEffectRoot = start.m_Door.transform;
		FillUI(game);
		// m_RewardCoinTip is a GameObject field, so FillUI adds no text component; this gives it a
		// SpriteText.
		game.m_RewardCoinTip.AddComponent<SpriteText>();
		// The equip buttons start with their renderers off, and Host's control list shows only
		// buttons with enabled renderers.
		foreach (GameObject equip in game.m_BtnHeroEquip) equip.renderer.enabled = false;
		game.m_SensitivityBar.scriptWithMethodToInvoke = game;
		// The sensitivity slider calls game._invoke_Sensitivity; Host's slide command sends this
		// same method name.
		game.m_SensitivityBar.methodToInvoke = "_invoke_Sensitivity";
		PGHighScoreBinding.sharedInstance.m_Listener = controller;
		// The high-score and purchase callbacks both target the GameUIController object.
		IABAndroid.callbackObject = controller;
	}

	static CharacterController Controller(GameObject g)
	{
		CharacterController c = g.AddComponent<CharacterController>();
		// The capsule is 2 high and centred 1 up, so it spans 0 to 2 above the pivot. stepOffset
		// 0.5 lets it climb Stairs' steps: 2.0 over 5 steps is 0.4 each, and 1.0 over 3 steps is
		// about 0.33.
		c.radius = 0.4f;
		c.height = 2.0f;
		c.center = new Vector3(0, 1.0f, 0);
		c.stepOffset = 0.5f;
		return c;
	}

	static void BuildAudio()
	{
		GameObject sound = Obj("SoundController");
		SoundController sc = sound.AddComponent<SoundController>();
		List<AudioClip> clips = new List<AudioClip>();
		foreach (string s in Sounds) clips.Add(new AudioClip(s, 0.5f));
		foreach (string prefix in HeroSoundPrefix)
			foreach (string s in HeroSounds) clips.Add(new AudioClip(prefix + s, 0.5f));
		sc.m_Sounds = clips.ToArray();
		// Four sound sources on one object; AudioManager shares this same array, and Host lists
		// the ones that are playing.
		sc.m_Sources = new AudioSource[4];
		for (int i = 0; i < sc.m_Sources.Length; i++) sc.m_Sources[i] = sound.AddComponent<AudioSource>();

		GameObject music = Obj("MusicController");
		// MusicController is tagged with its own name.
		music.tag = "MusicController";
		MusicController mc = music.AddComponent<MusicController>();
		mc.m_Source = music.AddComponent<AudioSource>();
		mc.m_Musics = new AudioClip[Musics.Length];
		// The music clips are 30 s long, in Musics order.
		for (int i = 0; i < Musics.Length; i++) mc.m_Musics[i] = new AudioClip(Musics[i], 30.0f);

		AudioManager am = Obj("AudioManager").AddComponent<AudioManager>();
		am.m_MusicSource = mc.m_Source;
		// AudioManager gets no sources of its own; it reuses the controllers' ones.
		am.m_SoundSources = sc.m_Sources;
	}

	// ------------------------------------------------------------------ prefabs
	public class Prefabs
	{
		public GameObject Empty;
		public GameObject[] Sections, Blocks, Stuff, Ornaments, Items, Coins, Monsters, Effects;

		public GameObject Effect(string name, Type script)
		{
			// The asset flag is switched on and off around this one object, so Effect also works
			// when called after BuildPrefabs has switched the flag off, as BuildGame does.
			Engine.BuildingAssets = true;
			GameObject g = Obj(name);
			g.AddComponent(script);
			Engine.BuildingAssets = false;
			return g;
		}
	}

	static Prefabs BuildPrefabs()
	{
		// Everything up to the flag reset at the end of this method, the hero models included, is
		// built with BuildingAssets on.
		Engine.BuildingAssets = true;
		Prefabs p = new Prefabs();
		// A tagged blank object with no components.
		p.Empty = Prefab("Empty", "CEmpty");

		// Road width 5.5. The section builders use the literal 5.5 and its half, 2.75, so the road
		// spans x −2.75 to 2.75.
		const float W = 5.5f;
		// Floor tops: normal −0.1, high 1.9, low −1.1. Link pieces are 5 long and the others 15;
		// the slopes climb from −0.1 to 1.9 and from −1.1 to −0.1.
		p.Sections = new GameObject[] {
			Floor("SectionNormal", "RoadNormal", 15, -0.1f),
			Floor("SectionTurn", "RoadTurn", 15, -0.1f),
			Broken("SectionBroken", "RoadBroken", 15, 0.25f),
			Floor("SectionLink", "RoadLink", 5, -0.1f),
			Floor("SectionBothTurn", "RoadBothTurn", 15, -0.1f),
			Floor("SectionHigh", "RoadHigh", 15, 1.9f),
			Floor("SectionHighLink", "RoadHighLink", 5, 1.9f),
			Stairs("SectionHighSlope", "RoadHighSlope", 15, -0.1f, 1.9f, 5),
			Floor("SectionLow", "RoadLow", 15, -1.1f),
			Floor("SectionLowLink", "RoadLowLink", 5, -1.1f),
			Stairs("SectionLowSlope", "RoadLowSlope", 15, -1.1f, -0.1f, 3),
			Broken("SectionBigBroken", "RoadBigBroken", 10, -0.75f),
		};

		string[] blocks = { "FireWall", "Tree", "FallTree", "Skull", "Vine", "Crystal" };
		p.Blocks = new GameObject[blocks.Length];
		for (int i = 0; i < blocks.Length; i++)
		{
			GameObject b = Prefab("Block" + blocks[i], "Block" + blocks[i]);
			b.layer = Common.ROAD_BLOCK_COLLIDER;
			// Blocks from BLOCK_VINE's enum index onward are high. Their box is centred 2.5 up and
			// 1.4 tall (1.8 to 3.2); the others are centred at −0.2 and 2 tall (−1.2 to 0.8). All
			// are a full 5.5 wide.
			bool high = i >= (int)BlockID.BLOCK_VINE;
			Box(b, new Vector3(0, high ? 2.5f : -0.2f, 0), new Vector3(W, high ? 1.4f : 2.0f, 1));
			Rend(b);
			b.AddComponent<RoadHelpCollider>().m_Type = RoadHelpCollider.ColliderType.TYPE_BLOCK;
			p.Blocks[i] = b;
		}

		p.Stuff = new GameObject[6];
		for (int i = 0; i < 6; i++) { p.Stuff[i] = Prefab("Stuff" + i, "Stuff" + i); Rend(p.Stuff[i]); }

		string[] ornaments = { "Torch", "Bird", "Stone1", "Stone2", "Tree", "Crystal", "Flag", "Lighthouse" };
		p.Ornaments = new GameObject[ornaments.Length];
		for (int i = 0; i < ornaments.Length; i++) { p.Ornaments[i] = Prefab("Ornament" + ornaments[i], "Ornament" + ornaments[i]); Rend(p.Ornaments[i]); }

		string[] items = { "ItemMagnet", "ItemDash", "ItemTreasure", "ItemSpin" };
		p.Items = new GameObject[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			GameObject item = Prefab(items[i], items[i]);
			Box(item, Vector3.zero, new Vector3(1.5f, 1.5f, 1.5f), true);
			Rend(item);
			// Item_Type is cast from the array index, so the names above must keep the enum's
			// order.
			item.AddComponent<ItemControl>().m_ItemType = (Item_Type)i;
			p.Items[i] = item;
		}

		string[] coins = { "Coin", "CoinGreen", "CoinBlue", "CoinRed", "CoinPurple" };
		p.Coins = new GameObject[coins.Length];
		for (int i = 0; i < coins.Length; i++)
		{
			GameObject coin = Prefab(coins[i], coins[i]);
			coin.layer = Common.COIN_LAYER;
			Box(coin, Vector3.zero, new Vector3(1, 1, 1), true);
			Rend(coin);
			// Values follow array order: Coin 1, CoinGreen 2, CoinBlue 3, CoinRed 4, CoinPurple 5.
			coin.AddComponent<CoinControl>().m_Value = i + 1;
			p.Coins[i] = coin;
		}

		MonsterControl.MonsterType[] types = { MonsterControl.MonsterType.Skeleton, MonsterControl.MonsterType.Bet,
			MonsterControl.MonsterType.BigMouth, MonsterControl.MonsterType.Fire };
		p.Monsters = new GameObject[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			// Every monster root shares the "Monster" tag; only the root's name tells the types
			// apart.
			GameObject root = Prefab("Monster" + types[i], "Monster");
			GameObject body = Obj("Body", root.transform);
			Anim(body, Clip("fly", 1.0f));
			GameObject model = Obj(types[i] == MonsterControl.MonsterType.Fire ? "Fire" : "Model", body.transform);
			Rend(model);
			// The attack clip is 1.2 s long, with the damage event at 0.8 s and the end event at
			// 1.2 s.
			Anim(model, Clip("idle", 1.0f), Clip("attack", 1.2f, 0.8f, "_event_Attack_Damage", 1.2f, "_event_AttackEnd"), Clip("die", 0.5f));
			// MonsterControl sits on the model, two levels below the root that goes into
			// p.Monsters.
			model.AddComponent<MonsterControl>().m_monsterType = types[i];
			p.Monsters[i] = root;
		}

		GameObject lightning = Prefab("Lightning", "Effect");
		lightning.AddComponent<Lighting>();
		GameObject land = Prefab("LandEffect", "Effect");
		land.AddComponent<Revive>();
		p.Effects = new GameObject[] { lightning, land };

		RoleType[] heroes = { RoleType.MAN_HERO, RoleType.GIRL_HERO, RoleType.GIRL_DANCER, RoleType.MAN_MAGICIAN, RoleType.DEMON_HERO, RoleType.ROBOT_HERO };
		// The hero models are registered as resources "Prefabs/Hero/ROLE1" to "ROLE6", numbered
		// from 1 in the order of heroes.
		for (int i = 0; i < heroes.Length; i++) Resources.Register("Prefabs/Hero/ROLE" + (i + 1), Hero("ROLE" + (i + 1), heroes[i]));
		Engine.BuildingAssets = false;
		return p;
	}

	/// <summary>A section floor: a box along z from 0 to length whose top is at height.</summary>
	static GameObject Floor(string name, string tag, float length, float height)
	{
		GameObject g = Prefab(name, tag);
		// The box is centred at length/2, so it spans z 0 to length, and 0.5 below height with a
		// thickness of 1, so its top is at height. For example, (15, −0.1) gives centre (0, −0.6,
		// 7.5).
		Box(g, new Vector3(0, height - 0.5f, length * 0.5f), new Vector3(5.5f, 1, length));
		Rend(g);
		return g;
	}

	/// <summary>A broken section: floor on the left up to x = edge, a ditch on the right with a help
	/// floor that is only on during a dash. The right-hand variant is the mirror (scale x -1).</summary>
	static GameObject Broken(string name, string tag, float length, float edge)
	{
		GameObject g = Prefab(name, tag);
		// The solid part runs from the left edge at x −2.75 to x = edge. With edge 0.25, w = 3 and
		// the centre is −1.25. With edge −0.75, w = 2, spanning −2.75 to −0.75.
		float w = edge + 2.75f;
		Box(g, new Vector3(edge - w * 0.5f, -0.6f, length * 0.5f), new Vector3(w, 1, length));
		Rend(g);
		GameObject help = Obj("DitchHelp", g.transform);
		help.tag = tag;
		// The help floor fills the rest, from edge to 2.75. Edge 0.25 gives 2.5 wide and edge
		// −0.75 gives 3.5 wide. Its top is also at −0.1.
		float hw = 2.75f - edge;
		Box(help, new Vector3(edge + hw * 0.5f, -0.6f, length * 0.5f), new Vector3(hw, 1, length));
		help.AddComponent<RoadHelpCollider>().m_Type = RoadHelpCollider.ColliderType.TYPE_DITCH;
		return g;
	}

	/// <summary>A slope as a staircase of steps low enough for the controller's step offset.</summary>
	static GameObject Stairs(string name, string tag, float length, float from, float to, int steps)
	{
		GameObject g = Prefab(name, tag);
		Rend(g);
		// Step i spans z from i·step to (i+1)·step, and its top is at from + (to − from)(i +
		// 1)/steps. For the high slope, 15 / 5 gives steps 3 long rising 0.4 each: −0.1 → 0.3,
		// then 0.7, and so on to 1.9.
		float step = length / steps;
		for (int i = 0; i < steps; i++)
		{
			GameObject s = Obj("Step" + i, g.transform);
			s.tag = tag;
			float top = from + (to - from) * (i + 1) / steps;
			Box(s, new Vector3(0, top - 0.5f, step * (i + 0.5f)), new Vector3(5.5f, 1, step));
		}
		return g;
	}

	/// <summary>A hero model: renderer, laser, animations with their events, and its weapon trails.</summary>
	static GameObject Hero(string name, RoleType type)
	{
		GameObject root = Obj(name);
		GameObject body = Obj("Body", root.transform);
		GameObject laser = Obj("Laser", root.transform);
		// The laser starts with its renderer disabled.
		Rend(laser).enabled = false;
		RoleAnimEvent ev = root.AddComponent<RoleAnimEvent>();
		ev.m_HeroRenderers = new Renderer[] { Rend(body) };
		// The event script's m_RoleAnimEvent field refers to the script itself.
		ev.m_RoleAnimEvent = ev;
		ev.m_LaserEffect = laser;
		// The role position marker sits 1 unit up from the model root.
		ev.m_RolePosObj = Obj("RolePos", root.transform, new Vector3(0, 1, 0)).transform;

		bool demon = type == RoleType.DEMON_HERO;
		List<AnimationClip> clips = new List<AnimationClip> { Clip("run", 0.8f), Clip("jump", 0.9f), Clip("hurt", 0.5f, 0.5f, "_event_Animation_End") };
		for (int i = 1; i <= 3; i++)
		{
			// The demon's attacks add wave start and end events at 0.1 s and 0.4 s. Both variants
			// end their 0.45 s clips with _event_Animation_End.
			clips.Add(demon
				? Clip("attack" + i, 0.45f, 0.05f, "_event_Attack_Start", 0.1f, "_event_Wave_Start", 0.15f, "_event_Attack_Hit", 0.35f, "_event_Attack_End", 0.4f, "_event_Wave_End", 0.45f, "_event_Animation_End")
				: Clip("attack" + i, 0.45f, 0.05f, "_event_Attack_Start", 0.15f, "_event_Attack_Hit", 0.35f, "_event_Attack_End", 0.45f, "_event_Animation_End"));
		}
		Anim(root, clips.ToArray());

		// Only the demon and robot cases below use these three trail materials.
		Material[] mats = { new Material(Shader.Find("Trail1")), new Material(Shader.Find("Trail2")), new Material(Shader.Find("Trail3")) };
		switch (type)
		{
			case RoleType.MAN_HERO:
				WeaponTrailControl w = root.AddComponent<WeaponTrailControl>();
				w.m_WeaponTrail_Left = Trail(root, "TrailL");
				w.m_WeaponTrail_Right = Trail(root, "TrailR");
				break;
			case RoleType.GIRL_HERO:
				GirlWeaponTrailControl g = root.AddComponent<GirlWeaponTrailControl>();
				g.m_WeaponTrail_Left1 = Trail(root, "TrailL1");
				g.m_WeaponTrail_Left2 = Trail(root, "TrailL2");
				g.m_WeaponTrail_Left3 = Trail(root, "TrailL3");
				g.m_WeaponTrail_Right = Trail(root, "TrailR");
				break;
			case RoleType.GIRL_DANCER:
				DancerTrailControl d = root.AddComponent<DancerTrailControl>();
				d.m_WeaponTrail_Left = Trail(root, "TrailL");
				d.m_WeaponTrail_Right = Trail(root, "TrailR");
				break;
			case RoleType.MAN_MAGICIAN:
				MagicianTrailControl m = root.AddComponent<MagicianTrailControl>();
				m.m_WeaponTrail_Left = Trail(root, "TrailL");
				m.m_WeaponTrail_Right = Trail(root, "TrailR");
				break;
			case RoleType.DEMON_HERO:
				DemonTrailControl dt = root.AddComponent<DemonTrailControl>();
				dt.m_WeaponTrail_Right = Trail(root, "TrailR");
				dt.WeaponTrailMats = mats;
				// Waves sit on the model's forward axis, 1 up and the given distance ahead.
				dt.m_Wave1Attack1 = Wave(root, "Wave1Attack1", 2);
				dt.m_Wave2Attack1 = Wave(root, "Wave2Attack1", 3);
				// the second wave of an attack reaches the reaper where it keeps pace, about 8 ahead
				dt.m_Wave2Attack2 = Wave(root, "Wave2Attack2", 8);
				dt.m_Wave3Attack1 = Wave(root, "Wave3Attack1", 4);
				dt.m_Wave3Attack2 = Wave(root, "Wave3Attack2", 8);
				break;
			case RoleType.ROBOT_HERO:
				RobotTrailControl r = root.AddComponent<RobotTrailControl>();
				r.m_WeaponTrail_Left = Trail(root, "TrailL");
				r.m_WeaponTrail_Right = Trail(root, "TrailR");
				r.WeaponTrailMats = mats;
				r.m_LBase = Obj("LBase", root.transform, new Vector3(-0.5f, 1, 0.5f));
				r.m_RBase = Obj("RBase", root.transform, new Vector3(0.5f, 1, 0.5f));
				// The hands are 4 ahead of their bases, and the BaseHand fields are set to the
				// hands' own transforms.
				r.m_LHand = Obj("LHand", root.transform, new Vector3(-0.5f, 1, 4));
				r.m_RHand = Obj("RHand", root.transform, new Vector3(0.5f, 1, 4));
				r.m_LBaseHand = r.m_LHand.transform;
				r.m_RBaseHand = r.m_RHand.transform;
				break;
		}
		return root;
	}

	static MeleeWeaponTrail Trail(GameObject root, string name)
	{
		// Every trail object is 1 up and 0.5 ahead of the model root.
		return Obj(name, root.transform, new Vector3(0, 1, 0.5f)).AddComponent<MeleeWeaponTrail>();
	}

	static GameObject Wave(GameObject root, string name, float ahead)
	{
		GameObject w = Obj(name, root.transform, new Vector3(0, 1, ahead));
		w.AddComponent<DemonWaveControl>();
		return w;
	}
}
