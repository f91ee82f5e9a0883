using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does (title level, then "game") and plays it.</summary>
public static class Play
{
	public static GameUIController UI { get { return GameUIController.m_pIns; } }
	public static string Panel { get { return UI.m_PanelManager.CurrentPanel.name; } }

	/// <summary>The title level of a fresh start, on a seeded profile with these prefs changed.</summary>
	public static void Load(params object[] prefs)
	{
		Engine.Log = TextWriter.Null;
		GameScene.Start(null);
		Random.seed = 0;
		if (prefs.Length > 0) ProfileManager.GetSingleton().Init();
		for (int i = 0; i + 1 < prefs.Length; i += 2)
		{
			if (prefs[i + 1] is string) PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
			else PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
		}
	}

	/// <summary>Load, then the game level loads and starts.</summary>
	public static void Start(params object[] prefs)
	{
		Load(prefs);
		Host.Frames(2);
	}

	/// <summary>A started run without the tutorial, the hero on the first road.</summary>
	public static void StartRun(params object[] prefs)
	{
		object[] all = new object[prefs.Length + 4];
		new object[] { "SETTING_TUTORIAL", 0, "PlayerName", "Tester" }.CopyTo(all, 0);
		prefs.CopyTo(all, 4);
		Start(all);
		Host.Wait(1.0f);
		Host.Press("_invoke_BeforeStartGame");
		Host.Wait(1.5f);
	}

	public static CreateRoadInfo Road { get { return SceneBuilder.m_pIns.m_CurrentRoad; } }
	public static RoadInfo RoadInfo { get { return RoadInfoManager.GetSingleton().GetRoadInfo(Road.m_ID); } }
	public static Vector3 HeroOnRoad { get { return Road.m_Obj.transform.InverseTransformPoint(RoleControl.m_pIns.transform.position); } }

	/// <summary>Runs on until `until` holds, at most `seconds` of game time.</summary>
	public static bool RunUntil(System.Func<bool> until, float seconds = 30)
	{
		for (int i = 0; i < seconds / GameScene.FRAME; i++)
		{
			if (until()) return true;
			Host.Frames(1);
		}
		return until();
	}

	/// <summary>Runs on like a player until `until` holds: taps at monsters ahead, jumps the blocks,
	/// and swipes the way the road turns once the turn can be commanded.</summary>
	public static bool Drive(System.Func<bool> until, float seconds = 30)
	{
		string swiped = null;
		return RunUntil(delegate
		{
			if (until()) return true;
			if (RoleControl.m_pIns.m_bDead || RoleControl.m_pIns.getCharacterState() != CharacterState.Running) return false;
			if (swiped != Road.m_Obj.name && HeroOnRoad.z > RoadInfo.m_TurnPoint - 15)
			{
				swiped = Road.m_Obj.name;
				Host.Swipe(RoadInfo.m_type == RoadType.ROAD_RIGHT ? "right" : "left");
				return until();
			}
			GameObject monster = MonsterManager.m_pIns.getNextMonster();
			if (monster != null && ((MonsterControl)monster.GetComponentInChildren(typeof(MonsterControl))).RoleDistance() < 13)
				Host.Tap();
			float ahead = RoleControl.m_pIns.getRoleSpeed() * 0.25f + 2;
			foreach (RoadBlock block in RoadInfo.m_RoadBlockList)
				if (HeroOnRoad.z > block.m_Depth - ahead && HeroOnRoad.z < block.m_Depth - 1.5f) Host.Swipe("up");
			return until();
		}, seconds);
	}

	/// <summary>Drives on to the next road.</summary>
	public static void TurnAtCorner()
	{
		string road = Road.m_Obj.name;
		Assert.True(Drive(() => Road.m_Obj.name != road), "no turn on " + road);
	}

	/// <summary>The hero dies and the player says no to the resurrection.</summary>
	public static void EndRun()
	{
		RoleControl.m_pIns.enterDeath(DEATH_TYPE.BLOCK);
		Host.Wait(1);
		Host.Press("_invoke_Resurrect_No");
	}

	/// <summary>The hearts the HUD shows.</summary>
	public static int Hp { get { return System.Array.FindAll(UI.m_Bloods, b => b.renderer.enabled).Length; } }

	/// <summary>A monster of that type on the current road, z along it.</summary>
	public static MonsterControl PlaceMonster(float z, MonsterControl.MonsterType type)
	{
		for (int i = 0; i < MonsterPercent.m_pIns.m_MonsterTypePercentList.Count; i++)
			MonsterPercent.m_pIns.m_MonsterTypePercentList[i] = i == (int)type ? 100 : 0;
		RoadInfo info = new RoadInfo(Road.m_ID, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_SIMPLE);
		info.AddMonsterPos(z);
		MonsterManager.m_pIns.CreateRoadMonster(Road.m_Obj, info);
		List<GameObject> list = MonsterManager.m_pIns.m_MonsterMap[Road.m_Obj.name];
		return (MonsterControl)list[list.Count - 1].GetComponentInChildren(typeof(MonsterControl));
	}

	/// <summary>A pooled object (coin, item, block) put on the current road at that local point.</summary>
	public static GameObject PlaceOnRoad(string poolTag, Vector3 local)
	{
		GameObject g = SceneManager.m_pIns.GetGameObj(poolTag);
		g.SetActiveRecursively(true);
		g.transform.parent = Road.m_Obj.transform;
		g.transform.localPosition = local;
		return g;
	}

	/// <summary>Clears the current road of its monsters.</summary>
	public static void NoMonsters() { MonsterManager.m_pIns.RemoveMonster(Road.m_Obj.name); }

	public static void NoErrors()
	{
		Assert.True(Engine.ExceptionCount == 0, Engine.LastException == null ? "" : Engine.LastException.ToString());
	}
}
