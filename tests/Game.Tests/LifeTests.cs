/*
 * xUnit tests of death and resurrection: a block or a building kills the hero, the resurrect tip
 * offers a price, and paying puts the hero back on the road. Each test seeds TOTAL_MONEY or
 * ROLE1_HP, causes a death with a placed obstacle or with enterDeath, and waits a second before it
 * reads the tip or presses it.
 */
using UnityEngine;
using Xunit;

public class LifeTests
{
	[Fact]
	public void DeathShowsTheResurrectTipAndPayingRevivesTheHeroOnTheRoad()
	{
		Play.StartRun("TOTAL_MONEY", 1000);
		Play.NoMonsters();
		Play.PlaceOnRoad("BlockSkull", new Vector3(0, 0, Play.HeroOnRoad.z + 10));
		Assert.True(Play.RunUntil(() => RoleControl.m_pIns.m_bDead, 2));
		Host.Wait(1);
		Assert.True(Play.UI.ResurrectHeroTip.activeSelf);
		Assert.True(Play.UI.m_DeathPicBlock.renderer.enabled);
		// The run stays paused while the tip is up.
		Assert.True(Play.UI.m_PauseGame);
		int price = int.Parse(Play.UI.ResurrectCostText.Text);
		Assert.True(price > 0);

		Host.Press("_invoke_Resurrect_Yes");
		// Paying takes the shown price from TOTAL_MONEY: with 1000 and a price of 60, the profile
		// holds 940.
		Assert.Equal(1000 - price, PlayerPrefs.GetInt("TOTAL_MONEY"));
		Assert.False(RoleControl.m_pIns.m_bDead);
		Assert.False(Play.UI.ResurrectHeroTip.activeSelf);
		// The revived hero must stand at x 0, y -0.1, z 3, and a revive effect is spawned.
		Assert.Equal(new Vector3(0, -0.1f, 3), Play.HeroOnRoad);
		Assert.NotNull(GameObject.Find("EffectRevive(Clone)"));
		// By 3.2 seconds after paying the pause is over, and the next second must add more than 5
		// to the distance.
		Host.Wait(3.2f);
		Assert.False(Play.UI.m_PauseGame);
		float d = Play.UI.m_Distance;
		Host.Wait(1);
		Assert.True(Play.UI.m_Distance > d + 5);
		Play.NoErrors();
	}

	[Fact]
	public void AHeroRevivedOnALowRoadStandsOnItAndRunsOn()
	{
		Play.StartRun("TOTAL_MONEY", 1000);
		// The current road is swapped by hand for a low road built at x 1000, with its ID set to
		// match. The hero must then stand at y -1.1 instead of the -0.1 seen on the first road.
		Play.Road.m_Obj = SceneBuilder.m_pIns.BuildRoad(RoadID.RoadID_Low_04, new Vector3(1000, 0, 0), 0);
		Play.Road.m_ID = RoadID.RoadID_Low_04;
		RoleControl.m_pIns.enterDeath(DEATH_TYPE.BLOCK);
		Host.Wait(1);
		Host.Press("_invoke_Resurrect_Yes");
		Host.Wait(4.5f);
		Assert.False(RoleControl.m_pIns.m_bDead);
		Assert.Equal(-1.1f, RoleControl.m_pIns.transform.position.y, 0.01f);
		// A z above 13 means the hero has run more than 10 past the revive point at z 3.
		Assert.True(RoleControl.m_pIns.transform.position.z > 3 + 10);
		Play.NoErrors();
	}

	[Fact]
	public void ABlockCostsOneLifeOnceABuildingKillsAndTheResurrectPriceGrowsWithTime()
	{
		Play.StartRun("ROLE1_HP", 3);
		Play.NoMonsters();
		GameObject block = Play.PlaceOnRoad("BlockSkull", new Vector3(0, 0, Play.HeroOnRoad.z + 8));
		Assert.True(Play.RunUntil(() => Play.Hp == 2, 2));
		// The hit block's collider is disabled and HP is still 2 a second later, so a block costs
		// one life only once.
		Assert.False(block.collider.enabled);
		Host.Wait(1);
		Assert.Equal(2, Play.Hp);
		Assert.False(RoleControl.m_pIns.m_bDead);

		// A bare box collider on the off-road building layer, placed 5 ahead in road space, kills
		// the hero outright although 2 HP are left.
		GameObject building = new GameObject("Building");
		building.layer = Common.OFF_ROAD_BUILDING_COLLIDER;
		building.AddComponent<BoxCollider>().size = new Vector3(6, 6, 1);
		building.transform.position = Play.Road.m_Obj.transform.TransformPoint(new Vector3(0, 1, Play.HeroOnRoad.z + 5));
		Assert.True(Play.RunUntil(() => RoleControl.m_pIns.m_bDead, 2));
		Host.Wait(1);
		Assert.True(Play.UI.m_DeathPicBlock.renderer.enabled);
		// 10 per second run, times (run / 25) kept between 0.5 and 7
		float t = Time.time - 1.0f - 1.0f;
		int price = int.Parse(Play.UI.ResurrectCostText.Text);
		// The range allows one second either way around the run time t at the lower clamp of 0.5.
		// With t = 4 it accepts 15 to 25. That clamp holds while the run is under 12.5 seconds,
		// which is 25 × 0.5.
		Assert.InRange(price, (int)(10 * (t - 1) * 0.5f), (int)(10 * (t + 1) * 0.5f));
		Play.NoErrors();
	}
}
