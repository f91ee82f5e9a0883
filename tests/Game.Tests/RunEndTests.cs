/*
 * Checks how a run ends and how it pauses. Play.EndRun kills the hero and declines the
 * resurrection. The test then reads the score text, the banked PlayerPrefs totals and records, the
 * music and the panel that follows. A run scores three per metre, ten per coin and fifty per ghost
 * kill. Pausing is driven by the gear button, the Escape key and loss of focus, all through Host.
 */
using UnityEngine;
using Xunit;

public class RunEndTests
{
	[Fact]
	public void SayingNoToTheResurrectionEndsTheRunBanksTheCoinsAndKeepsTheRecords()
	{
		// The 12 coins and 2 kills alone score 220, above the best of 50, so the new-record flag
		// must show.
		Play.StartRun("TOTAL_MONEY", 100, "SINGLE_HIGHSCORE", 50);
		Host.Wait(2);
		Play.UI.m_CoinNum = 12;
		Play.UI.m_GhostKill = 2;
		Play.EndRun();
		int meters = (int)Play.UI.m_Distance;
		// Only whole metres count. For example, 40 m gives 40*3 + 12*10 + 2*50 = 340.
		int score = meters * 3 + 12 * 10 + 2 * 50;
		Assert.Equal("" + score, Play.UI.m_FinishTotalScore.Text);
		// The 12 coins are added to the 100 already banked.
		Assert.Equal(112, PlayerPrefs.GetInt("TOTAL_MONEY"));
		Assert.Equal(score, PlayerPrefs.GetInt("SINGLE_HIGHSCORE"));
		Assert.Equal(meters, PlayerPrefs.GetInt("SINGLE_LONGEST_RUN"));
		Assert.Equal(1, PlayerPrefs.GetInt("TOTAL_GAMES"));
		Assert.Equal(2, PlayerPrefs.GetInt("TOTAL_GHOST_KILL"));
		Assert.Equal("GameOver", MusicController.m_pIns.m_Source.clip.name);
		Host.Wait(1.2f);
		Assert.Equal("FinishPanel", Play.Panel);
		Assert.True(Play.UI.m_FinishNewRecord.renderer.enabled);
		Play.NoErrors();
	}

	[Fact]
	public void DoubleCoinsCountTwiceAndARunWithSpinsEndsAtTheSlotMachine()
	{
		Play.StartRun();
		// Double coins turns 7 into 14 for both the score and the count. The distance 100.5 counts
		// as 100, so the score is 300 + 140 = 440.
		Play.UI.m_BuffDoubleCoins = true;
		Play.UI.m_CoinNum = 7;
		Play.UI.m_Distance = 100.5f;
		Play.UI.ComputeScore(false);
		Assert.Equal("" + (100 * 3 + 14 * 10), Play.UI.m_ScoreText.Text);
		Assert.Equal("14", Play.UI.m_StatsCoinNumText.Text);

		// With one spin in hand the run ends at SlotPanel instead of FinishPanel, and the 14 coins
		// are still banked.
		UI_SlotMachine.m_pIns.AddSpinNum(1);
		Play.EndRun();
		Assert.Equal(14, PlayerPrefs.GetInt("TOTAL_MONEY"));
		Host.Wait(1.2f);
		Assert.Equal("SlotPanel", Play.Panel);
		Play.NoErrors();
	}

	[Fact]
	public void DistanceTipsShowEachMarkOnce()
	{
		Play.StartRun();
		// At 251 the 250 mark shows. At 260 nothing shows, because that mark was already shown. At
		// 2600 the 2500 mark shows, the latest one passed.
		Play.UI.m_Distance = 251;
		Play.UI.UpdateGameNumberDisplay();
		Assert.Equal("250", Play.UI.m_TipDistance.Text);
		Play.UI.m_TipDistance.Text = "";
		Play.UI.m_Distance = 260;
		Play.UI.UpdateGameNumberDisplay();
		Assert.Equal("", Play.UI.m_TipDistance.Text);
		Play.UI.m_Distance = 2600;
		Play.UI.UpdateGameNumberDisplay();
		Assert.Equal("2500", Play.UI.m_TipDistance.Text);
	}
}

public class PauseTests
{
	[Fact]
	public void TheGearPausesAndResumeCountsDownThreeSecondsBeforeRunningOn()
	{
		Play.StartRun();
		Play.NoMonsters();
		// Monsters are cleared so nothing ends the run during the pause or the countdown.
		Host.Press("_invoke_Gear");
		Assert.Equal("PausePanel", Play.Panel);
		float d = Play.UI.m_Distance;
		Host.Wait(1);
		Assert.Equal(d, Play.UI.m_Distance);

		Host.Press("_invoke_Resume");
		Assert.Equal("MainPanel", Play.Panel);
		// Resume starts on icon 2 and steps down about once a second. The distance holds during
		// the countdown and grows only after it, about 3 s in.
		Assert.True(Play.UI.m_CountDownIcon[2].active);
		Host.Wait(1.2f);
		Assert.True(Play.UI.m_CountDownIcon[1].active);
		Assert.Equal(d, Play.UI.m_Distance);
		Host.Wait(2);
		Assert.False(Play.UI.m_PauseGame);
		Assert.True(Play.UI.m_Distance > d);
		Play.NoErrors();
	}

	[Fact]
	public void TheBackKeyAndLosingFocusPauseTooAndTheGearInPauseGoesBackToTheMenu()
	{
		Play.StartRun();
		Host.Command("key Escape", System.IO.TextWriter.Null);
		Assert.Equal("PausePanel", Play.Panel);
		Assert.True(Play.UI.m_PauseGame);
		Host.Press("_invoke_Resume");
		// 3.5 s covers the three-second countdown, so the run is going again before focus is lost.
		Host.Wait(3.5f);
		Assert.False(Play.UI.m_PauseGame);

		Host.Command("focus off", System.IO.TextWriter.Null);
		Assert.Equal("PausePanel", Play.Panel);
		Assert.True(Play.UI.m_PauseGame);
		Assert.True(AudioListener.pause);
		Host.Command("focus on", System.IO.TextWriter.Null);
		Assert.False(AudioListener.pause);

		// Pressing the gear while paused goes to InitPanel. This ends the run, resets the distance
		// to 0 and clears m_bStart.
		Host.Press("_invoke_Gear");
		Assert.Equal("InitPanel", Play.Panel);
		Assert.False(TouchScreenInput.m_pIns.m_bStart);
		Assert.Equal(0, Play.UI.m_Distance);
		Play.NoErrors();
	}
}
