/*
 * Tests for the fatigue meter, the daily distance task and the server-time clock, driven through
 * the shared Play and Host helpers and checked against PlayerPrefs and the on-screen texts. Each
 * test seeds PlayerPrefs, then starts or loads the game and advances the simulated clock. Some
 * tests point Common.TIME_SERVER_URL at a closed or silent local port so the offline paths run.
 * The last time test changes Engine.WwwWaitPerFrame and puts it back in a finally block so later
 * tests see 33 again.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class FatigueTests
{
	[Fact]
	public void FatigueComesBackOnePointPerEightMinutesOfServerTimeWithItsCountdown()
	{
		// LastTime is 17 minutes 5 seconds back, which covers two full eight-minute steps, so 3 +
		// 2 gives the 5 asserted below.
		Play.Start("FATIGUEVALUE", 3, "LastTime", DateTime.Now.AddMinutes(-17).AddSeconds(-5).ToString(System.Globalization.CultureInfo.InvariantCulture), "PlayerName", "Tester");
		Host.Wait(1);
		Assert.Equal(5, PlayerPrefs.GetInt("FATIGUEVALUE"));
		Assert.Equal("5", FatigueValueControl.m_pIns.m_LifeCurrentText.Text);
		Assert.Matches("^0[78]:[0-5][0-9]$", FatigueValueControl.m_pIns.m_TimeCountDownText.Text);
		// Icons are indexed from zero, so with a value of 5 the fifth icon (index 4) shows and the
		// sixth (index 5) does not.
		Assert.True(FatigueValueControl.m_pIns.m_TimesIcon[4].active);
		Assert.False(FatigueValueControl.m_pIns.m_TimesIcon[5].active);

		// a second a second, a whole minute reading mm:00
		List<string> seen = new List<string>();
		// The predicate never returns true, so the run lasts the full 62 seconds and records only
		// the readings that differ from the last one.
		Play.RunUntil(delegate
		{
			string t = FatigueValueControl.m_pIns.m_TimeCountDownText.Text;
			if (seen.Count == 0 || seen[seen.Count - 1] != t) seen.Add(t);
			return false;
		}, 62);
		// Each reading is turned into seconds as mm*60+ss. For example, "07:00" is 420 and must be
		// followed by "06:59", which is 419, so no reading may be skipped or repeated.
		for (int i = 1; i < seen.Count; i++)
		{
			Assert.DoesNotMatch(":60$", seen[i]);
			int a = int.Parse(seen[i - 1].Substring(0, 2)) * 60 + int.Parse(seen[i - 1].Substring(3));
			int b = int.Parse(seen[i].Substring(0, 2)) * 60 + int.Parse(seen[i].Substring(3));
			Assert.Equal(a - 1, b);
		}
		// Sixty-two distinct seconds must cross a whole minute at least once, so some reading has
		// to end in ":00".
		Assert.Contains(seen, t => t.EndsWith(":00"));
		Play.NoErrors();
	}

	[Fact]
	public void BuyingFatigueGoesThroughBillingWhichAnswersUnpaid()
	{
		Play.Start("FATIGUEVALUE", 2, "PlayerName", "Tester");
		Host.Press("_invoke_ShowFatigueValuePanel");
		Assert.Equal("FatigueValuePanel", Play.Panel);
		Host.Press("_invoke_BuyFatigueValue_Lv1");
		// The mask is up while billing is being asked. Two frames later it is gone, and the value
		// stays at 2 because billing answers unpaid.
		Assert.True(Play.UI.m_FatigueIAPMask.active);
		Host.Frames(2);
		Assert.False(Play.UI.m_FatigueIAPMask.active);
		Assert.Equal(2, PlayerPrefs.GetInt("FATIGUEVALUE"));
		Play.NoErrors();
	}

	[Fact]
	public void ANewRecordOver2000MetresEarnsTwoFatigueAndWithoutTheServerNothingComesBack()
	{
		Play.StartRun("FATIGUEVALUE", 4);
		// 2100 is past the 2000-metre mark the test name gives, so the reward tip should show 2.
		Play.UI.m_Distance = 2100;
		Play.EndRun();
		Host.Wait(2.2f);
		Assert.True(Play.UI.FatigueRewardTip.activeSelf);
		Assert.Equal("2", Play.UI.m_FatigueRewardNum.Text);
		Host.Press("_Invoke_FatigueRewardTipClose");
		Host.Wait(1.1f);
		Assert.Equal(5, PlayerPrefs.GetInt("FATIGUEVALUE"));
		Assert.False(Play.UI.FatigueRewardTip.activeSelf);

		Play.Load("FATIGUEVALUE", 3, "LastTime", DateTime.Now.AddMinutes(-30).ToString(System.Globalization.CultureInfo.InvariantCulture), "PlayerName", "Tester");
		// Nothing listens on port 1, so the time request fails. The 30 minutes since LastTime then
		// give no fatigue back, and the countdown stays empty.
		Common.TIME_SERVER_URL = "http://127.0.0.1:1/ServerTime.php";
		Host.Wait(1);
		Assert.Equal(3, PlayerPrefs.GetInt("FATIGUEVALUE"));
		Assert.Equal("", FatigueValueControl.m_pIns.m_TimeCountDownText.Text);
		Play.NoErrors();
	}
}

public class TaskTests
{
	[Fact]
	public void TheDailyDistanceTaskIsDrawnStartedAndRewardedAfterARunThatGoesFarEnough()
	{
		Play.StartRun();
		TaskSystem task = TaskSystem.m_pIns;
		int id = PlayerPrefs.GetInt("TaskID", -1);
		// On a run, TaskID is expected to have been drawn from 0 to 3, and -1 means it was never
		// stored.
		Assert.InRange(id, 0, 3);
		Assert.Equal(task.m_TaskDistance.ToString(), task.m_TaskDistanceText.Text);
		Assert.Equal("x" + task.m_TaskRewardNum, task.m_TaskRewardNumText.Text);
		// The hour part of the countdown must match the whole hours left until tomorrow's midnight
		// on the local clock. Minutes and seconds are only checked for shape.
		TimeSpan left = DateTime.Today.AddDays(1) - DateTime.Now;
		Assert.Matches("^" + left.Hours.ToString("00") + ":[0-5][0-9]:[0-5][0-9]$", task.m_TaskTimeCountDownText.Text);

		Host.Press("_Invoke_StartTaskSystem");
		Assert.Equal(1, Play.UI.m_IsChallengeStart);
		Assert.True(Play.UI.m_ActiveNowBtn.active);
		int fatigue = PlayerPrefs.GetInt("FATIGUEVALUE");
		// One metre past the task distance is just enough for the run to count as finished.
		Play.UI.m_Distance = task.m_TaskDistance + 1;
		Play.EndRun();
		Host.Wait(2.2f);
		Assert.True(Play.UI.ChallengeRewardTip.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("TaskFinishToday"));
		Assert.Equal(task.m_TaskRewardNum.ToString(), task.m_FinishPanelTaskRewardNumText.Text);
		Assert.True(Play.UI.m_AlreadyGain.active);
		Host.Press("CloseChallengeRewardTip");
		Host.Wait(1.1f);
		Assert.Equal(fatigue + task.m_TaskRewardNum, PlayerPrefs.GetInt("FATIGUEVALUE"));
		Play.NoErrors();
	}

	[Fact]
	public void LaunchesOnAFreshProfileDrawDifferentTasks()
	{
		HashSet<int> ids = new HashSet<int>();
		// Twelve launches on one profile should draw more than one TaskID between them, and none
		// should leave TaskID unset.
		for (int i = 0; i < 12; i++)
		{
			GameScene.Start(null);
			Host.Frames(2);
			ids.Add(PlayerPrefs.GetInt("TaskID", -1));
		}
		Assert.True(ids.Count > 1);
		Assert.DoesNotContain(-1, ids);
	}

	[Fact]
	public void TodaysTaskIsKeptAShortRunFailsItAndFocusBackWithFullFatigueIsFine()
	{
		// Because LastTaskTime is today, the stored TaskID 2 is kept. Task 2 asks for 4000 metres
		// and pays 5, so the 3000-metre run below fails it.
		Play.StartRun("TaskID", 2, "LastTaskTime", DateTime.Today.ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.Equal(4000, TaskSystem.m_pIns.m_TaskDistance);
		Assert.Equal(5, TaskSystem.m_pIns.m_TaskRewardNum);
		Host.Press("_Invoke_StartTaskSystem");
		Play.UI.m_Distance = 3000;
		Play.EndRun();
		Host.Wait(2.2f);
		Assert.True(Play.UI.ChallengeFailureTip.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("TaskFinishToday"));
		Assert.True(Play.UI.m_ActiveBtn.active);

		Play.Start("PlayerName", "Tester");
		Host.Wait(1);
		// The output of the focus commands is thrown away. Only the check that no errors were
		// logged matters here.
		Host.Command("focus off", System.IO.TextWriter.Null);
		Host.Command("focus on", System.IO.TextWriter.Null);
		Play.NoErrors();
	}
}

public class DailyTimeTests
{
	[Fact]
	public void TheDateComesFromTheTimeServer()
	{
		Play.Start("PlayerName", "Tester");
		Host.Wait(1);
		Assert.Equal(1, DailyTime.m_pIns.m_getInternetTimeResult);
		Assert.Equal(DateTime.Today, DailyTime.m_pIns.m_currentDateTime);

		// on a day-first device too, and the fatigue clock keeps its first server time
		Play.Load("PlayerName", "Tester");
		// Under en-GB the current culture reads dates day first. The task clock and the fatigue
		// start time must still land on today's date.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
		Host.Wait(1);
		Assert.Equal(DateTime.Today, TaskSystem.m_pIns.m_TimeNow.Date);
		Assert.Equal(DateTime.Today, FatigueValueControl.m_pIns.m_StartServerTime.Date);
		Play.NoErrors();
	}

	[Fact]
	public void AnErrorOrThirtySecondsWithoutAnAnswerGiveMinusOne()
	{
		Play.Load("PlayerName", "Tester");
		Common.TIME_SERVER_URL = "http://127.0.0.1:1/ServerTime.php";
		Host.Wait(1);
		Assert.Equal(-1, DailyTime.m_pIns.m_getInternetTimeResult);
		Assert.Equal("Network is unavailable", TaskSystem.m_pIns.m_NoNetText.Text);

		// Port 0 lets the system pick a free port. The listener accepts connections but never
		// answers, so the request hangs instead of failing.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		try
		{
			Play.Load("PlayerName", "Tester");
			Common.TIME_SERVER_URL = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/ServerTime.php";
			Engine.WwwWaitPerFrame = 0;
			Host.Wait(29);
			// At 29 seconds the request is still pending (0). By 30.5 seconds it has timed out to
			// -1, which places the limit between the two.
			Assert.Equal(0, DailyTime.m_pIns.m_getInternetTimeResult);
			Host.Wait(1.5f);
			Assert.Equal(-1, DailyTime.m_pIns.m_getInternetTimeResult);
		}
		finally
		{
			Engine.WwwWaitPerFrame = 33;
			silent.Stop();
		}
	}
}
