/*
 * Checks monsters in a run, driven through Play and Host. The first test checks that each newly
 * built road has one monster per position its RoadInfo lists, at that depth. It then checks that a
 * skeleton near the hero attacks, costs one heart and goes back to idle. The second test checks
 * that the MonsterPercent weights decide which type PlaceMonster creates, and that those weights
 * step as the distance passes each mark. Each test begins with Play.StartRun.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MonsterTests
{
	[Fact]
	public void EachNewRoadGetsItsMonstersAndAMonsterInRangeAttacksAndHurtsTheHero()
	{
		Play.StartRun("ROLE1_HP", 3);
		// Both the current road and the next left road are checked. A road with no entry in
		// m_MonsterMap counts as zero monsters, so it passes only when its info lists no
		// positions.
		foreach (CreateRoadInfo road in new[] { SceneBuilder.m_pIns.m_CurrentRoad, SceneBuilder.m_pIns.m_NextLeftRoad })
		{
			RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(road.m_ID);
			List<GameObject> monsters;
			int count = MonsterManager.m_pIns.m_MonsterMap.TryGetValue(road.m_Obj.name, out monsters) ? monsters.Count : 0;
			// Positions are compared along the road's local z, to one decimal place, in the order
			// the info lists them.
			Assert.Equal(info.m_MonsterPosList.Count, count);
			for (int i = 0; i < count; i++)
				Assert.Equal(info.m_MonsterPosList[i], road.m_Obj.transform.InverseTransformPoint(monsters[i].transform.position).z, 1);
		}

		// The road's own monsters are cleared first, so the placed skeleton is the only one that
		// can attack. It stands 16 ahead along the road.
		Play.NoMonsters();
		MonsterControl monster = Play.PlaceMonster(Play.HeroOnRoad.z + 16, MonsterControl.MonsterType.Skeleton);
		Assert.True(Play.RunUntil(() => monster.m_monsterState == MonsterControl.MonsterState.ATTACK, 1));
		Assert.True(monster.RoleDistance() < 13);
		// ROLE1_HP 3 gives three hearts, so a single hit leaves two.
		Assert.True(Play.RunUntil(() => Play.Hp == 2, 1));
		Assert.True(Play.RunUntil(() => monster.m_monsterState == MonsterControl.MonsterState.IDLE, 1));
		Play.NoErrors();
	}

	[Fact]
	public void MonsterTypesFollowTheirWeightsWhichShiftStepByStepWithDistance()
	{
		Play.StartRun();
		Play.NoMonsters();
		for (int i = 0; i < 5; i++)
			Assert.Equal(MonsterControl.MonsterType.BigMouth, Play.PlaceMonster(40 + i, MonsterControl.MonsterType.BigMouth).m_monsterType);
		// a fire monster is not put within 25 of a road's start: a big mouth stands there instead
		Assert.Equal(MonsterControl.MonsterType.BigMouth, Play.PlaceMonster(20, MonsterControl.MonsterType.Fire).m_monsterType);
		Assert.Equal(MonsterControl.MonsterType.Fire, Play.PlaceMonster(30, MonsterControl.MonsterType.Fire).m_monsterType);

		MonsterPercent percent = MonsterPercent.m_pIns;
		// PlaceMonster left the weights at 100 and 0, so they are copied back from the temp list
		// before the distance steps are checked.
		for (int i = 0; i < 4; i++) percent.m_MonsterTypePercentList[i] = percent.m_MonsterTypePercentTempList[i];
		// Passing 3001 takes one step, to 30, 30, 25, 15. A second frame at the same distance
		// leaves the first weight at 30, so each mark steps the weights only once.
		Play.UI.m_Distance = 3001;
		Host.Frames(1);
		Assert.Equal(new List<float> { 30, 30, 25, 15 }, percent.m_MonsterTypePercentList);
		Host.Frames(1);
		Assert.Equal(30, percent.m_MonsterTypePercentList[0]);
		// Each later mark, 5000 apart, plus a far distance, gets one frame. Ending at 0, 30, 40,
		// 30 shows the steps stop when the weights run out.
		foreach (float d in new float[] { 8001, 13001, 18001, 23001, 90000 })
		{
			Play.UI.m_Distance = d;
			Host.Frames(1);
		}
		// no more steps than the weights allow (40 in steps of -10)
		Assert.Equal(new List<float> { 0, 30, 40, 30 }, percent.m_MonsterTypePercentList);
	}
}
