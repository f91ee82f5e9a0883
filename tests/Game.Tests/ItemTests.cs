/*
 * xUnit tests for pick-ups on the road: coins, the magnet, the dash, the spin and treasure items,
 * and the boost bought ahead of a run. Play.PlaceOnRoad sets an object on the road ahead, the run
 * carries the hero into it, and the asserts read counters on Play.UI and state on RoleLogic,
 * RoleControl and SpeedManager. Durations are checked against Common formulas such as ItemDashTime
 * for the item levels that the profile values passed to Play.Start or Play.StartRun name.
 */
using UnityEngine;
using Xunit;

public class CoinTests
{
	[Fact]
	public void RunningThroughCoinsAddsThemAndTheMagnetDrawsTheOthersIn()
	{
		Play.StartRun();
		Play.NoMonsters();
		float z = Play.HeroOnRoad.z;
		// A blue coin straight ahead at coin height is run through, and this one coin must bring
		// the count to 3.
		GameObject coin = Play.PlaceOnRoad("CoinBlue", new Vector3(0, Common.COIN_HEIGHT, z + 6));
		Assert.True(Play.RunUntil(() => Play.UI.m_CoinNum == 3, 1));
		Assert.Equal("3", Play.UI.m_CoinNumText.Text);
		// The collected coin is only deactivated, and it stays listed under CoinBlue in the
		// SceneManager's object dictionary.
		Assert.False(coin.activeSelf);
		Assert.Contains(coin, SceneManager.m_pIns.m_GameObjDic["CoinBlue"]);

		// out of the hero's way, but within the magnet's reach
		GameObject side = Play.PlaceOnRoad("Coin", new Vector3(2.5f, 3, Play.HeroOnRoad.z + 6));
		// With no magnet, the side coin at x 2.5 is still there a second later and the count has
		// not moved.
		Host.Wait(1);
		Assert.Equal(3, Play.UI.m_CoinNum);
		Assert.True(side.activeSelf);
		// The first side coin is handed back before the magnet starts, so only the new coin at z +
		// 4 can raise the count to 4.
		SceneManager.m_pIns.RecycleGameObject(side);
		RoleLogic.m_pIns.AddItem(Item_Type.Item_Magnet);
		Assert.True(RoleLogic.m_pIns.m_CurrentLaserEffect.renderer.enabled);
		side = Play.PlaceOnRoad("Coin", new Vector3(2.5f, 3, Play.HeroOnRoad.z + 4));
		Assert.True(Play.RunUntil(() => Play.UI.m_CoinNum == 4, 1));
		Assert.False(side.activeSelf);
		Play.NoErrors();
	}

	[Fact]
	public void TheMagnetLastsTheTimeOfItsLevelAndStopsWhenTheHeroDies()
	{
		Play.Start("ITEM_Magnet", 3);
		RoleLogic.m_pIns.AddItem(Item_Type.Item_Magnet);
		// At level 3 the magnet still pulls after 11.5 seconds and has stopped by 12.5, which
		// bounds its time between the two. Its laser is hidden with it.
		Host.Wait(11.5f);
		Assert.True(RoleLogic.m_pIns.BeSorbCoin());
		Host.Wait(1);
		Assert.False(RoleLogic.m_pIns.BeSorbCoin());
		Assert.False(RoleLogic.m_pIns.m_CurrentLaserEffect.renderer.enabled);

		RoleLogic.m_pIns.AddItem(Item_Type.Item_Magnet);
		// A magnet started just before death must stop at once rather than wait out its time.
		RoleLogic.m_pIns.EnterDeath();
		Assert.False(RoleLogic.m_pIns.BeSorbCoin());
		Play.NoErrors();
	}
}

