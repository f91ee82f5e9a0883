// The host's frame loop and commands: it runs frames at a fixed 1/30 s, passes the player's
// touches, tilts, keys and button presses in, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Commands act on whatever level is loaded; Show needs the game level for all its lines except the
/// first.
/// </summary>
public static class Host
{
	public static void Frames(int n)
	{
		// Each frame advances the engine by exactly FRAME, whatever the real time.
		for (int i = 0; i < n; i++) Engine.Step(GameScene.FRAME);
	}

	/// <summary>
	/// Seconds are rounded to whole frames: 1 s gives 30, 0.5 s gives 15, and anything under half a
	/// frame gives 0.
	/// </summary>
	public static void Wait(float seconds) { Frames((int)Math.Round(seconds / GameScene.FRAME)); }

	/// <summary>A button press: the handler method of the script that has it, as an EZGUI button calls it.</summary>
	public static bool Press(string handler, string arg = null)
	{
		foreach (GameObject g in Engine.SceneObjects)
			foreach (MonoBehaviour mb in g.GetComponentsInChildren<MonoBehaviour>())
			{
				// GetComponentsInChildren also returns descendants' scripts. Because every object
				// is visited on its own, skipping those keeps each script checked once, under its
				// own object.
				if (mb.gameObject != g) continue;
				MethodInfo m = mb.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance);
				// The method must take no argument when arg is null, and exactly one otherwise;
				// arg is passed as a string.
				if (m == null || m.GetParameters().Length != (arg == null ? 0 : 1)) continue;
				// The first match in scene order is invoked. If it throws, the inner exception is
				// counted, stored and logged, and the press still reports true.
				try { m.Invoke(mb, arg == null ? null : new object[] { arg }); }
				catch (TargetInvocationException e) { Engine.ExceptionCount++; Engine.LastException = e.InnerException; Debug.LogError(e.InnerException); }
				return true;
			}
		return false;
	}

	/// <summary>A swipe over three frames, or a tap over two.</summary>
	public static void Swipe(string direction)
	{
		Vector2 from = new Vector2(Screen.width / 2, Screen.height / 2);
		// A 200-pixel stroke from the screen centre; any direction word other than up, down or
		// left means right.
		Vector2 d = direction == "up" ? new Vector2(0, 200) : direction == "down" ? new Vector2(0, -200)
			: direction == "left" ? new Vector2(-200, 0) : new Vector2(200, 0);
		// One touch set per frame: it begins at the centre, moves halfway with a delta of 100, and
		// ends at the full offset.
		Engine.QueueTouches(
			new Touch[] { new Touch(from, Vector2.zero, TouchPhase.Began) },
			new Touch[] { new Touch(from + d * 0.5f, d * 0.5f, TouchPhase.Moved) },
			new Touch[] { new Touch(from + d, d * 0.5f, TouchPhase.Ended) });
		Frames(3);
	}

	public static void Tap()
	{
		Vector2 at = new Vector2(Screen.width / 2, Screen.height / 2);
		Engine.QueueTouches(new Touch[] { new Touch(at, Vector2.zero, TouchPhase.Began) }, new Touch[] { new Touch(at, Vector2.zero, TouchPhase.Ended) });
		Frames(2);
	}

	/// <summary>Runs one typed command; returns false for quit.</summary>
	public static bool Command(string line, TextWriter output)
	{
		// At most two parts: the command word and the rest of the line. A blank line does nothing
		// and keeps the loop going.
		string[] w = line.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string arg = w.Length > 1 ? w[1].Trim() : null;
		switch (w[0])
		{
			// A missing or non-numeric argument makes float.Parse throw out of Command.
			case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "press":
				// The first word is the handler name, and everything after it is passed as one
				// string argument.
				string[] p = arg.Split(new char[] { ' ' }, 2);
				if (!Press(p[0], p.Length > 1 ? p[1] : null)) output.WriteLine("no button " + p[0]);
				break;
			case "slide":
				string[] v = arg.Split(' ');
				// The slider is found by object name. The new value is then passed on by sending
				// the slider's method name, as the slider itself would.
				UISlider slider = GameObject.Find(v[0]).GetComponent<UISlider>();
				slider.Value = float.Parse(v[1], CultureInfo.InvariantCulture);
				slider.scriptWithMethodToInvoke.SendMessage(slider.methodToInvoke);
				break;
			case "swipe": Swipe(arg); break;
			case "tap": Tap(); break;
			case "tilt": Engine.Tilt(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			// Key names are parsed without regard to case; one frame runs so the game sees the
			// press.
			case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Frames(1); break;
			// Any argument other than "on" counts as losing focus.
			case "focus": Engine.SendApplicationFocus(arg == "on"); Frames(1); break;
			case "show": output.Write(Show()); break;
			case "prefs": foreach (KeyValuePair<string, object> kv in PlayerPrefs.All) output.WriteLine(kv.Key + " = " + kv.Value); break;
			// The profile is saved before the loop ends.
			case "quit": PlayerPrefs.Save(); return false;
			default: output.WriteLine("unknown command " + w[0]); break;
		}
		// Quitting from inside the game also ends the command loop.
		if (Engine.QuitRequested) return false;
		return true;
	}

	static string Texts(Transform root)
	{
		StringBuilder sb = new StringBuilder();
		foreach (SpriteText t in root.gameObject.GetComponentsInChildren<SpriteText>())
			if (t.Text.Length > 0) sb.Append(" " + t.name.Replace("m_", "") + "=" + t.Text);
		return sb.ToString();
	}

	/// <summary>The buttons shown and the sliders' values.</summary>
	static string Controls(Transform root)
	{
		StringBuilder sb = new StringBuilder();
		foreach (Renderer r in root.gameObject.GetComponentsInChildren<Renderer>())
			if (r.name.Contains("Btn") && r.enabled && r.gameObject.activeInHierarchy) sb.Append(" " + r.name.Replace("m_", ""));
		foreach (UISlider s in root.gameObject.GetComponentsInChildren<UISlider>())
			sb.Append(string.Format(CultureInfo.InvariantCulture, " {0}={1:0.##}", s.name.Replace("m_", ""), s.Value));
		return sb.ToString();
	}

	/// <summary>What the screen shows: the panel and its texts, open tips, the hero, the run, the reaper, camera and audio.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		GameUIController ui = GameUIController.m_pIns;
		// Before the game level exists there is no controller, so only the level name is printed.
		if (ui == null) return "level: " + Application.loadedLevelName + "\n";
		UIPanel panel = ui.m_PanelManager.CurrentPanel;
		sb.AppendLine("panel: " + (panel == null ? "-" : panel.name));
		if (panel != null) sb.AppendLine("texts:" + Texts(panel.transform) + "\ncontrols:" + Controls(panel.transform));
		sb.AppendLine("hud:" + Texts(GameObject.Find("Common").transform));
		// Fatigue defaults to LIFE_MAX when unsaved. The hero index is printed plus one, matching
		// the ROLE1 to ROLE6 numbering.
		sb.AppendLine(string.Format("profile: name {0} money {1} fatigue {2} hero {3} tutorial {4}", PlayerPrefs.GetString("PlayerName"),
			PlayerPrefs.GetInt("TOTAL_MONEY"), PlayerPrefs.GetInt("FATIGUEVALUE", Common.LIFE_MAX), PlayerPrefs.GetInt("ACTIVE_ROLE") + 1,
			PlayerPrefs.GetInt("SETTING_TUTORIAL") == 1 ? "on" : "off"));
		List<string> tips = new List<string>();
		foreach (FieldInfo f in typeof(GameUIController).GetFields())
		{
			GameObject g = f.GetValue(ui) as GameObject;
			// Tips are controller GameObject fields with "Tip" in the name that are active, except
			// the ones listed here.
			if (g != null && f.Name.Contains("Tip") && g.activeInHierarchy && f.Name != "m_ShowTips" && f.Name != "m_ShowNameTip" && !f.Name.Contains("SoulFullTip") && f.Name != "m_RewardCoinTip")
				tips.Add(f.Name.Replace("m_", ""));
		}
		TutorialManager tm = TutorialManager.m_pIns;
		// The tutorial tips live on TutorialManager, so they are checked separately by object
		// name.
		foreach (GameObject g in new GameObject[] { tm.m_TipUp, tm.m_TipLeft, tm.m_TipRight, tm.m_TipRevive })
			if (g.activeInHierarchy) tips.Add(g.name.Replace("m_", ""));
		sb.AppendLine("tips: " + (tips.Count == 0 ? "-" : string.Join(" ", tips)));

		RoleControl hero = RoleControl.m_pIns;
		int hp = 0;
		// hp counts the blood icons whose renderer is on, from 0 up to the array's length of 3.
		foreach (GameObject b in ui.m_Bloods) if (b.renderer.enabled) hp++;
		sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "hero: {0} pos {1} heading {2:F0} state {3}{4}{5} hp {6} role {7}",
			RoleLogic.m_pIns.m_ID, hero.transform.position, Heading(hero.transform), hero.getCharacterState(),
			hero.m_bDead ? " dead" : "", hero.m_bDash ? " dash" : "", hp, RoleLogic.m_pIns.m_RoleType));
		CreateRoadInfo road = SceneBuilder.m_pIns.m_CurrentRoad;
		sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "run: distance {0:F1} coins {1} kills {2} speed {3:F2} fever {4:F2} paused {5}",
			ui.m_Distance, ui.m_CoinNum, ui.m_GhostKill, SpeedManager.m_pIns.speed, ui.m_ProgressBar.Value, ui.m_PauseGame ? "yes" : "no"));
		// The road's ID is printed only when the current road has an object.
		sb.AppendLine(string.Format("road: {0} {1} roads built {2}, monsters on it {3}", road.m_Obj == null ? "-" : road.m_Obj.name,
			road.m_Obj == null ? "" : road.m_ID.ToString(), SceneBuilder.m_pIns.m_RoadID, MonstersOn(road)));
		sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "reaper: pos {0} state {1}{2} hurting bar {3:F2}",
			DeathControl.m_pIns.transform.position, DeathControl.m_pIns.m_characterState,
			DeathControl.m_pIns.GetComponentsInChildren<Animation>()[0].IsPlaying("hurt") ? " hurt" : "", ui.m_DeathHurtingBar.Value));
		sb.AppendLine("camera: " + Camera.main.transform.position);
		int lightning = 0, effects = 0;
		foreach (GameObject g in Engine.SceneObjects)
		{
			if (g.GetComponent<Lighting>() != null) lightning++;
			// Each effect object is counted once, however many children it has.
			if (g.GetComponent<EffectBase>() != null) effects++;
		}
		sb.AppendLine(string.Format("scenery: sky {0} shadow {1} water centre {2} lightning {3} effects {4} warning flag {5}",
			SkyDoom(), Shadow.m_pIns.transform.position, WaterCentre(), lightning, effects, WarningFlag.m_pIns.renderer.enabled ? "on" : "off"));
		sb.AppendLine("audio: " + Audio());
		if (Engine.ExceptionCount > 0) sb.AppendLine("errors: " + Engine.ExceptionCount + " (last: " + Engine.LastException.Message + ")");
		return sb.ToString();
	}

	static Vector3 SkyDoom() { return GameObject.Find("Sky").transform.position; }

	/// <summary>The middle of the nine water tiles.</summary>
	static Vector3 WaterCentre()
	{
		Vector3 sum = Vector3.zero;
		foreach (GameObject tile in GameObject.Find("Water").GetComponent<WaterBuild>().m_GridObjSerilizationArray) sum += tile.transform.position;
		// Divides by 9 to match the nine tiles built; at build time the result is (0, −5, 0).
		return sum / 9;
	}

	static float Heading(Transform t)
	{
		Vector3 f = t.forward;
		// Heading in degrees from +z: forward along +z gives 0, +x gives 90 and −x gives −90.
		return (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI);
	}

	static int MonstersOn(CreateRoadInfo road)
	{
		List<GameObject> list;
		// Monsters are keyed by the road object's name; a missing road or an absent key gives 0.
		return road.m_Obj != null && MonsterManager.m_pIns.m_MonsterMap.TryGetValue(road.m_Obj.name, out list) ? list.Count : 0;
	}

	static string Audio()
	{
		StringBuilder sb = new StringBuilder();
		AudioSource music = MusicController.m_pIns.m_Source;
		sb.Append("music " + (music.clip == null ? "-" : music.clip.name) + (music.isPlaying ? " playing" : " stopped") + (music.mute ? " muted" : ""));
		if (AudioListener.pause) sb.Append(" (paused)");
		foreach (AudioSource s in SoundController.m_pIns.m_Sources)
			if (s.isPlaying) sb.Append(", sound " + s.clip.name + (s.mute ? " muted" : ""));
		return sb.ToString();
	}
}
