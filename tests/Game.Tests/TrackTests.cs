/*
 * Tests for how roads are chained at corners and recycled, how a road's turn window measures
 * positions, how difficulty and shape advance with the road count, and where coins, blocks, props,
 * scenery and items land on a built road. They also check the tag-keyed object pools in
 * SceneManager. The tests drive SceneBuilder, RoadInfo, PrefabInterface and SceneManager through
 * their singletons after Play.StartRun. Children is a small helper that filters a road's direct
 * children.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TrackTests
{
	[Fact]
	public void TurningAtCornersBuildsTheNextRoadsWhereTheTurnSaysAndRecyclesThePassedOnes()
	{
		Play.StartRun("ROLE1_HP", 3, "ROLE1_ATTACK", 3);
		CreateRoadInfo first = Play.Road;
		RoadInfo firstInfo = Play.RoadInfo;
		Assert.Equal("ROAD1", first.m_Obj.name);
		Assert.Equal(RoadType.ROAD_LEFT, firstInfo.m_type);
		GameObject firstObj = first.m_Obj;
		Transform firstSection = firstObj.transform.GetChild(0).GetChild(0);
		string sectionTag = firstSection.tag;

		// the second road waits on the left branch, starting at the first road's turn
		GameObject second = SceneBuilder.m_pIns.m_NextLeftRoad.m_Obj;
		Assert.Equal("ROAD2", second.name);
		// The second road is placed 5 metres short of the first road's end on its axis (length -
		// 15 + 10). It faces -x, the way a left turn goes.
		Assert.Equal(new Vector3(0, 0, firstInfo.m_Length - 15 + 10), second.transform.position);
		Assert.Equal(new Vector3(-1, 0, 0), second.transform.forward);

		Play.TurnAtCorner();
		Assert.Equal("ROAD2", Play.Road.m_Obj.name);
		Assert.Equal(new Vector3(-1, 0, 0), RoleControl.m_pIns.transform.forward);
		Assert.True(Mathf.Abs(Play.HeroOnRoad.x) < 2.75f);
		Play.TurnAtCorner();
		Play.TurnAtCorner();

		// two turns later the first road is gone and its sections are back in their pool
		Assert.True(firstObj == null);
		Assert.False(firstSection.gameObject.activeSelf);
		// m_GameObjDic is keyed by tag and holds the free copies, so the returned section must be
		// back in the list for its tag.
		Assert.Contains(firstSection.gameObject, SceneManager.m_pIns.m_GameObjDic[sectionTag]);
		Play.NoErrors();
	}

	[Fact]
	public void TheTurnCanBeCommandedTwentyAheadAndIsTakenInsideTheWindowWhoseOvershootIsClamped()
	{
		RoadInfo road = RoadInfoManager.GetSingleton().GetRoadInfo(RoadID.RoadID_Blue_04);
		Assert.Equal(120f, road.m_Length);
		Assert.Equal(115f, road.m_TurnPoint);

		// With the turn point at 115, the command window opens 20 metres ahead, at 95, so 94.9 is
		// just outside and 95.1 is just inside.
		Assert.False(road.BCanCommanTurn(new Vector3(0, 0, 94.9f)));
		Assert.True(road.BCanCommanTurn(new Vector3(0, 0, 95.1f)));
		// The turn area runs 2.5 metres either side of 115, open at both ends: 112.5 and 117.5 are
		// out, and 112.6 is in.
		Assert.False(road.BInTurnArea(new Vector3(0, 0, 112.5f)));
		Assert.True(road.BInTurnArea(new Vector3(0, 0, 112.6f)));
		Assert.False(road.BInTurnArea(new Vector3(0, 0, 117.5f)));
		// A step from 110 to 119 crosses the whole area and counts as passing it. A step from 100
		// to 110 stays short of it and does not.
		Assert.True(road.BPassTurnArea(new Vector3(0, 0, 110), new Vector3(0, 0, 119)));
		Assert.False(road.BPassTurnArea(new Vector3(0, 0, 100), new Vector3(0, 0, 110)));
		// Only z is snapped to the turn point. The x and y values of the given position are kept.
		Assert.Equal(new Vector3(0.3f, -0.1f, 115), road.GetTurnAreaCenter(new Vector3(0.3f, -0.1f, 119)));

		// 118 overshoots the window's end, so it is pulled back to 117.5 through ref and the
		// method reports true. 116 is inside the window and is left as it is.
		Vector3 over = new Vector3(0, 0, 118);
		Assert.True(road.LargeThanTurnMax(ref over));
		Assert.Equal(117.5f, over.z);
		Vector3 inside = new Vector3(0, 0, 116);
		Assert.False(road.LargeThanTurnMax(ref inside));
		Assert.Equal(116f, inside.z);

		// the next road starts on the turn's centre line, at the same point for either way
		Assert.Equal(new Vector3(0, 0, 115), road.CalLeftTurnVector());
		Assert.Equal(road.CalLeftTurnVector(), road.CalRightTurnVector());
		Assert.Equal(3, road.CalPosInSectionIndex(new Vector3(0, 0, 50)));
		// A point far beyond the 120-metre road still gives section index 7, not an out-of-range
		// value.
		Assert.Equal(7, road.CalPosInSectionIndex(new Vector3(0, 0, 500)));
	}

	[Fact]
	public void RoadsGetHarderWithTheirCountAndTheShapeQueueLeadsWallsIntoLowOrHighStretches()
	{
		Play.StartRun();
		List<RoadInfo> built = new List<RoadInfo>();
		for (int i = 0; i < 40; i++)
		{
			RoadType type = Play.RoadInfo.m_type;
			// Turning the way the current road's type says builds the next road on the matching
			// branch, so the chain keeps going for all 40 roads.
			SceneBuilder.m_pIns.MoveToDirection(type == RoadType.ROAD_RIGHT ? ROLE_ACTION.ACTION_TURN_RIGHT : ROLE_ACTION.ACTION_TURN_LEFT);
			CreateRoadInfo next = type == RoadType.ROAD_RIGHT ? SceneBuilder.m_pIns.m_NextRightRoad : SceneBuilder.m_pIns.m_NextLeftRoad;
			built.Add(RoadInfoManager.GetSingleton().GetRoadInfo(next.m_ID));
		}
		// road n of the run is built at m_RoadNum n: simple up to 7, normal to 14, hard from 30 to 39
		for (int i = 0; i < 5; i++) Assert.Equal(RoadHardLevel.ROAD_SIMPLE, built[i].m_hardLevel);
		for (int i = 6; i < 12; i++) Assert.Equal(RoadHardLevel.ROAD_NORMAL, built[i].m_hardLevel);
		for (int i = 28; i < 37; i++) Assert.Equal(RoadHardLevel.ROAD_HARD, built[i].m_hardLevel);

		// eight walls first, then a stretch down or up and back
		for (int i = 0; i < 6; i++) Assert.Equal(RoadShapeType.ROAD_WALL, built[i].m_shapeType);
		// The seventh road must start a stretch down or up. The three roads after it must stay at
		// that level, and the eleventh must lead back to walls.
		RoadShapeType into = built[6].m_shapeType;
		Assert.True(into == RoadShapeType.ROAD_WALL_TO_LOW || into == RoadShapeType.ROAD_WALL_TO_HIGH, into.ToString());
		RoadShapeType level = into == RoadShapeType.ROAD_WALL_TO_LOW ? RoadShapeType.ROAD_LOW : RoadShapeType.ROAD_HIGH;
		for (int i = 7; i < 10; i++) Assert.Equal(level, built[i].m_shapeType);
		Assert.Equal(level == RoadShapeType.ROAD_LOW ? RoadShapeType.ROAD_LOW_TO_WALL : RoadShapeType.ROAD_HIGH_TO_WALL, built[10].m_shapeType);
		Play.NoErrors();
	}
}

public class PlacementTests
{
	/// <summary>
	/// Looks only at direct children and returns them in child order. The tests below rely on that
	/// order when they index into the list.
	/// </summary>
	static List<Transform> Children(GameObject root, System.Predicate<Transform> which)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < root.transform.childCount; i++)
			if (which(root.transform.GetChild(i))) list.Add(root.transform.GetChild(i));
		return list;
	}

	[Fact]
	public void CoinLinesBlocksPropsSceneryAndItemsStandWhereTheRoadSays()
	{
		Play.StartRun("ITEM_Magnet", 1, "ITEM_Dash", 1, "ITEM_TreasureBox", 1);
		// Setting m_RoadID to 9 makes the road built next be named ROAD10, as asserted below.
		SceneBuilder.m_pIns.m_RoadID = 9;
		// A yaw of 90 degrees turns the road's forward to +x, so a local position of (0, 0, 30)
		// lands at world (530, 0, 500).
		GameObject road = SceneBuilder.m_pIns.BuildRoad(RoadID.RoadID_Blue_10, new Vector3(500, 0, 500), 90);
		Assert.Equal("ROAD10", road.name);
		Assert.Equal(new Vector3(1, 0, 0), road.transform.forward);

		Transform block = Children(road, t => t.tag == "BlockFireWall")[0];
		Assert.Equal(new Vector3(0, 0, 30), block.localPosition);
		Assert.Equal(new Vector3(530, 0, 500), block.position);
		Assert.Equal(Common.ROAD_BLOCK_COLLIDER, block.gameObject.layer);

		List<Transform> lines = Children(road, t => t.childCount > 0 && t.GetChild(0).GetComponent<CoinControl>() != null);
		Assert.Equal(3, lines.Count);
		Assert.Equal(new Vector3(0, Common.COIN_HEIGHT, 27), lines[0].localPosition);
		Assert.Equal(new Vector3(0, Common.COIN_HEIGHT, 7), lines[1].localPosition);
		// Lines are listed in child order. The third line runs on the left side lane at z 58.
		Assert.Equal(new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 58), lines[2].localPosition);
		// the line in front of the block is the jump arc over it, the others run straight
		float[] arc = { 0, 2.25f, 3, 2.25f, 0 };
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(new Vector3(0, arc[i], i * Common.COIN_INTERVAL), lines[0].GetChild(i).localPosition);
			Assert.Equal(new Vector3(0, 0, i * Common.COIN_INTERVAL), lines[1].GetChild(i).localPosition);
			Assert.Equal("Coin", lines[0].GetChild(i).tag);
		}

		Transform stuff = Children(road, t => t.tag.StartsWith("Stuff"))[0];
		Assert.Equal(new Vector3(0, 0, 52.5f), stuff.localPosition);
		Transform item = Children(road, t => t.GetComponent<ItemControl>() != null)[0];
		Assert.Equal(new Vector3(0, 4, 45), item.localPosition);
		// Scenery has to stand at least 6.5 metres off the centre line or lie beyond z 90 on the
		// road.
		foreach (Transform scenery in Children(road, t => t.tag == "CEmpty" && t.childCount > 0 && t.GetChild(0).tag.StartsWith("Ornament")))
			Assert.True(Mathf.Abs(scenery.localPosition.x) >= 6.5f || scenery.localPosition.z > 90, scenery.localPosition.ToString());
		Play.NoErrors();
	}

	[Fact]
	public void CoinTiersRiseWithDistanceAsTheMultiCoinLevelAllows()
	{
		Play.StartRun();
		PrefabInterface prefabs = PrefabInterface.m_pIns;
		Play.UI.m_Distance = 9000;
		// Without a multi-coin level, even 9000 metres stays at tier one.
		Assert.Equal(CoinListLevel.COIN_ONE, prefabs.getCoinListLevel());

		PlayerPrefs.SetInt("ITEM_MultiCoin", (int)MultiCoinType.TYPE_SIX);
		// With TYPE_SIX the thresholds are passed only when strictly exceeded. 1000 stays at tier
		// one, while 1001, 2001 and 5001 step up to tiers two, three and four.
		float[] distance = { 1000, 1001, 2001, 5001 };
		CoinListLevel[] tier = { CoinListLevel.COIN_ONE, CoinListLevel.COIN_TWO, CoinListLevel.COIN_THREE, CoinListLevel.COIN_FOUR };
		for (int i = 0; i < distance.Length; i++)
		{
			Play.UI.m_Distance = distance[i];
			Assert.Equal(tier[i], prefabs.getCoinListLevel());
		}
		// a fourth-tier line of five mixes tiers two to four
		string[] tags = { "CoinGreen", "CoinGreen", "CoinBlue", "CoinRed", "CoinRed" };
		for (int j = 0; j < 5; j++) Assert.Equal(tags[j], prefabs.getCoinPrefab(j).tag);

		// TYPE_TEN allows one tier more, so the same 5001 metres reaches tier five.
		PlayerPrefs.SetInt("ITEM_MultiCoin", (int)MultiCoinType.TYPE_TEN);
		Play.UI.m_Distance = 5001;
		Assert.Equal(CoinListLevel.COIN_FIVE, prefabs.getCoinListLevel());
	}

	[Fact]
	public void PoolsHandOutTheirCopiesRunDryAndTakeThemBack()
	{
		Play.StartRun();
		SceneManager pools = SceneManager.m_pIns;
		int free = pools.m_GameObjDic["ItemSpin"].Count;
		GameObject a = pools.GetGameObj("ItemSpin");
		// Copies are handed out inactive, and each one taken leaves one fewer in the free list.
		Assert.False(a.activeSelf);
		Assert.Equal(free - 1, pools.m_GameObjDic["ItemSpin"].Count);
		while (pools.m_GameObjDic["ItemSpin"].Count > 0) pools.GetGameObj("ItemSpin");
		// Once the free list for the tag is empty, asking again gives null rather than a new copy.
		Assert.Null(pools.GetGameObj("ItemSpin"));

		a.SetActiveRecursively(true);
		a.transform.position = Vector3.one;
		// Recycling deactivates the copy and moves it to m_InitPos. Since the pool was drained,
		// the next request must return this same object.
		pools.RecycleGameObject(a);
		Assert.False(a.activeSelf);
		Assert.Equal(pools.m_InitPos, a.transform.position);
		Assert.Same(a, pools.GetGameObj("ItemSpin"));
	}
}