public class DashTests
{
	[Fact]
	public void AFullFeverBarLetsTheInvincibleDashRunThroughBlocksAndTurnsByItself()
	{
		Play.StartRun("ROLE1_HP", 1);
		RoleLogic.m_pIns.SetFeverValue(Common.MAX_FEVER);
		Assert.False(Play.UI.m_BtnDisable.active);
		float before = SpeedManager.m_pIns.speed;
		string road = Play.Road.m_Obj.name;
		Play.NoMonsters();
		GameObject block = Play.PlaceOnRoad("BlockSkull", new Vector3(0, 0, Play.HeroOnRoad.z + 12));

		// The press sets m_bDash at once, drops the bar to about 0.05 and disables the block's
		// collider, so the block ahead cannot end the run.
		Host.Press("_invoke_Invincible");
		float start = Time.time;
		Assert.True(RoleControl.m_pIns.m_bDash);
		Assert.Equal(0.05f, Play.UI.m_ProgressBar.Value, 2);
		Assert.False(block.collider.enabled);
		Host.Wait(5);
		Assert.Equal(SpeedManager.DASH_SPEED, SpeedManager.m_pIns.speed, 1);
		Assert.False(RoleControl.m_pIns.m_bDead);
		// Five seconds in, the hero runs at DASH_SPEED on a different road without dying, so the
		// dash took the turn by itself.
		Assert.NotEqual(road, Play.Road.m_Obj.name);

		// ITEM_Dash level 1 lasts 400 / 35 seconds, then the run goes on 0.4 faster than before
		Assert.True(Play.RunUntil(() => !RoleControl.m_pIns.m_bDash, 8));
		// 400 / 35 is about 11.43 seconds. After the 5 already waited, 8 more give room up to 13,
		// and the end must come within 0.1 s of 11.43.
		Assert.InRange(Time.time - start, Common.ItemDashTime(1), Common.ItemDashTime(1) + 0.1f);
		Assert.Equal(before + 0.4f, SpeedManager.m_pIns.speed, 1);
		Assert.False(RoleControl.m_pIns.m_bDead);

		// a dash picked up during the dash starts its time again and keeps the restore speed
		before = SpeedManager.m_pIns.speed;
		Host.Press("_invoke_Invincible");
		Host.Wait(3);
		RoleLogic.m_pIns.AddItem(Item_Type.Item_Dash);
		// The pick-up comes 3 seconds into the second dash and timing restarts here. The 13-second
		// limit covers one full dash of about 11.43 s.
		start = Time.time;
		Assert.True(Play.RunUntil(() => !RoleControl.m_pIns.m_bDash, 13));
		Assert.InRange(Time.time - start, Common.ItemDashTime(1), Common.ItemDashTime(1) + 0.1f);
		Assert.Equal(before + 0.4f, SpeedManager.m_pIns.speed, 1);
		Assert.False(RoleControl.m_pIns.m_bDead);
		Play.NoErrors();
	}

	[Fact]
	public void PickUpItemsDoWhatTheirNamesSayAndBoostAheadDashesToItsDistance()
	{
		Play.StartRun("ITEM_USE_BOOST_AHEAD", 1);
		Play.NoMonsters();
		// The spin count is read before the spin item is placed, so the gain can be checked as
		// exactly one.
		int spins = UI_SlotMachine.m_pIns.GetSpinNum();
		Play.PlaceOnRoad("ItemSpin", new Vector3(0, 1, Play.HeroOnRoad.z + 5));
		Play.PlaceOnRoad("ItemTreasure", new Vector3(0, 1, Play.HeroOnRoad.z + 10));
		Host.Wait(1.2f);
		Assert.Equal(spins + 1, UI_SlotMachine.m_pIns.GetSpinNum());
		Assert.Equal(Common.ItemTreasureCoinNum(1), Play.UI.m_CoinNum);
		Assert.Equal("50", ((SpriteText)Play.UI.m_RewardCoinTip.GetComponent("SpriteText")).Text);

		Play.PlaceOnRoad("ItemDash", new Vector3(0, 1, Play.HeroOnRoad.z + 5));
		Assert.True(Play.RunUntil(() => RoleControl.m_pIns.m_bDash, 1));
		// leaving the run mid-dash puts the speed back to its minimum
		Host.Press("_invoke_Gear");
		Host.Press("_invoke_Gear");
		Assert.Equal("InitPanel", Play.Panel);
		Assert.Equal(SpeedManager.MIN_SPEED, SpeedManager.m_pIns.speed);

		Play.StartRun("ITEM_USE_BOOST_AHEAD", 1);
		Host.Press("_invoke_UseBoostAhead");
		// Using the boost spends the one bought, leaving 0 in the profile, and the dash must have
		// started within 0.6 seconds.
		Assert.Equal(0, PlayerPrefs.GetInt("ITEM_USE_BOOST_AHEAD"));
		Host.Wait(0.6f);
		Assert.True(RoleControl.m_pIns.m_bDash);
		// the boost of slot machine level 1 runs to 500 metres
		Assert.True(Play.RunUntil(() => !RoleControl.m_pIns.m_bDash, 20));
		// The dash must end between 500 and 520 metres, which leaves 20 metres for overshoot, with
		// the hero alive.
		Assert.InRange(Play.UI.m_Distance, 500, 520);
		Assert.False(RoleControl.m_pIns.m_bDead);
		Play.NoErrors();
	}
}
