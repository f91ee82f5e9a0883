/*
 * Checks the slot machine. A run ended with a spin opens it, and a pull stops every reel on the
 * drawn reward. That reward is paid as money, as a flag for the next run, or as a revive back into
 * the run. Money rewards grow with the ITEM_SlotMachine level.
 */
using UnityEngine;
using Xunit;

public class SlotTests
{
	[Fact]
	public void ARunWithSpinsEndsAtTheSlotMachineWhoseReelsStopOnTheRewardItPays()
	{
		Play.StartRun("TOTAL_MONEY", 1000);
		UI_SlotMachine slot = UI_SlotMachine.m_pIns;
		// One spin makes EndRun lead to SlotPanel. TotalMoney is read after the run's coins are
		// banked, so only the slot pay is compared.
		slot.AddSpinNum(1);
		Play.EndRun();
		int money = Play.UI.TotalMoney;
		Host.Wait(1.2f);
		Assert.Equal("SlotPanel", Play.Panel);
		Assert.Equal("SlotMachine", MusicController.m_pIns.m_Source.clip.name);
		Host.Wait(2.6f);
		Assert.Equal(MACHINE_STATE.SLOT_SPIN, slot.m_State);

		Host.Press("PullSlot");
		Assert.Equal(MACHINE_STATE.SLOT_SLOW, slot.m_State);
		SLOT_ITEM result = slot.m_SpinResult;
		Host.Wait(0.6f);
		Assert.Equal(0, slot.GetSpinNum());
		Assert.Equal("0", slot.m_SpriteText.Text);
		// NOTHING has no stopping place to check. For every other result, each reel's y must equal
		// that item's position.
		if (result != SLOT_ITEM.NOTHING)
			foreach (UI_Slot reel in slot.m_SlotArray) Assert.Equal(SlotData.ITEM_POS[(int)result], reel.transform.localPosition.y);
		// At the default machine level the small prize pays 100 and the large 500. At level 3 they
		// pay 200 and 700, the 200 then 900 of the next test.
		int pay = result == SLOT_ITEM.MONEY_SMALL ? 100 : result == SLOT_ITEM.MONEY_LARGE ? 500 : 0;
		Assert.Equal(money + pay, Play.UI.TotalMoney);
		Assert.Equal(result == SLOT_ITEM.DASH, Play.UI.m_SlotNeedDash);
		Assert.Equal(result == SLOT_ITEM.DOUBLE_COIN, Play.UI.m_SlotNeedDoubleCoins);

		Host.Wait(5);
		// A revive goes back to the run on MainPanel; every other result ends at FinishPanel.
		Assert.Equal(result == SLOT_ITEM.REVIVE ? "MainPanel" : "FinishPanel", Play.Panel);
		Play.NoErrors();
	}

	[Fact]
	public void RewardsFollowTheSlotMachineLevelAndTheDashRewardBoostsTheNextRun()
	{
		Play.Start("ITEM_SlotMachine", 3, "PlayerName", "Tester", "SETTING_TUTORIAL", 0);
		UI_SlotMachine slot = UI_SlotMachine.m_pIns;
		slot.SlotReward(SLOT_ITEM.MONEY_SMALL);
		Assert.Equal(200, Play.UI.TotalMoney);
		slot.SlotReward(SLOT_ITEM.MONEY_LARGE);
		Assert.Equal(900, Play.UI.TotalMoney);

		UI_Slot reel = slot.m_SlotArray[0];
		// A reel spun fast and then told to stop settles within 0.6 s on the item's position and
		// reports that item.
		reel.SpinFast();
		Host.Wait(0.4f);
		reel.StopAtItem(SLOT_ITEM.MONEY_SMALL);
		Host.Wait(0.6f);
		Assert.Equal(SLOT_STATE.STAY, reel.m_State);
		Assert.Equal(SlotData.ITEM_POS[(int)SLOT_ITEM.MONEY_SMALL], reel.transform.localPosition.y);
		Assert.Equal(SLOT_ITEM.MONEY_SMALL, reel.GetSlotItem());

		// The dash reward sets m_BuffDash for the next run. The dash itself starts between 1.5 and
		// 5.5 s after the start press.
		slot.SlotReward(SLOT_ITEM.DASH);
		Host.Wait(1);
		Host.Press("_invoke_BeforeStartGame");
		Host.Wait(1.5f);
		Assert.True(Play.UI.m_BuffDash);
		Assert.False(RoleControl.m_pIns.m_bDash);
		Host.Wait(4);
		Assert.True(RoleControl.m_pIns.m_bDash);
		Play.NoErrors();
	}
}
