/*
 * Checks the first screens and the cost of starting. A fresh start seeds the profile with no money
 * and slot level 1, registers a name and opens LoginPanel. Offline, or with a name already set,
 * the game opens InitPanel. A run costs one fatigue, nothing starts at zero fatigue, and a replay
 * costs one more.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheGameStartsWithASeededProfileAndRegistersANameOnline()
	{
		Play.Start();
		Host.Wait(1);

		Assert.Equal("game", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("INIT_PROFILE"));
		// A default of -1 tells a stored zero from an absent key.
		Assert.Equal(0, PlayerPrefs.GetInt("TOTAL_MONEY", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("ITEM_SlotMachine"));
		Assert.Equal("LoginPanel", Play.Panel);
		Assert.Equal("Player1", PlayerPrefs.GetString("PlayerName"));
		Assert.Equal("Auto-registered name", Play.UI.m_LoginProcessTipsText.Text);
		Play.NoErrors();
	}

	[Fact]
	public void OfflineOrWithANameTheGameOpensOnTheInitPanel()
	{
		Play.Load();
		// Reachability is set to offline before the title level moves on, so no name is registered
		// and the name stays empty.
		Application.internetReachability = NetworkReachability.NotReachable;
		Host.Wait(1);
		Assert.Equal("InitPanel", Play.Panel);
		Assert.Equal("", PlayerPrefs.GetString("PlayerName"));

		Play.Start("PlayerName", "Tester", "TOTAL_MONEY", 700);
		Assert.Equal("InitPanel", Play.Panel);
		Assert.Equal(700, PlayerPrefs.GetInt("TOTAL_MONEY"));
		Play.NoErrors();
	}
}

public class RunStartTests
{
	[Fact]
	public void StartingARunCostsOneFatigueAndTheHeroRunsOnTheRoad()
	{
		Play.StartRun();
		// The seeded profile holds enough fatigue that one run leaves 5, and the replay test
		// leaves 4.
		Assert.Equal(5, PlayerPrefs.GetInt("FATIGUEVALUE"));
		Assert.Equal("MainPanel", Play.Panel);
		float before = Play.UI.m_Distance;
		Vector3 pos = RoleControl.m_pIns.transform.position;
		Host.Wait(2);

		Assert.True(Play.UI.m_Distance > before + 20, "distance " + Play.UI.m_Distance);
		Assert.True(RoleControl.m_pIns.transform.position.z > pos.z + 20);
		// The hero runs at y -0.1 on the road.
		Assert.Equal(-0.1f, RoleControl.m_pIns.transform.position.y, 2);
		Assert.NotNull(SceneBuilder.m_pIns.m_CurrentRoad.m_Obj);
		Play.NoErrors();
	}

	[Fact]
	public void WithoutFatigueTheRunDoesNotStartAndTheFatiguePanelOpens()
	{
		// At zero fatigue the start press opens FatigueValuePanel instead, and the run never
		// starts.
		Play.StartRun("FATIGUEVALUE", 0);
		Assert.Equal("FatigueValuePanel", Play.Panel);
		Assert.False(TouchScreenInput.m_pIns.m_bStart);
		Assert.Equal(0, PlayerPrefs.GetInt("FATIGUEVALUE"));
		Play.NoErrors();
	}

	[Fact]
	public void ReplayCostsAnotherFatigueAndStartsAgainFromTheGate()
	{
		Play.StartRun();
		Host.Wait(2);
		Host.Press("_invoke_ReplayGame");
		Host.Wait(1);
		Assert.Equal(4, PlayerPrefs.GetInt("FATIGUEVALUE"));
		Assert.Equal("MainPanel", Play.Panel);
		// A distance under 15 one second after the replay shows the run started again from the
		// beginning.
		Assert.True(Play.UI.m_Distance < 15, "distance " + Play.UI.m_Distance);
		Play.NoErrors();
	}
}
