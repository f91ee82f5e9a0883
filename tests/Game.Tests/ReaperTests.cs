/*
 * Checks the reaper (DeathControl, moved by DeathLogic) and the camera. SetHuntingDistance starts
 * a countdown, and a turn taken late enough brings the reaper in 15 along the next road. The
 * reaper then keeps pace and later leaves for Common.ROLE_DEAD_POS, which means it is gone.
 * BeAttack damage drops coins, and at rising thresholds rewards, from the SceneManager pools. Free
 * measures a drop as how many pooled objects remain. The camera test kills the hero on a skull
 * block and checks the shake and the stop.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ReaperTests
{
	/// <summary>
	/// Straight-line distance from the reaper to the hero, used to see it close in and keep pace.
	/// </summary>
	static float Gap { get { return Vector3.Distance(DeathControl.m_pIns.transform.position, RoleControl.m_pIns.transform.position); } }

	[Fact]
	public void TheReaperClosesInAppearsAtATurnKeepsPaceAndRunsAway()
	{
		Play.StartRun("ROLE1_HP", 3, "ROLE1_ATTACK", 3);
		// After 1.1 s of countdown the reaper still waits at ROLE_DEAD_POS, because it comes in
		// only at a turn.
		DeathLogic.m_pIns.SetHuntingDistance(12);
		Host.Wait(1.1f);
		Assert.Equal(Common.ROLE_DEAD_POS, DeathControl.m_pIns.transform.position);

		Play.TurnAtCorner();
		Assert.Equal("Reaper", MusicController.m_pIns.m_Source.clip.name);
		Vector3 local = Play.Road.m_Obj.transform.InverseTransformPoint(DeathControl.m_pIns.transform.position);
		// Just after the turn the reaper stands about 15 along the new road and 1.5 up, and the
		// music has switched to the Reaper clip.
		Assert.Equal(15, local.z, 0);
		Assert.Equal(1.5f, local.y, 1);

		// 15 ahead, it runs slower until it keeps 4 to 8 in front of the hero
		float first = Gap;
		float far = 0;
		// Drive records the largest gap over 2.5 s. The test passes only if that gap never reaches
		// 20 and the final gap is more than 3 smaller than at the start.
		Play.Drive(delegate { far = Mathf.Max(far, Gap); return false; }, 2.5f);
		Assert.True(far < 20 && Gap < first - 3, "gap " + first + " then " + Gap + ", at most " + far);
		// after 12 seconds it runs off at twice the hero's speed and is gone once 40 away
		Assert.True(Play.Drive(() => DeathControl.m_pIns.transform.position == Common.ROLE_DEAD_POS, 12));
		// Reaching ROLE_DEAD_POS within 12 s shows the reaper left without killing the hero, and
		// the music is back to InGame.
		Assert.False(RoleControl.m_pIns.m_bDead);
		Assert.Equal("InGame", MusicController.m_pIns.m_Source.clip.name);
		Play.NoErrors();
	}

	[Fact]
	public void TheDemonsSecondWaveHitsTheReaperWhereItKeepsPace()
	{
		// ACTIVE_ROLE 4 with ROLE5 set runs the fifth hero. Two taps 0.1 s apart bring its second
		// attack, attack2.
		Play.StartRun("ROLE5", 1, "ACTIVE_ROLE", 4, "ROLE5_ATTACK", 3);
		Play.NoMonsters();
		Transform hero = RoleControl.m_pIns.transform;
		// Taking a coin out of the CoinGreen pool lowers this free count, so a smaller count means
		// the reaper was hit.
		int green = SceneManager.m_pIns.m_GameObjDic["CoinGreen"].Count;
		Host.Tap();
		Host.Wait(0.1f);
		Host.Tap();
		// out of the sword's reach (it is not hunting), 8 ahead as it keeps pace; a hit drops a green coin
		Assert.True(Play.RunUntil(delegate
		{
			// The reaper is pinned 8 ahead of the hero and 1.6 up on every frame, so the hit lands
			// where it keeps pace.
			DeathControl.m_pIns.transform.position = hero.position + hero.forward * 8 + new Vector3(0, 1.6f, 0);
			return SceneManager.m_pIns.m_GameObjDic["CoinGreen"].Count < green;
		}, 1));
		Assert.True(RoleControl.m_pIns.m_animation.IsPlaying("attack2"));
		Play.NoErrors();
	}

	[Fact]
	public void TheHuntingCountdownNeedsTenToAppear()
	{
		Play.StartRun();
		DeathLogic.m_pIns.SetHuntingDistance(16);
		// the bar eases down as the distance counts down, 5 a second out of 150
		float bar = Play.UI.m_DeathHurtingBar.Value;
		Host.Wait(1.05f);
		// 1.05 s at 5 a second out of 150 lowers the bar by 0.035.
		Assert.Equal(bar - 1.05f * 5 / 150, Play.UI.m_DeathHurtingBar.Value, 0.005f);
		// With about 10.75 of the 16 left, a turn does not bring the reaper. After another second,
		// about 5.75 left, the next turn brings it in 15 along the left road and 1.6 up.
		DeathLogic.m_pIns.HeroTurningMsg(ROLE_ACTION.ACTION_TURN_LEFT);
		Assert.Equal(Common.ROLE_DEAD_POS, DeathControl.m_pIns.transform.position);
		Host.Wait(1);
		DeathLogic.m_pIns.HeroTurningMsg(ROLE_ACTION.ACTION_TURN_LEFT);
		Transform left = SceneBuilder.m_pIns.m_NextLeftRoad.m_Obj.transform;
		Assert.Equal(left.position + left.forward * 15 + new Vector3(0, 1.6f, 0), DeathControl.m_pIns.transform.position);
	}

	/// <summary>
	/// Counts the free objects left in each reward pool. A drop takes one out, so before minus
	/// after is what was dropped.
	/// </summary>
	static Dictionary<string, int> Free()
	{
		Dictionary<string, int> free = new Dictionary<string, int>();
		foreach (string tag in new[] { "CoinGreen", "CoinBlue", "CoinRed", "ItemSpin", "ItemTreasure" })
			free[tag] = SceneManager.m_pIns.m_GameObjDic[tag].Count;
		return free;
	}

	[Fact]
	public void HitsDropACoinAndEnoughDamageDropsRewardsWhoseThresholdsRise()
	{
		Play.StartRun();
		DeathLogic.m_pIns.SetHuntingDistance(5);
		DeathLogic.m_pIns.HeroTurningMsg(ROLE_ACTION.ACTION_TURN_LEFT);
		Dictionary<string, int> before = Free();
		// 29 damage drops only a green coin. The next 1, making 30, drops a small reward, which
		// takes one or five objects from the pools but never the treasure.
		DeathLogic.m_pIns.BeAttack(29);
		Assert.Equal(before["CoinGreen"] - 1, Free()["CoinGreen"]);

		before = Free();
		DeathLogic.m_pIns.BeAttack(1);
		Dictionary<string, int> after = Free();
		int taken = 0;
		foreach (string tag in before.Keys) taken += before[tag] - after[tag];
		Assert.True(taken == 1 || taken == 5, "small reward took " + taken);
		Assert.Equal(before["ItemTreasure"], after["ItemTreasure"]);

		// the next small reward needs 50 more
		before = Free();
		// After the small reward at 30, 49 more still drops only a coin. The 50th, at 80 in all,
		// draws the next small reward.
		DeathLogic.m_pIns.BeAttack(49);
		Assert.Equal(before["CoinGreen"] - 1, Free()["CoinGreen"]);
		DeathLogic.m_pIns.BeAttack(1);

		// 110 in all drops the treasure
		before = Free();
		// 30 more makes 110, which drops the treasure and leaves the reaper Injuring.
		DeathLogic.m_pIns.BeAttack(30);
		Assert.Equal(before["ItemTreasure"] - 1, Free()["ItemTreasure"]);
		Assert.Equal(CharacterState.Injuring, DeathControl.m_pIns.m_characterState);

		// dropped coins fly to the hero
		int coins = Play.UI.m_CoinNum;
		// With the reaper 8 ahead of the hero, a coin from one more hit reaches the hero and
		// raises m_CoinNum within 2 s.
		DeathControl.m_pIns.transform.position = RoleControl.m_pIns.transform.position + new Vector3(0, 0, 8);
		DeathLogic.m_pIns.BeAttack(1);
		Assert.True(Play.RunUntil(() => Play.UI.m_CoinNum > coins, 2));
		Play.NoErrors();
	}

	/// <summary>
	/// Counts active scene objects with that tag, whether pooled or newly made.
	/// </summary>
	static int Shown(string tag) { return new List<GameObject>(Engine.SceneObjects).FindAll(g => g.tag == tag && g.active).Count; }

	[Fact]
	public void ItemDropsTakeANewCopyWhenTheirPoolIsOut()
	{
		Play.StartRun();
		// Takes objects until GetGameObj returns null, leaving both item pools empty so later
		// drops must make new copies.
		while (SceneManager.m_pIns.GetGameObj("ItemSpin") != null) { }
		while (SceneManager.m_pIns.GetGameObj("ItemTreasure") != null) { }
		int spins = Shown("ItemSpin"), treasures = Shown("ItemTreasure");
		// a third of the small rewards draw the spin
		for (int i = 0; i < 9; i++) DeathLogic.m_pIns.DropRewards(DeathLogic.REWARD_TYPE.SmallReward);
		// Nine small rewards at a third each are expected to draw at least one spin. The death
		// reward adds exactly one treasure.
		DeathLogic.m_pIns.DropRewards(DeathLogic.REWARD_TYPE.DeathReward);
		Assert.True(Shown("ItemSpin") > spins);
		Assert.Equal(treasures + 1, Shown("ItemTreasure"));
		Play.NoErrors();
	}
}

/// <summary>
/// Checks that the camera follows 8 behind the hero at the section height, then shakes and stops
/// when the hero dies.
/// </summary>
public class CameraTests
{
	[Fact]
	public void TheCameraFollowsBehindAtTheSectionsHeightAndStaysFixedOnDeath()
	{
		Play.StartRun();
		Play.NoMonsters();
		Host.Wait(1);
		Transform cam = Camera.main.transform;
		Transform hero = RoleControl.m_pIns.transform;
		Assert.Equal(hero.position.x, cam.position.x, 1);
		// After a second of running the camera sits on the hero's x, 8 behind in z, at the height
		// Common gives for a normal complete section.
		Assert.Equal(hero.position.z - 8, cam.position.z, 1);
		Assert.Equal(Common.GetSectionCameraHeight(SectionType.SECTION_NORMAL_COMPLETE), cam.position.y, 1);

		// A skull block 6 ahead kills the hero within 2 s, since nothing steers or jumps.
		Play.PlaceOnRoad("BlockSkull", new Vector3(0, 0, Play.HeroOnRoad.z + 6));
		Assert.True(Play.RunUntil(() => RoleControl.m_pIns.m_bDead, 2));
		Vector3 at = cam.position;
		Host.Frames(2);
		// it shakes in place (0.3 each way), then stays where the hero fell
		Assert.NotEqual(at, cam.position);
		// The shake keeps the camera under 0.9 from where it was at death. After that, two
		// readings a second apart must match.
		Assert.True(Vector3.Distance(at, cam.position) < 0.9f);
		Host.Wait(1);
		Vector3 still = cam.position;
		Host.Wait(1);
		Assert.Equal(still, cam.position);
		Assert.True(Vector3.Distance(at, still) < 0.9f);
		Play.NoErrors();
	}
}
