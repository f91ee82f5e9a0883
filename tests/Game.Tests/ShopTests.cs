/*
 * Checks buying in the shop and on the hero screen. The test presses UI buttons through Host and
 * reads PlayerPrefs and UI texts back. It covers a magnet upgrade at 500 then 1000, a consumable,
 * a slot item and a skill at their maximum levels, a hero unlock, and purchases the coins cannot
 * cover. Each of those shows a tip and leaves money and stock unchanged.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void UpgradesAndConsumablesAreBoughtWithCoinsAndTooFewCoinsShowTheTip()
	{
		Play.Start("TOTAL_MONEY", 3000, "PlayerName", "Tester");
		Host.Press("_invoke_MainToShop");
		Assert.Equal("ShopPanel", Play.Panel);
		Assert.Equal("500", Play.UI.m_ItemPrice[0].Text);

		// Upgrade 1 is the magnet. 500 takes it to level 1, and the next level is shown at 1000.
		Host.Press("_invoke_item_upgrade1");
		Assert.Equal(2500, PlayerPrefs.GetInt("TOTAL_MONEY"));
		Assert.Equal(1, PlayerPrefs.GetInt("ITEM_Magnet"));
		Assert.Equal("1", Play.UI.m_ItemLevel[0].Text);
		Assert.Equal("1000", Play.UI.m_ItemPrice[0].Text);
		Assert.Equal("2500", Play.UI.m_ShopMoney.Text);

		// The boost costs 2000, leaving 500. That is too little for double coins, so that press
		// spends nothing and adds none.
		Host.Press("_invoke_item_BoostAhead");
		Assert.Equal(500, PlayerPrefs.GetInt("TOTAL_MONEY"));
		Assert.Equal(1, PlayerPrefs.GetInt("ITEM_USE_BOOST_AHEAD"));
		Assert.Equal("1", Play.UI.m_BoostAheadText.Text);

		Host.Press("_invoke_item_DoubleCoins");
		Assert.True(Play.UI.NotEnoughCoinsTip.activeSelf);
		Assert.Equal(500, PlayerPrefs.GetInt("TOTAL_MONEY"));
		Assert.Equal(0, PlayerPrefs.GetInt("ITEM_USE_DOUBLE_COINS"));
		Play.NoErrors();
	}

	[Fact]
	public void PricesFollowTheLevelAndAnItemAtItsMaximumLevelIsNotSoldAgain()
	{
		// the slot machine item starts at level 1 and stops at 5; the others stop at 10
		Play.Start("TOTAL_MONEY", 100000, "PlayerName", "Tester", "ITEM_SlotMachine", 4, "ITEM_MultiCoin", 10);
		// ITEM_SlotMachine 4 pays 10000 to reach 5, after which its price is hidden. Further
		// presses, and one on MultiCoin already at 10, spend nothing.
		Assert.Equal("10000", Play.UI.m_ItemPrice[3].Text);
		Host.Press("_invoke_item_upgrade5");
		Assert.Equal(90000, PlayerPrefs.GetInt("TOTAL_MONEY"));
		Assert.Equal(5, PlayerPrefs.GetInt("ITEM_SlotMachine"));
		Assert.False(Play.UI.m_ItemPrice[3].renderer.enabled);
		Host.Press("_invoke_item_upgrade5");
		Host.Press("_invoke_item_upgrade4");
		Assert.Equal(90000, PlayerPrefs.GetInt("TOTAL_MONEY"));
		Assert.Equal(10, PlayerPrefs.GetInt("ITEM_MultiCoin"));

		// The magnet costs 50000 at level 9, and the price function returns 500 for level 12. At
		// level 10 the magnet time is 26, the dash time 1300/35 and the treasure 800 coins.
		Assert.Equal(50000, Common.GetItemPrice(Item_Type.Item_Magnet, 9));
		Assert.Equal(500, Common.GetItemPrice(Item_Type.Item_Magnet, 12));
		Assert.Equal(26, Common.ItemMagnetTime(10));
		Assert.Equal(1300 / 35f, Common.ItemDashTime(10), 3);
		Assert.Equal(800, Common.ItemTreasureCoinNum(10));
	}

	[Fact]
	public void HeroesAreUnlockedEquippedAndTrainedAndTheEquippedOneRuns()
	{
		Play.Start("TOTAL_MONEY", 16000, "PlayerName", "Tester", "SETTING_TUTORIAL", 0);
		// A locked hero's skill cannot be bought. Unlocking ROLE2 costs 10000, makes it
		// ACTIVE_ROLE 1 and swaps in its model.
		Host.Press("_invoke_role2_skill1");
		Assert.True(Play.UI.NeedUnlockHeroTip.activeSelf);

		Host.Press("_invoke_role2_unlock");
		Assert.Equal(6000, PlayerPrefs.GetInt("TOTAL_MONEY"));
		Assert.Equal(1, PlayerPrefs.GetInt("ROLE2"));
		Assert.Equal(1, PlayerPrefs.GetInt("ACTIVE_ROLE"));
		Assert.Equal(RoleType.GIRL_HERO, RoleLogic.m_pIns.m_RoleType);
		Assert.Equal("ROLE2(Clone)", RoleLogic.m_pIns.m_CurrentModel.name);

		// skill prices by hero and level: 3000 then 6000 for the second hero's life
		Host.Press("_invoke_role2_skill1");
		// The second life level costs 3000 and shows two hearts. The next one, at 6000, is beyond
		// the 3000 left.
		Assert.Equal(2, PlayerPrefs.GetInt("ROLE2_HP"));
		Assert.Equal(3000, PlayerPrefs.GetInt("TOTAL_MONEY"));
		Assert.Equal(2, Play.Hp);
		Host.Press("_invoke_role2_skill1");
		Assert.True(Play.UI.NotEnoughCoinsTip.activeSelf);

		// Switching to hero 1 and back leaves hero 2 equipped for the run. There a tap draws its
		// weapon trail within three frames.
		Host.Press("_invoke_role1_active");
		Assert.Equal(RoleType.MAN_HERO, RoleLogic.m_pIns.m_RoleType);
		Host.Press("_invoke_role2_active");
		Host.Wait(1);
		Host.Press("_invoke_BeforeStartGame");
		Host.Wait(1.5f);
		Host.Tap();
		Host.Frames(3);
		Assert.True(GirlWeaponTrailControl.m_pIns.m_WeaponTrail_Left1.m_Points.Count > 0);
		Play.NoErrors();
	}

	[Fact]
	public void ASkillStopsAtLevelThree()
	{
		Play.Start("TOTAL_MONEY", 100000, "PlayerName", "Tester", "ROLE1_ATTACK", 3);
		Host.Press("_invoke_role1_skill2");
		Assert.Equal(3, PlayerPrefs.GetInt("ROLE1_ATTACK"));
		Assert.Equal(100000, PlayerPrefs.GetInt("TOTAL_MONEY"));
		Assert.True(Play.UI.m_SkillMax[1].renderer.enabled);
		Assert.Equal("", Play.UI.m_RolePrice[1].Text);
	}
}
