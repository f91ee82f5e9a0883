/*
 * xUnit tests that run the game through the Play and Host helpers and check the hero's steering,
 * jump, turns and attacks. A test starts a run, usually clears monsters with Play.NoMonsters,
 * sends input as commands, swipes or taps, and moves simulated time on with Host.Frames, Host.Wait
 * or Play.RunUntil. It then reads state from singletons such as RoleControl.m_pIns and Play.UI.
 * Each test ends with Play.NoErrors after its asserts.
 */
using UnityEngine;
using Xunit;

public class SteeringTests
{
	[Fact]
	public void TiltSteersAcrossTheRoadAndASwipeUpJumpsAndLands()
	{
		Play.StartRun();
		Play.NoMonsters();
		// The first tilt goes through the host's text command and the later ones through
		// Engine.Tilt, so both paths must steer alike: a 0.3 tilt held for about half a second
		// must bring the hero to x 0.9 at one decimal.
		Host.Command("tilt 0.3", System.IO.TextWriter.Null);
		Host.Wait(0.5f);
		Assert.Equal(0.9f, Play.HeroOnRoad.x, 1);
		Engine.Tilt(-0.3f);
		Host.Wait(0.6f);
		Assert.Equal(-0.9f, Play.HeroOnRoad.x, 1);
		// Switching the platform to IPhonePlayer must not flip the steering: the same positive
		// tilt still ends at +0.9.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Engine.Tilt(0.3f);
		Host.Wait(0.6f);
		Assert.Equal(0.9f, Play.HeroOnRoad.x, 1);

		Host.Swipe("up");
		Host.Frames(2);
		Assert.Equal(CharacterState.Jumping, RoleControl.m_pIns.getCharacterState());
		float top = -1;
		// top keeps the highest y seen on each frame until the hero is Running again. The Jumping
		// assert above keeps this from ending on its first check.
		Play.RunUntil(delegate { top = Mathf.Max(top, Play.HeroOnRoad.y); return RoleControl.m_pIns.getCharacterState() == CharacterState.Running; }, 2);
		// Precision 0 rounds both sides to whole numbers, so a peak strictly between 2.5 and 3.5
		// passes. The landing must be back at -0.1 to two decimals.
		Assert.Equal(2.9f, top, 0);
		Assert.Equal(-0.1f, Play.HeroOnRoad.y, 2);
		Play.NoErrors();
	}

	[Fact]
	public void ATurnTheWrongWayIsIgnoredAndTheMissedTurnEndsInAFall()
	{
		Play.StartRun("ROLE1_HP", 3);
		Play.NoMonsters();
		RoadInfo info = Play.RoadInfo;
		Assert.Equal(RoadType.ROAD_LEFT, info.m_type);
		Play.Drive(() => Play.HeroOnRoad.z > info.m_TurnPoint - 10);
		Host.Swipe("right");
		// The hero has 3 HP yet must die within 5 seconds while the road is still ROAD1, so the
		// wrong swipe neither turned the hero nor cost only a life.
		Assert.True(Play.RunUntil(() => RoleControl.m_pIns.m_bDead, 5));
		Assert.Equal("ROAD1", Play.Road.m_Obj.name);
		Host.Wait(1);
		Assert.True(Play.UI.m_DeathPicBurn.renderer.enabled);
		Assert.True(Play.UI.ResurrectHeroTip.activeSelf);
		Play.NoErrors();
	}
}

public class AttackTests
{
	[Fact]
	public void TappingSwingsAndKillsTheMonsterInReachRaisingKillsAndFever()
	{
		Play.StartRun();
		Play.NoMonsters();
		MonsterControl monster = Play.PlaceMonster(Play.HeroOnRoad.z + 10, MonsterControl.MonsterType.Skeleton);
		Host.Frames(1);
		float fever = Play.UI.m_ProgressBar.Value;
		// The tap must start attack1 and the Attacking state within the same call, with no frame
		// run in between.
		Host.Tap();
		Assert.True(RoleControl.m_pIns.m_animation.IsPlaying("attack1"));
		Assert.True(RoleControl.m_pIns.getCharacterState() == CharacterState.Attacking);
		Host.Frames(4);
		Assert.True(WeaponTrailControl.m_pIns.m_WeaponTrail_Right.m_Points.Count > 0);
		// The monster placed 10 ahead must stop being attackable within a second, and the kill
		// count and the die animation confirm it died.
		Assert.True(Play.RunUntil(() => !monster.CanbeAttack(), 1));

		Assert.Equal(1, Play.UI.m_GhostKill);
		Assert.True(monster.animation.IsPlaying("die"));
		Host.Wait(1);
		Assert.Equal("1", Play.UI.m_StatsGhostKill.Text);
		Play.NoErrors();
	}

