/*
 * Checks the scenery that follows a run: sky and shadow under the hero, lightning and its removal,
 * scrolling clouds, gears turning as a panel opens, and a blood effect's lifetime. It also checks
 * the water grid moving with the camera and the warning flag before fire monsters. The water's
 * nine tiles are averaged to show where the grid stands.
 */
using UnityEngine;
using Xunit;

public class SceneryTests
{
	/// <summary>
	/// Adds up the water tiles and divides by nine, so the result is the grid centre only when
	/// there are nine tiles.
	/// </summary>
	static Vector3 WaterCentre()
	{
		Vector3 sum = Vector3.zero;
		foreach (GameObject tile in GameObject.Find("Water").GetComponent<WaterBuild>().m_GridObjSerilizationArray) sum += tile.transform.position;
		return sum / 9;
	}

	[Fact]
	public void SkyShadowLightningScrollingGearAndEffectsFollowTheRun()
	{
		Play.StartRun();
		Play.NoMonsters();
		Transform hero = RoleControl.m_pIns.transform;
		Host.Frames(1);
		Transform sky = GameObject.Find("Sky").transform;
		// The sky rides at y -2 under the hero, within 1, and the shadow sits at y 0 exactly under
		// it.
		Assert.Equal(-2, sky.position.y);
		Assert.True(Vector3.Distance(new Vector3(hero.position.x, -2, hero.position.z), sky.position) < 1);
		Assert.Equal(new Vector3(hero.position.x, 0, hero.position.z), Shadow.m_pIns.transform.position);

		Material clouds = sky.GetComponent<UVMoveAnim>().m_Mat;
		float offset = clouds.mainTextureOffset.y;
		GameObject lightning = null;
		// Lightning appears within 3.1 s, parented to the hero 34 to 36 ahead, and is destroyed
		// about 1.1 s later.
		Assert.True(Play.RunUntil(() => (lightning = GameObject.Find("Lightning(Clone)")) != null, 3.1f));
		Assert.Same(hero, lightning.transform.parent);
		Assert.InRange(lightning.transform.localPosition.z, 34, 36);
		Host.Wait(1.1f);
		Assert.True(lightning == null);
		Assert.True(clouds.mainTextureOffset.y > offset);

		// bringing a panel in turns the gears a further 120 degrees
		Quaternion gear = GameObject.Find("GearLarge").transform.localRotation;
		Host.Press("_invoke_Gear");
		Host.Wait(0.5f);
		// Quaternions for the same rotation can differ in sign and still have a dot product of
		// magnitude 1, so the check accepts either sign of the -120 degree turn.
		Quaternion turned = Quaternion.AngleAxis(-120, Vector3.forward) * gear;
		Quaternion now = GameObject.Find("GearLarge").transform.localRotation;
		Assert.Equal(1, Mathf.Abs(turned.x * now.x + turned.y * now.y + turned.z * now.z + turned.w * now.w), 3);

		GameObject blood = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BLOOD, hero.position, Quaternion.identity);
		Assert.Equal(hero.position, blood.transform.position);
		// The blood effect must last longer than 2.9 s and less than 3.1 s.
		Host.Wait(2.9f);
		Assert.True(blood != null);
		Host.Wait(0.2f);
		Assert.True(blood == null);
		Play.NoErrors();
	}

	[Fact]
	public void WaterTilesMoveAcrossAtTheRingsEdgeAndTheWarningFlagFlashesBeforeAFireMonster()
	{
		Play.Start("PlayerName", "Tester");
		Transform cam = Camera.main.transform;
		// With the camera 59 out the grid stays centred on the origin. At 61 out it moves by one
		// 120 step. Far off at -300, 500 it lands at -360, 480.
		cam.position = new Vector3(59, 5, -59);
		Host.Frames(1);
		Assert.Equal(new Vector3(0, -5, 0), WaterCentre());
		cam.position = new Vector3(61, 5, -61);
		Host.Frames(1);
		Assert.Equal(new Vector3(120, -5, -120), WaterCentre());
		cam.position = new Vector3(-300, 5, 500);
		Host.Frames(1);
		Assert.Equal(new Vector3(-360, -5, 480), WaterCentre());

		Play.StartRun("ROLE1_HP", 3);
		Play.NoMonsters();
		// The hero runs until its road z passes -10, then a fire monster is placed 40 ahead of it.
		Play.RunUntil(() => Play.HeroOnRoad.z > -10, 5);
		MonsterControl fire = Play.PlaceMonster(Play.HeroOnRoad.z + 40, MonsterControl.MonsterType.Fire);
		Host.Frames(1);
		bool flashed = false;
		Play.RunUntil(delegate
		{
			// Flashed records any frame on which the flag shows for this monster before it comes
			// within 18. By then the flag must be off.
			flashed |= WarningFlag.m_pIns.renderer.enabled && WarningFlag.m_pIns.m_Handle == fire.gameObject;
			return fire.RoleDistance() < 18;
		}, 3);
		Assert.True(flashed);
		Assert.False(WarningFlag.m_pIns.renderer.enabled);

		// the next fire monster flashes it in turn, the first one (appeared) left standing
		MonsterControl next = Play.PlaceMonster(Play.HeroOnRoad.z + 40, MonsterControl.MonsterType.Fire);
		Host.Frames(1);
		int shown = 0, longest = 0;
		Play.RunUntil(delegate
		{
			// Shown counts consecutive frames with the flag on this monster and resets to 0 on any
			// other frame. More than one in a row is required.
			shown = WarningFlag.m_pIns.renderer.enabled && WarningFlag.m_pIns.m_Handle == next.gameObject ? shown + 1 : 0;
			longest = System.Math.Max(longest, shown);
			return next.RoleDistance() < 18;
		}, 3);
		Assert.True(longest > 1, "shown for " + longest + " frames at most");
		Play.NoErrors();
	}
}
