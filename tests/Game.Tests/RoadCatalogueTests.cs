/*
 * Checks the road catalogue that RoadInfoManager serves. A left piece comes with a right piece
 * that mirrors it and a two-way piece that keeps its layout. GetRandomRoad must find a piece for
 * each turn type at every shape and difficulty checked. No run is started; only the catalogue is
 * queried.
 */
using UnityEngine;
using Xunit;

public class RoadCatalogueTests
{
	static RoadInfo Road(RoadID id) { return RoadInfoManager.GetSingleton().GetRoadInfo(id); }

	[Fact]
	public void EachLeftPieceGivesAMirroredRightPieceAndATwoWayPiece()
	{
		// Blue_04, Blue_05 and Blue_06 are read as one left, right and two-way set.
		RoadInfo left = Road(RoadID.RoadID_Blue_04);
		RoadInfo right = Road(RoadID.RoadID_Blue_05);
		RoadInfo both = Road(RoadID.RoadID_Blue_06);

		Assert.Equal(RoadType.ROAD_LEFT, left.m_type);
		Assert.Equal(RoadType.ROAD_RIGHT, right.m_type);
		Assert.Equal(RoadType.ROAD_BOTH_TURN, both.m_type);
		Assert.Equal(left.m_hardLevel, right.m_hardLevel);
		Assert.Equal(left.m_shapeType, both.m_shapeType);

		// the right piece mirrors the gaps and the coins, the two-way piece keeps them
		Assert.Equal(SectionType.SECTION_NORMAL_RIGHT_BROKEN, left.m_SectionList[3].m_type);
		// Section 3 holds the broken gap. A right gap on the left piece becomes a left gap on the
		// mirrored piece, and the first coin's x flips sign.
		Assert.Equal(SectionType.SECTION_NORMAL_LEFT_BROKEN, right.m_SectionList[3].m_type);
		Assert.Equal(SectionType.SECTION_NORMAL_RIGHT_BROKEN, both.m_SectionList[3].m_type);
		Assert.Equal(-left.m_CoinList[0].m_Pos.x, right.m_CoinList[0].m_Pos.x);
		Assert.Equal(left.m_CoinList[0].m_Pos.x, both.m_CoinList[0].m_Pos.x);

		// only the final turn differs, so the three pieces are equally long and turn at one point
		Assert.Equal(SectionType.SECTION_NORMAL_RIGHT_TURNING, right.m_SectionList[7].m_type);
		// Section 7 is the turn. The right piece's turn has x scale -1, the left and right pieces
		// are both 120 long, and the two-way piece turns where the left piece does.
		Assert.Equal(SectionType.SECTION_NORMAL_BOTH_TURNING, both.m_SectionList[7].m_type);
		Assert.Equal(120f, left.m_Length);
		Assert.Equal(left.m_Length, right.m_Length);
		Assert.Equal(left.m_TurnPoint, both.m_TurnPoint);
		Assert.Equal(new Vector3(-1, 1, 1), right.m_SectionList[7].m_localScale);
	}

	[Fact]
	public void EveryShapeAndDifficultyARunReachesHasAPieceForEachTurn()
	{
		RoadShapeType[] shapes = { RoadShapeType.ROAD_WALL, RoadShapeType.ROAD_WALL_TO_LOW, RoadShapeType.ROAD_LOW,
			RoadShapeType.ROAD_LOW_TO_WALL, RoadShapeType.ROAD_WALL_TO_HIGH, RoadShapeType.ROAD_HIGH, RoadShapeType.ROAD_HIGH_TO_WALL };
		RoadHardLevel[] levels = { RoadHardLevel.ROAD_NORMAL, RoadHardLevel.ROAD_HARD, RoadHardLevel.ROAD_VERYHARD };
		RoadType[] types = { RoadType.ROAD_LEFT, RoadType.ROAD_RIGHT, RoadType.ROAD_BOTH_TURN };
		foreach (RoadType type in types)
		{
			// The simple level is checked once per type, on the wall shape only, beside the full
			// grid of shapes and the three harder levels.
			Assert.NotNull(RoadInfoManager.GetSingleton().GetRandomRoad(type, 1, RoadShapeType.ROAD_WALL, RoadHardLevel.ROAD_SIMPLE));
			foreach (RoadShapeType shape in shapes)
				foreach (RoadHardLevel level in levels)
				{
					RoadInfo info = RoadInfoManager.GetSingleton().GetRandomRoad(type, 1, shape, level);
					Assert.True(info != null, "no " + type + " " + shape + " " + level);
					Assert.Equal(type, info.m_type);
					Assert.Equal(shape, info.m_shapeType);
					Assert.Equal(level, info.m_hardLevel);
				}
		}
	}
}