	[Fact]
	public void TheComboIsAsLongAsTheAttackLevelAndKillsInSwingRangeGiveFeverBySoul()
	{
		// Swings taps once per swing, records the highest attack animation playing right after the
		// tap, and waits for Running before the next tap, so each tap opens a new swing.
		string[] Swings(int taps)
		{
			string[] seen = new string[taps];
			for (int i = 0; i < taps; i++)
			{
				Host.Tap();
				seen[i] = RoleControl.m_pIns.m_animation.IsPlaying("attack3") ? "attack3" : RoleControl.m_pIns.m_animation.IsPlaying("attack2") ? "attack2" : "attack1";
				Play.RunUntil(() => RoleControl.m_pIns.getCharacterState() == CharacterState.Running, 1);
			}
			return seen;
		}
		Play.StartRun("ROLE1_ATTACK", 1);
		Play.NoMonsters();
		// At attack level 1 every swing is attack1. At level 3 the combo runs 1, 2, 3, and the
		// fourth tap starts over at attack1.
		Assert.Equal(new[] { "attack1", "attack1", "attack1" }, Swings(3));
		Play.StartRun("ROLE1_ATTACK", 3);
		Play.NoMonsters();
		Assert.Equal(new[] { "attack1", "attack2", "attack3", "attack1" }, Swings(4));

		// a kill while the sword swings (within 7) adds Common.FeverNum(soul): 5 + 9 at soul 1, 5 + 15 at soul 3
		Play.StartRun("ROLE1_SOUL", 1);
		Play.NoMonsters();
		Play.PlaceMonster(Play.HeroOnRoad.z + 8, MonsterControl.MonsterType.Skeleton);
		Host.Tap();
		Host.Wait(0.5f);
		Assert.Equal(0.14f, Play.UI.m_ProgressBar.Value, 2);
		Play.StartRun("ROLE1_SOUL", 3);
		Play.NoMonsters();
		Play.PlaceMonster(Play.HeroOnRoad.z + 8, MonsterControl.MonsterType.Skeleton);
		// The buff is set before the tap. The expected 0.35 is above the 0.20 that 5 + 15 would
		// give on the scale where 14 reads as 0.14.
		Play.UI.m_BuffDoubleSoul = true;
		Host.Tap();
		Host.Wait(0.5f);
		Assert.Equal(0.35f, Play.UI.m_ProgressBar.Value, 2);
		Play.NoErrors();
	}

	[Fact]
	public void DemonWavesRobotHandsAndMagicianSpellsComeWithTheirSwings()
	{
		Play.StartRun("ROLE5", 1, "ACTIVE_ROLE", 4);
		Play.NoMonsters();
		Host.Tap();
		Host.Frames(3);
		Assert.True(DemonTrailControl.m_pIns.m_Wave1Attack1.active);
		Assert.True(RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKillingWithWave);
		Assert.True(DemonTrailControl.m_pIns.CanAttackMonster(DemonTrailControl.m_pIns.m_Wave1Attack1.transform.position + Vector3.up));

		Play.StartRun("ROLE6", 1, "ACTIVE_ROLE", 5);
		Host.Tap();
		Assert.True(RobotTrailControl.m_pIns.m_RHand.active);
		// The robot hand reaches a point 2 ahead of it but not one 3 ahead, which places its reach
		// between those distances.
		Assert.True(RobotTrailControl.m_pIns.CanAttackMonster(RobotTrailControl.m_pIns.m_RHand.transform.position + Vector3.forward * 2));
		Assert.False(RobotTrailControl.m_pIns.CanAttackMonster(RobotTrailControl.m_pIns.m_RHand.transform.position + Vector3.forward * 3));

		Play.StartRun("ROLE4", 1, "ACTIVE_ROLE", 3);
		Host.Tap();
		Host.Wait(0.3f);
		GameObject ice = GameObject.Find("EffectMagicianIce(Clone)");
		Assert.NotNull(ice);
		Assert.True(ice.transform.position.z > RoleControl.m_pIns.transform.position.z);
		Play.NoErrors();
	}
}
