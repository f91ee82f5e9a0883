/*
 * Tests for the tutorial: the order of its roads and tips, what happens when the hero dies inside
 * it, and the options switch that turns it off and on. They go through the menus with Host.Press,
 * drive the hero with Play.Drive or Play.RunUntil, and read TutorialManager and PlayerPrefs to see
 * the result. Fatigue and SETTING_TUTORIAL show whether a run started as a tutorial.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void TheTutorialRunsItsRoadsInOrderWithTipsAndSwitchesItselfOffAfterTheReaper()
	{
		Play.Start("PlayerName", "Tester");
		Host.Wait(1);
		Host.Press("_invoke_BeforeStartGame");
		Host.Wait(1.5f);
		// Using 6 as the default passes whether FATIGUEVALUE is unset or still 6. Either way,
		// starting the tutorial must not have spent any fatigue.
		Assert.Equal(6, PlayerPrefs.GetInt("FATIGUEVALUE", 6));
		List<RoadID> roads = new List<RoadID>();
		HashSet<string> tips = new HashSet<string>();
		TutorialManager tm = TutorialManager.m_pIns;
		Play.Drive(delegate
		{
			// A road ID is recorded only when it changes, so the list holds the roads in the order
			// they were entered. The expected tutorial IDs step by three.
			if (roads.Count == 0 || roads[roads.Count - 1] != Play.Road.m_ID) roads.Add(Play.Road.m_ID);
			foreach (GameObject tip in new[] { tm.m_TipUp, tm.m_TipLeft, tm.m_TipRight }) if (tip.active) tips.Add(tip.name);
			GameObject reaper = DeathControl.m_pIns.gameObject;
			// Tapping while the reaper is within 8.5 and the hero is running makes the hero jump.
			// The drive ends once the tutorial disables itself, or after 150.
			if (Vector3.Distance(reaper.transform.position, RoleControl.m_pIns.transform.position) < 8.5f
				&& RoleControl.m_pIns.getCharacterState() == CharacterState.Running) Host.Tap();
			return !tm.m_Enable;
		}, 150);

		Assert.False(tm.m_Enable);
		Assert.Equal(0, PlayerPrefs.GetInt("SETTING_TUTORIAL"));
		Assert.Equal(new[] { RoadID.RoadID_Tutorial_01, RoadID.RoadID_Tutorial_04, RoadID.RoadID_Tutorial_07, RoadID.RoadID_Tutorial_10,
			RoadID.RoadID_Tutorial_13, RoadID.RoadID_Tutorial_16, RoadID.RoadID_Tutorial_19, RoadID.RoadID_Tutorial_22, RoadID.RoadID_Tutorial_25 },
			roads.GetRange(0, 9));
		Assert.Equal(new HashSet<string> { "m_TipUp", "m_TipLeft", "m_TipRight" }, tips);
		Assert.False(RoleControl.m_pIns.m_bDead);
		Play.NoErrors();
	}

	[Fact]
	public void AFallInTheTutorialRevivesTheHeroOnTheRoadWithoutTheResurrectTip()
	{
		Play.Start("PlayerName", "Tester");
		Host.Wait(1);
		Host.Press("_invoke_BeforeStartGame");
		Host.Wait(1.5f);
		Assert.Equal(RoadID.RoadID_Tutorial_01, Play.Road.m_ID);
		Assert.True(Play.RunUntil(() => RoleControl.m_pIns.m_bDead, 15));
		Host.Wait(1);
		Assert.False(RoleControl.m_pIns.m_bDead);
		Assert.False(Play.UI.ResurrectHeroTip.activeSelf);
		Assert.True(TutorialManager.m_pIns.m_TipRevive.active);
		// The revived hero is put back on the road at local (0, -0.1, 3).
		Assert.Equal(new Vector3(0, -0.1f, 3), Play.HeroOnRoad);
		Host.Wait(3.5f);
		// After the revive tip's 3.5 seconds the game must not be paused, and the tutorial must
		// still be on.
		Assert.False(Play.UI.m_PauseGame);
		Assert.True(TutorialManager.m_pIns.m_Enable);
		Play.NoErrors();
	}

	[Fact]
	public void TheOptionsTurnTheTutorialOffAndOnAgain()
	{
		Play.Start("PlayerName", "Tester");
		Host.Press("_invoke_Option");
		Assert.Equal("OptionPanel", Play.Panel);
		Host.Press("_invoke_DisableTutorial");
		Assert.Equal(0, PlayerPrefs.GetInt("SETTING_TUTORIAL"));
		Assert.Equal((int)BUTTON_STATE.NORMAL, Play.UI.m_TutorialOff.State);
		Host.Press("_invoke_Gear");
		Host.Wait(1);
		Host.Press("_invoke_BeforeStartGame");
		Host.Wait(1.5f);
		// With the tutorial switched off, the first road of a run must not be a tutorial road.
		Assert.NotEqual(RoadHardLevel.ROAD_TUTORIAL, Play.RoadInfo.m_hardLevel);

		Host.Press("_invoke_Gear");
		Host.Press("_invoke_Gear");
		Host.Press("_invoke_Option");
		Host.Press("_invoke_EnableTutorial");
		Assert.Equal(1, PlayerPrefs.GetInt("SETTING_TUTORIAL"));
		Host.Press("_invoke_Gear");
		Host.Wait(1);
		Host.Press("_invoke_BeforeStartGame");
		Host.Wait(1.5f);
		Assert.Equal(RoadID.RoadID_Tutorial_01, Play.Road.m_ID);
		Play.NoErrors();
	}
}
