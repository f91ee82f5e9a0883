/*
 * Builds a fixed catalogue of road layouts in memory and serves them either by RoadID or as a
 * random pick that matches a type, shape and difficulty. GetSingleton creates the one instance on
 * first use, and its constructor creates the map and runs Init, which calls the eleven Init…Road
 * methods in turn. Each of those methods describes a base road section by section, with coins,
 * blocks, monster positions, stuff indices and item positions, then passes it to AddRoad. AddRoad
 * stores the base road and asks generateRoad for two derived copies, a mirrored right-hand road
 * and a both-way-turn road, each under a caller-supplied ID. Every RoadID therefore has to be
 * unique across all Init methods, or Dictionary.Add throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadInfoManager
{
    /// <summary>
    /// Private by C#'s default member access, so GetSingleton is the only way to get an instance.
    /// The map must exist before Init runs, because every Init…Road method ends in AddRoad, which
    /// writes into it.
    /// </summary>
    RoadInfoManager()
    {
        m_RoadMap = new Dictionary<RoadID, RoadInfo>();
        // Init runs inside the constructor, so by the time GetSingleton returns, all 162 map
        // entries (54 base roads, each with two derived copies) are already stored.
        Init();
    }

    /// <summary>
    /// Set on the first GetSingleton call and never reset, so every caller shares the same road
    /// map.
    /// </summary>
    private static RoadInfoManager m_pInstance = null;
    public static RoadInfoManager GetSingleton()
    {
        // The first call pays for building the whole catalogue; later calls return the stored
        // instance. If construction throws, for example on a duplicate ID, the field stays null
        // and the next call tries again.
        if (m_pInstance == null)
            {
                m_pInstance = new RoadInfoManager();
            }
        return m_pInstance;
    }

    /// <summary>
    /// Stores three entries per base road: info under its own m_ID, a mirrored copy under id_right
    /// and a both-turn copy under id_both. CalRoadLength is called on each road before it is
    /// stored. Dictionary.Add throws ArgumentException on a key that is already present, so a
    /// repeated ID in any Init method stops construction at that road.
    /// </summary>
    void AddRoad(RoadInfo info, RoadID id_right, RoadID id_both)
    {
        info.CalRoadLength();
        // The key is the ID given to the base road's RoadInfo constructor; id_right and id_both
        // are used only for the derived copies.
        m_RoadMap.Add(info.m_ID, info);


        // generateRoad copies whatever info holds at this moment, so every Init method fills info
        // completely before calling AddRoad. For Tutorial_07 and Tutorial_10, which are already
        // ROAD_RIGHT, this still produces a mirrored ROAD_RIGHT copy.
        RoadInfo right = generateRoad(id_right, RoadType.ROAD_RIGHT, info);
        right.CalRoadLength();
        m_RoadMap.Add(right.m_ID, right);

        // Built from the base road rather than from the mirror, so its middle sections keep the
        // base road's orientation unchanged.
        RoadInfo Both = generateRoad(id_both, RoadType.ROAD_BOTH_TURN, info);
        Both.CalRoadLength();
        m_RoadMap.Add(Both.m_ID, Both);
    }

    /// <summary>
    /// Returns null for any ID that AddRoad never stored; otherwise returns the stored object
    /// itself, so changes a caller makes to it are visible to every later lookup.
    /// </summary>
    public RoadInfo GetRoadInfo(RoadID id)
    {
        if (!m_RoadMap.ContainsKey(id))
        {
            return null;
        }
        return m_RoadMap[id];
    }

    /// <summary>
    /// Collects the key of every stored road whose m_type, m_hardLevel and m_shapeType all equal
    /// the arguments, then picks one with UnityEngine.Random. Shape is matched exactly, so asking
    /// for ROAD_HIGH never returns a ROAD_WALL_TO_HIGH road. Example: type ROAD_RIGHT, shape
    /// ROAD_HIGH, hard ROAD_NORMAL matches only RoadID_High_05, the mirror of High_04, so the index
    /// is always 0.
    /// </summary>
    public RoadInfo GetRandomRoad(RoadType type, int roadNum, RoadShapeType shape, RoadHardLevel hard) 
    {
        // A new list is built on every call, and the whole map, 162 entries after Init, is scanned
        // each time.
        List<RoadID> keyList = new List<RoadID>();
        foreach (KeyValuePair<RoadID, RoadInfo> item in m_RoadMap)
        {
            // Example with many matches: ROAD_RIGHT, ROAD_TUTORIAL, ROAD_WALL matches eleven
            // roads. These are the seven mirrors of the left tutorial roads plus Tutorial_07,
            // Tutorial_08, Tutorial_10 and Tutorial_11, because the two base roads declared
            // ROAD_RIGHT and their mirrors all carry ROAD_RIGHT.
            if (item.Value.m_type == type && item.Value.m_hardLevel == hard && item.Value.m_shapeType == shape)
            {
                keyList.Add(item.Key);
            }
        }

        // With no match, it logs an error naming the shape and difficulty but not the type, and
        // returns null, so callers must handle null.
        if (keyList.Count == 0)
        {
            Debug.LogError("Can't found road   " + shape + "   " + hard);
            return null;
        }
        
        // Random.Range with int arguments excludes its upper bound, so with 3 matches the index is
        // 0, 1 or 2, each equally likely. The order of keyList follows dictionary enumeration and
        // does not bias the pick.
        int index = Random.Range(0, keyList.Count);
        RoadID key = keyList[index];
        // The key was read from this same map a moment ago, so the indexer cannot miss here.
        return m_RoadMap[key];
    }

    /// <summary>
    /// Public, but the constructor already calls it. A second call on the same instance would
    /// re-add the same IDs, and Dictionary.Add would throw on the first one, RoadID_Tutorial_01.
    /// </summary>
    public void Init()
    {
        // Together the eleven calls store 54 base roads, 162 entries with their copies.
        // GetRandomRoad filters on fields, so the order of these calls does not affect which roads
        // a query can return.
        InitTutorialRoad();
        InitSimpleRoad();
        InitNormalRoad();
        InitHardRoad();
        InitVeryHardRoad();
        InitNormalHighRoad();
        InitHardHighRoad();
        InitVeryHardHighRoad();
        InitNormalLowRoad();
        InitHardLowRoad();
        InitVeryHardLowRoad();
    }

    /// <summary>
    /// Stores nine ROAD_TUTORIAL, ROAD_WALL base roads. Seven are ROAD_LEFT and end in
    /// SECTION_NORMAL_LEFT_TURNING; Tutorial_07 and Tutorial_10 are ROAD_RIGHT and end in
    /// SECTION_NORMAL_RIGHT_TURNING. The local info is reassigned for each road, which works
    /// because AddRoad has already stored the previous object.
    /// </summary>
    void InitTutorialRoad()
    {
        RoadInfo info = new RoadInfo(RoadID.RoadID_Tutorial_01, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_TUTORIAL, RoadShapeType.ROAD_WALL, 0);

        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        // Every base road in this file ends in a turning section whose height family (NORMAL, HIGH
        // or LOW) matches the level its shape ends on. generateRoad drops this last section and
        // appends its own turning section, chosen from the shape.
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);

        // Worked example: Tutorial_02 gets Common.OppositeSectionType of each of the four COMPLETE
        // sections, followed by SECTION_NORMAL_RIGHT_TURNING. Tutorial_03 gets the four COMPLETE
        // sections unchanged, followed by SECTION_NORMAL_BOTH_TURNING.
        AddRoad(info, RoadID.RoadID_Tutorial_02, RoadID.RoadID_Tutorial_03);

        info = new RoadInfo(RoadID.RoadID_Tutorial_04, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_TUTORIAL, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);

        AddRoad(info, RoadID.RoadID_Tutorial_05, RoadID.RoadID_Tutorial_06);

        // Declared ROAD_RIGHT, so its mirror, Tutorial_08, is also ROAD_RIGHT. The mirror's two
        // COMPLETE sections pass through OppositeSectionType, and it ends in
        // SECTION_NORMAL_RIGHT_TURNING, the same turning this base road has.
        info = new RoadInfo(RoadID.RoadID_Tutorial_07, RoadType.ROAD_RIGHT, RoadHardLevel.ROAD_TUTORIAL, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_TURNING);

        AddRoad(info, RoadID.RoadID_Tutorial_08, RoadID.RoadID_Tutorial_09);

        // Same sections as Tutorial_07 under different IDs, so the ROAD_RIGHT tutorial pool holds
        // two identical layouts and their mirrors.
        info = new RoadInfo(RoadID.RoadID_Tutorial_10, RoadType.ROAD_RIGHT, RoadHardLevel.ROAD_TUTORIAL, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_TURNING);

        AddRoad(info, RoadID.RoadID_Tutorial_11, RoadID.RoadID_Tutorial_12);

        // Thirteen sections: twelve COMPLETE, then the turn. There are no coins, and the road's
        // only content is the two blocks added below.
        info = new RoadInfo(RoadID.RoadID_Tutorial_13, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_TUTORIAL, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        // Blocks reach the mirrored and both-turn copies with no side change, unlike coin
        // positions. The Skull at 110 is listed before the FireWall at 150, and nothing in this
        // class sorts the list, so entries keep the order they were added in.
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Skull, 110, 0, SectionShapeType.WALL));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FireWall, 150, 0, SectionShapeType.WALL));
        AddRoad(info, RoadID.RoadID_Tutorial_14, RoadID.RoadID_Tutorial_15);


        // Three RIGHT_BROKEN sections, one COMPLETE, three LEFT_BROKEN, then COMPLETE and the
        // turn. The broken sections are among those that OppositeSectionType rewrites in the
        // mirrored Tutorial_17.
        info = new RoadInfo(RoadID.RoadID_Tutorial_16, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_TUTORIAL, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);

        // The first coin group sits at +COIN_SIDE_POS, z 45, and the second at -COIN_SIDE_POS, z
        // 105. In the mirror, generateRoad negates x, so they move to -COIN_SIDE_POS and
        // +COIN_SIDE_POS; the both-turn copy keeps them as written.
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_02, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 45)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_02, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 105)));
        AddRoad(info, RoadID.RoadID_Tutorial_17, RoadID.RoadID_Tutorial_18);

        // Seventeen sections, sixteen COMPLETE plus the turn, making it the longest tutorial
        // layout.
        info = new RoadInfo(RoadID.RoadID_Tutorial_19, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_TUTORIAL, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);

        //石像
        info.m_RoadStuffList.Add(4);
        //石头
        info.m_RoadStuffList.Add(5);
        //三角柱子
        info.m_RoadStuffList.Add(8);
        //蝙蝠
        info.AddMonsterPos(80);
        info.AddMonsterPos(100);
        info.AddMonsterPos(155);
        info.AddMonsterPos(175);
        info.AddMonsterPos(195);
        // Reached only after the three stuff indices and all five monster positions (80, 100, 155,
        // 175, 195) are in place. Both copies get those positions with unchanged values.
        AddRoad(info, RoadID.RoadID_Tutorial_20, RoadID.RoadID_Tutorial_21);


        // A short road of four COMPLETE sections and the turn, carrying only stuff indices 1, 2
        // and 3.
        info = new RoadInfo(RoadID.RoadID_Tutorial_22, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_TUTORIAL, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);

        // Stuff indices are plain ints copied unchanged to both derived roads; this class never
        // reads them itself.
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(2);
        info.m_RoadStuffList.Add(3);
        AddRoad(info, RoadID.RoadID_Tutorial_23, RoadID.RoadID_Tutorial_24);

        // Eight COMPLETE sections and the turn, with stuff indices 4, 5 and 7, and no coins,
        // blocks or monsters.
        info = new RoadInfo(RoadID.RoadID_Tutorial_25, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_TUTORIAL, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);

        info.m_RoadStuffList.Add(4);
        info.m_RoadStuffList.Add(5);
        info.m_RoadStuffList.Add(7);
        AddRoad(info, RoadID.RoadID_Tutorial_26, RoadID.RoadID_Tutorial_27);
    }

    /// <summary>
    /// Stores four ROAD_SIMPLE, ROAD_LEFT, ROAD_WALL base roads. With their copies, these are the
    /// twelve entries that GetRandomRoad can return for ROAD_SIMPLE and ROAD_WALL.
    /// </summary>
    void InitSimpleRoad()
    {
        // AddRoad keys the map by info.m_ID, so this base road is stored under RoadID_None, and
        // GetRoadInfo(RoadID_None) returns it. Its copies use Blue_02 and Blue_03.
        RoadInfo info = new RoadInfo(RoadID.RoadID_None, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_SIMPLE, RoadShapeType.ROAD_WALL, 0);

        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);

        //金币
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 15)));

        info.m_RoadStuffList.Add(1);
        info.AddMonsterPos(45);
        // Before this call the road holds one centre coin group at z 15, stuff index 1 and a
        // monster at 45, all of which its copies receive.
        AddRoad(info, RoadID.RoadID_Blue_02, RoadID.RoadID_Blue_03);

        // One RIGHT_BROKEN section sits in the middle. The single coin group at +COIN_SIDE_POS, z
        // 45, moves to -COIN_SIDE_POS in Blue_05.
        info = new RoadInfo(RoadID.RoadID_Blue_04, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_SIMPLE, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);

        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 45)));

        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(4);
        info.AddMonsterPos(25);
        info.AddMonsterPos(75);
        AddRoad(info, RoadID.RoadID_Blue_05, RoadID.RoadID_Blue_06);


        info = new RoadInfo(RoadID.RoadID_Blue_07, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_SIMPLE, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);

        // The literal 30f and the int 55 both become floats once passed to Vector3, so the f
        // suffix makes no difference here.
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 30f)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 55)));

        info.m_RoadStuffList.Add(1);
        info.AddMonsterPos(25);
        AddRoad(info, RoadID.RoadID_Blue_08, RoadID.RoadID_Blue_09);

        // Six sections with no broken ones; this road's content is the FireWall at 30, three coin
        // groups, stuff index 3 and an item.
        info = new RoadInfo(RoadID.RoadID_Blue_10, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_SIMPLE, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);

        // Block and coin lists are separate, and generateRoad copies each one on its own, so the
        // order of adding between lists does not matter.
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FireWall, 30, 0, SectionShapeType.WALL));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 27)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 7)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 58)));

        info.m_RoadStuffList.Add(3);
        // Item positions reach the derived roads without mirroring, and every item position in
        // this file has x = 0. y is 5.5 on the wall roads and the very hard low roads, 8 on the
        // high roads and 4 on two low roads.
        info.m_ItemPosList.Add(new Vector3(0, 5.5f, 45));
        // The FireWall at 30, both centre coins and the side coin at -COIN_SIDE_POS all reach
        // Blue_11 and Blue_12; only that side coin's x changes, flipping to +COIN_SIDE_POS in
        // Blue_11.
        AddRoad(info, RoadID.RoadID_Blue_11, RoadID.RoadID_Blue_12);
    }

    //初级
    void InitNormalRoad()
    {
        // 1
        RoadInfo info = new RoadInfo(RoadID.RoadID_Blue_13, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_NORMAL, RoadShapeType.ROAD_WALL, 0);
        // Fourteen sections, the longest road in this tier, holding four coin groups, two
        // FireWalls, three stuff indices, three monsters and an item.
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);

        // Coin z values need not be in ascending order: 24, 135, 97 and 162 are stored as written,
        // and generateRoad copies them in the same order.
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_02, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 24)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 135)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 97)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 162)));

        // The FireWall at 165 is added before the one at 100; neither this method nor generateRoad
        // sorts the list.
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FireWall, 165, 0, SectionShapeType.WALL));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FireWall, 100, 0, SectionShapeType.WALL));
        info.m_RoadStuffList.Add(4);
        info.m_RoadStuffList.Add(5);
        info.m_RoadStuffList.Add(8);
        info.AddMonsterPos(50);
        info.AddMonsterPos(68);
        info.AddMonsterPos(86);
        info.m_ItemPosList.Add(new Vector3(0, 5.5f, 113));
        AddRoad(info, RoadID.RoadID_Blue_14, RoadID.RoadID_Blue_15);

        //2
        info = new RoadInfo(RoadID.RoadID_Blue_16, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_NORMAL, RoadShapeType.ROAD_WALL, 0);
        // RIGHT_BROKEN near the start and LEFT_BROKEN just before the turn. The coins at
        // +COIN_SIDE_POS, z 30, and -COIN_SIDE_POS, z 120, swap sides in Blue_17.
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 30)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 120)));


        info.m_RoadStuffList.Add(3);
        info.m_RoadStuffList.Add(6);
        info.AddMonsterPos(55);
        info.AddMonsterPos(73);
        info.AddMonsterPos(96);
        info.m_ItemPosList.Add(new Vector3(0, 5.5f, 50));
        AddRoad(info, RoadID.RoadID_Blue_17, RoadID.RoadID_Blue_18);

        // FireWalls at 45 and 80 sit just after the centre coin groups at z 42 and 77. Mirroring
        // negates the centre x as well, giving -COIN_CENTER_POS in Blue_20.
        info = new RoadInfo(RoadID.RoadID_Blue_19, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_NORMAL, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);

        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 20)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 105)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 42)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 77)));

        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FireWall, 45, 0, SectionShapeType.WALL));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FireWall, 80, 0, SectionShapeType.WALL));
        info.m_RoadStuffList.Add(4);
        info.m_RoadStuffList.Add(6);
        info.m_ItemPosList.Add(new Vector3(0, 5.5f, 57));
        AddRoad(info, RoadID.RoadID_Blue_20, RoadID.RoadID_Blue_21);



        // Monsters are added before the coin here; each list is separate, and only the fact that
        // everything is added before AddRoad matters.
        info = new RoadInfo(RoadID.RoadID_Blue_22, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_NORMAL, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.AddMonsterPos(35);
        info.AddMonsterPos(53);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 60)));

        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(4);
        info.m_ItemPosList.Add(new Vector3(0, 5.5f, 75));
        AddRoad(info, RoadID.RoadID_Blue_23, RoadID.RoadID_Blue_24);
    }

    //中级
    void InitHardRoad()
    {
        // Three ROAD_HARD wall roads. They use SECTION_NORMAL_LINK and the BIG_BROKEN types, which
        // the mirror passes through OppositeSectionType like every other section before the turn.
        RoadInfo info = new RoadInfo(RoadID.RoadID_Blue_25, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_HARD, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BIG_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BIG_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 27)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 57)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 108)));

        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FireWall, 60, 0, SectionShapeType.WALL));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(6);
        AddRoad(info, RoadID.RoadID_Blue_26, RoadID.RoadID_Blue_27);

        info = new RoadInfo(RoadID.RoadID_Blue_28, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_HARD, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BIG_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);

        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 5)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 38)));
        // The only coin in this file placed at -COIN_CENTER_POS; the mirror in Blue_29 negates it
        // again, to +COIN_CENTER_POS.
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(-Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 60)));

        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FireWall, 63, 0, SectionShapeType.WALL));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(5);
        AddRoad(info, RoadID.RoadID_Blue_29, RoadID.RoadID_Blue_30);

        // Fourteen sections with two runs of three LINK sections. Stuff index 11 appears only on
        // this road.
        info = new RoadInfo(RoadID.RoadID_Blue_31, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_HARD, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BIG_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        // The single centre coin group at z 112 comes just before the FireWall at 115.
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 112)));

        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FireWall, 115, 0, SectionShapeType.WALL));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(11);
        AddRoad(info, RoadID.RoadID_Blue_32, RoadID.RoadID_Blue_33);
    }

    void InitVeryHardRoad()
    {
        //1
        RoadInfo info = new RoadInfo(RoadID.RoadID_Blue_35, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_WALL, 0);
        // Seven ROAD_VERYHARD wall roads, Blue_35 to Blue_53 in steps of three. Blue_41, Blue_44
        // and Blue_47 are only three sections long, so this pool mixes short and long layouts.
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 27)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 102)));

        info.m_ItemPosList.Add(new Vector3(0, 5.5f, 80));
        // Four blocks alternate FireWall and Skull at 30, 55, 80 and 105; the item position at z
        // 80 shares its z with the second FireWall.
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FireWall, 30, 0, SectionShapeType.WALL));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Skull, 55, 0, SectionShapeType.WALL));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FireWall, 80, 0, SectionShapeType.WALL));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Skull, 105, 0, SectionShapeType.WALL));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(6);
        AddRoad(info, RoadID.RoadID_Blue_36, RoadID.RoadID_Blue_37);

        info = new RoadInfo(RoadID.RoadID_Blue_38, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BIG_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BIG_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 15)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 40)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 94)));

        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Skull, 97, 0, SectionShapeType.WALL));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(5);
        AddRoad(info, RoadID.RoadID_Blue_39, RoadID.RoadID_Blue_40);

        // Three sections: a COMPLETE, a RIGHT_BIG_BROKEN and the turn, plus one coin group that
        // changes side in the mirror.
        info = new RoadInfo(RoadID.RoadID_Blue_41, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BIG_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 15)));

        AddRoad(info, RoadID.RoadID_Blue_42, RoadID.RoadID_Blue_43);

        info = new RoadInfo(RoadID.RoadID_Blue_44, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.AddMonsterPos(30);
        AddRoad(info, RoadID.RoadID_Blue_45, RoadID.RoadID_Blue_46);

        info = new RoadInfo(RoadID.RoadID_Blue_47, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        // The only BLOCK_Tree on a ROAD_WALL road; SectionShapeType is given per block and is WALL
        // here.
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Tree, 25, 0, SectionShapeType.WALL));

        AddRoad(info, RoadID.RoadID_Blue_48, RoadID.RoadID_Blue_49);

        info = new RoadInfo(RoadID.RoadID_Blue_50, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BIG_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BIG_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 15)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 40)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 80)));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(5);
        AddRoad(info, RoadID.RoadID_Blue_51, RoadID.RoadID_Blue_52);

        // Seventeen sections with three LINK runs, one RIGHT_BROKEN, two RIGHT_BIG_BROKEN and two
        // LEFT_BROKEN, each rewritten section by section in Blue_54.
        info = new RoadInfo(RoadID.RoadID_Blue_53, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_WALL, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BIG_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_RIGHT_BIG_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_BROKEN);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 15)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 40)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 85)));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(5);
        AddRoad(info, RoadID.RoadID_Blue_54, RoadID.RoadID_Blue_55);
    }

    //初级
    void InitNormalHighRoad()
    {
        // 1
        RoadInfo info = new RoadInfo(RoadID.RoadID_High_01, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_NORMAL, RoadShapeType.ROAD_WALL_TO_HIGH, 0);
        // A wall-to-high road: six NORMAL sections, one SECTION_HIGH_SLOPE, three HIGH sections
        // and a HIGH left turn. The ROAD_WALL_TO_HIGH shape makes generateRoad append
        // SECTION_HIGH_RIGHT_TURNING or SECTION_HIGH_BOTH_TURNING.
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_SLOPE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 5)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 85)));

        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(6);
        AddRoad(info, RoadID.RoadID_High_02, RoadID.RoadID_High_03);

        // A flat road of seven HIGH sections. It is the only ROAD_NORMAL, ROAD_HIGH base road, so
        // each GetRandomRoad type has one candidate for that shape and level.
        info = new RoadInfo(RoadID.RoadID_High_04, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_NORMAL, RoadShapeType.ROAD_HIGH, 0);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 5)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 78)));

        // These blocks pass SectionShapeType.HIGH; VINE and CRYSTAL blocks appear only on high
        // roads in this file.
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_VINE, 40, 0, SectionShapeType.HIGH));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_CRYSTAL, 72, 0, SectionShapeType.HIGH));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(2);
        info.m_RoadStuffList.Add(4);
        info.m_RoadStuffList.Add(5);
        info.m_ItemPosList.Add(new Vector3(0, 8, 42));
        AddRoad(info, RoadID.RoadID_High_05, RoadID.RoadID_High_06);

        // High-to-wall: five HIGH sections, then NORMAL ones with no slope section between, unlike
        // the wall-to-high roads. Its shape maps to NORMAL turnings in generateRoad.
        info = new RoadInfo(RoadID.RoadID_High_07, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_NORMAL, RoadShapeType.ROAD_HIGH_TO_WALL, 0);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(3);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 58)));
        // Coins_High_Road_Y_Adjust appears only on the three ROAD_HIGH_TO_WALL roads. The coin at
        // z 58 and the coins on flat ROAD_HIGH roads use plain COIN_HEIGHT, and generateRoad
        // copies y unchanged.
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT + Common.Coins_High_Road_Y_Adjust, 27)));

        AddRoad(info, RoadID.RoadID_High_08, RoadID.RoadID_High_09);
    }

    void InitHardHighRoad()
    {
        // Same eleven sections as High_01 at the hard level. The two differ in coins: this road
        // adds a COINLIST_ID_03 at z 27 and another at z 63.
        RoadInfo info = new RoadInfo(RoadID.RoadID_High_10, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_HARD, RoadShapeType.ROAD_WALL_TO_HIGH, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_SLOPE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LEFT_TURNING);
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(6);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 5)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 27)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 63)));
        AddRoad(info, RoadID.RoadID_High_11, RoadID.RoadID_High_12);

        // Ten HIGH sections with one LINK pair; it is the only hard-tier high road with a monster,
        // at 75.
        info = new RoadInfo(RoadID.RoadID_High_13, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_HARD, RoadShapeType.ROAD_HIGH, 0);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 5)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 85)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 40)));

        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_VINE, 43, 0, SectionShapeType.HIGH));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(2);
        info.m_RoadStuffList.Add(4);
        info.m_RoadStuffList.Add(6);
        info.AddMonsterPos(75);
        info.m_ItemPosList.Add(new Vector3(0, 8, 38));
        AddRoad(info, RoadID.RoadID_High_14, RoadID.RoadID_High_15);

        // Same sections, stuff and coins as High_07; only the level and IDs differ, so both pools
        // get the same layout.
        info = new RoadInfo(RoadID.RoadID_High_16, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_HARD, RoadShapeType.ROAD_HIGH_TO_WALL, 0);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(3);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 58)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT + Common.Coins_High_Road_Y_Adjust, 27)));

        AddRoad(info, RoadID.RoadID_High_17, RoadID.RoadID_High_18);
    }

    void InitVeryHardHighRoad()
    {
        // Thirteen HIGH sections with a run of four LINK. Of its three blocks, the CRYSTAL at 93
        // shares z 93 with the item position.
        RoadInfo info = new RoadInfo(RoadID.RoadID_High_19, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_HIGH, 0);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 22)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 120)));
        info.m_ItemPosList.Add(new Vector3(0, 8, 93));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_CRYSTAL, 25, 0, SectionShapeType.HIGH));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_CRYSTAL, 93, 0, SectionShapeType.HIGH));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_VINE, 123, 0, SectionShapeType.HIGH));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(6);
        AddRoad(info, RoadID.RoadID_High_20, RoadID.RoadID_High_21);

        // Fifteen sections: two runs of four HIGH_LINK, separated by two COMPLETE sections.
        info = new RoadInfo(RoadID.RoadID_High_22, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_HIGH, 0);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 5)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 103)));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_CRYSTAL, 106, 0, SectionShapeType.HIGH));
        info.m_ItemPosList.Add(new Vector3(0, 8, 46));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(5);
        AddRoad(info, RoadID.RoadID_High_23, RoadID.RoadID_High_24);

        // A three-section high road whose only content is a Skull at 30 with
        // SectionShapeType.HIGH.
        info = new RoadInfo(RoadID.RoadID_High_25, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_HIGH, 0);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LEFT_TURNING);
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Skull, 30, 0, SectionShapeType.HIGH));
        AddRoad(info, RoadID.RoadID_High_26, RoadID.RoadID_High_27);

        // Same three sections as High_25, with a monster at 30 in place of the Skull.
        info = new RoadInfo(RoadID.RoadID_High_28, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_HIGH, 0);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LEFT_TURNING);
        info.AddMonsterPos(30);
        AddRoad(info, RoadID.RoadID_High_29, RoadID.RoadID_High_30);

        // Seven sections and no coins, blocks, monsters, stuff or items. An empty road still
        // works, because generateRoad's copy loops simply run zero times.
        info = new RoadInfo(RoadID.RoadID_High_31, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_HIGH, 0);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LEFT_TURNING);

        AddRoad(info, RoadID.RoadID_High_32, RoadID.RoadID_High_33);

        // Nine NORMAL sections, including five LINK, before the slope. It is the very hard tier's
        // only ROAD_WALL_TO_HIGH road, so that query has one candidate per type.
        info = new RoadInfo(RoadID.RoadID_High_34, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_WALL_TO_HIGH, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_SLOPE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LEFT_TURNING);
        info.m_RoadStuffList.Add(1);
        AddRoad(info, RoadID.RoadID_High_35, RoadID.RoadID_High_36);

        info = new RoadInfo(RoadID.RoadID_High_37, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_HIGH_TO_WALL, 0);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_COMPLETE);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_HIGH_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(2);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT + Common.Coins_High_Road_Y_Adjust, 27)));
        AddRoad(info, RoadID.RoadID_High_38, RoadID.RoadID_High_39);
    }

    //初级
    void InitNormalLowRoad()
    {
        // Wall-to-low: NORMAL sections with two LINK pairs, then LOW sections with no slope
        // between them; the low-to-wall roads climb back through SECTION_LOW_SLOPE.
        // ROAD_WALL_TO_LOW makes generateRoad append LOW turnings.
        RoadInfo info = new RoadInfo(RoadID.RoadID_Low_01, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_NORMAL, RoadShapeType.ROAD_WALL_TO_LOW, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LEFT_TURNING);
        // Stuff value 0 appears only on the three ROAD_WALL_TO_LOW roads.
        info.m_RoadStuffList.Add(0);
        info.m_RoadStuffList.Add(5);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 5)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 27)));
        // Blocks on low roads mostly pass SectionShapeType.LOW, but the shape is set per block:
        // Low_19 and Low_25 each pass WALL for one block.
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Skull, 58, 0, SectionShapeType.LOW));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Skull, 88, 0, SectionShapeType.LOW));
        AddRoad(info, RoadID.RoadID_Low_02, RoadID.RoadID_Low_03);

        // The only ROAD_NORMAL, ROAD_LOW road. Its item y is 4, as on Low_13.
        info = new RoadInfo(RoadID.RoadID_Low_04, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_NORMAL, RoadShapeType.ROAD_LOW, 0);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LEFT_TURNING);
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(2);
        info.m_RoadStuffList.Add(4);
        info.m_RoadStuffList.Add(5);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 10)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 65)));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FallTree, 43, 0, SectionShapeType.LOW));
        info.m_ItemPosList.Add(new Vector3(0, 4, 80));
        AddRoad(info, RoadID.RoadID_Low_05, RoadID.RoadID_Low_06);

        info = new RoadInfo(RoadID.RoadID_Low_07, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_NORMAL, RoadShapeType.ROAD_LOW_TO_WALL, 0);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        // SECTION_LOW_SLOPE sits between the LOW and NORMAL sections; the ROAD_LOW_TO_WALL shape
        // gives NORMAL turnings in the copies.
        info.AddSection(SectionType.SECTION_LOW_SLOPE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 27)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 80)));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(5);
        AddRoad(info, RoadID.RoadID_Low_08, RoadID.RoadID_Low_09);
    }

    void InitHardLowRoad()
    {
        // Fifteen sections: eleven NORMAL, then three LOW and the LOW turn.
        RoadInfo info = new RoadInfo(RoadID.RoadID_Low_10, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_HARD, RoadShapeType.ROAD_WALL_TO_LOW, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LEFT_TURNING);
         info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 5)));

        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FallTree, 103, 0, SectionShapeType.LOW));
        info.m_RoadStuffList.Add(0);
        info.m_RoadStuffList.Add(1);
        AddRoad(info, RoadID.RoadID_Low_11, RoadID.RoadID_Low_12);

        // Same sections and stuff as Low_04, with a FallTree at 42 and a Skull at 72.
        info = new RoadInfo(RoadID.RoadID_Low_13, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_HARD, RoadShapeType.ROAD_LOW, 0);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 5)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 82)));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(2);
        info.m_RoadStuffList.Add(4);
        info.m_RoadStuffList.Add(5);
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FallTree, 42, 0, SectionShapeType.LOW));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Skull, 72, 0, SectionShapeType.LOW));
        info.m_ItemPosList.Add(new Vector3(0, 4, 65));
        AddRoad(info, RoadID.RoadID_Low_14, RoadID.RoadID_Low_15);

        // Same sections as Low_07, but the coins move off centre, to +COIN_SIDE_POS at z 27 and
        // -COIN_SIDE_POS at z 80, and they swap sides in Low_17.
        info = new RoadInfo(RoadID.RoadID_Low_16, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_HARD, RoadShapeType.ROAD_LOW_TO_WALL, 0);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_SLOPE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 27)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 80)));

        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Tree, 65, 0, SectionShapeType.LOW));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Tree, 29, 0, SectionShapeType.LOW));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(5);
        AddRoad(info, RoadID.RoadID_Low_17, RoadID.RoadID_Low_18);
    }

    void InitVeryHardLowRoad()
    {
        // The shortest wall-to-low road: six sections, with one LOW COMPLETE before the LOW turn.
        RoadInfo info = new RoadInfo(RoadID.RoadID_Low_19, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_WALL_TO_LOW, 0);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_NORMAL_LINK);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_CENTER_POS, Common.COIN_HEIGHT, 5)));
        // The block's SectionShapeType is given per block; this one passes WALL on a
        // ROAD_WALL_TO_LOW road.
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Tree, 28, 0, SectionShapeType.WALL));
        info.m_RoadStuffList.Add(0);
        info.m_RoadStuffList.Add(2);
        AddRoad(info, RoadID.RoadID_Low_20, RoadID.RoadID_Low_21);

        // Nine LOW sections, with four blocks alternating FireWall and FallTree at 30, 55, 85 and
        // 110. FireWall appears on a low road only here.
        info = new RoadInfo(RoadID.RoadID_Low_22, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_LOW, 0);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 27)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 107)));

        info.m_ItemPosList.Add(new Vector3(0, 5.5f, 85));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FireWall, 30, 0, SectionShapeType.LOW));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FallTree, 55, 0, SectionShapeType.LOW));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FireWall, 85, 0, SectionShapeType.LOW));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_FallTree, 110, 0, SectionShapeType.LOW));

        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(6);
        AddRoad(info, RoadID.RoadID_Low_23, RoadID.RoadID_Low_24);


        info = new RoadInfo(RoadID.RoadID_Low_25, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_LOW_TO_WALL, 0);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_SLOPE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_COMPLETE);
        info.AddSection(SectionType.SECTION_NORMAL_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_01, new Vector3(Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 5)));
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 87)));

        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Tree, 65, 0, SectionShapeType.LOW));
        // This road mixes a LOW Tree at 65 and a WALL Skull at 90.
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Skull, 90, 0, SectionShapeType.WALL));
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(5);
        AddRoad(info, RoadID.RoadID_Low_26, RoadID.RoadID_Low_27);


        // Fourteen sections, with a run of three and a run of four LOW_LINK, and two monsters at
        // 25 and 112.
        info = new RoadInfo(RoadID.RoadID_Low_28, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_LOW, 0);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);

        info.AddSection(SectionType.SECTION_LOW_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 43)));
        info.m_ItemPosList.Add(new Vector3(0, 5.5f, 65));

        info.AddMonsterPos(25);
        info.AddMonsterPos(112);
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(6);
        AddRoad(info, RoadID.RoadID_Low_29, RoadID.RoadID_Low_30);


        // Nine sections; its coin and item match Low_28's, -COIN_SIDE_POS at z 43 and an item at z
        // 65.
        info = new RoadInfo(RoadID.RoadID_Low_31, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_LOW, 0);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LINK);
        info.AddSection(SectionType.SECTION_LOW_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 43)));
        info.m_ItemPosList.Add(new Vector3(0, 5.5f, 65));

        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Tree, 35, 0, SectionShapeType.LOW));
        info.AddMonsterPos(25);
        info.AddMonsterPos(60);
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(2);
        info.m_RoadStuffList.Add(3);
        info.m_RoadStuffList.Add(4);
        AddRoad(info, RoadID.RoadID_Low_32, RoadID.RoadID_Low_33);



        // The last three roads are two or three sections long, giving the very hard low pool short
        // options.
        info = new RoadInfo(RoadID.RoadID_Low_34, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_LOW, 0);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LEFT_TURNING);
        info.m_ItemPosList.Add(new Vector3(0, 5.5f, 40));
        info.AddMonsterPos(25);
        info.m_RoadStuffList.Add(1);
        info.m_RoadStuffList.Add(2);
        AddRoad(info, RoadID.RoadID_Low_35, RoadID.RoadID_Low_36);

        info = new RoadInfo(RoadID.RoadID_Low_37, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_LOW, 0);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LEFT_TURNING);
        info.m_CoinList.Add(new CoinListPosInfo(CoinListID.COINLIST_ID_03, new Vector3(-Common.COIN_SIDE_POS, Common.COIN_HEIGHT, 27)));
        info.m_RoadBlockList.Add(new RoadBlock(BlockID.BLOCK_Tree, 30, 0, SectionShapeType.LOW));
        info.m_RoadStuffList.Add(1);
        AddRoad(info, RoadID.RoadID_Low_38, RoadID.RoadID_Low_39);

        // Two sections only. generateRoad copies just the COMPLETE and appends its own turning, so
        // each copy also has two sections.
        info = new RoadInfo(RoadID.RoadID_Low_40, RoadType.ROAD_LEFT, RoadHardLevel.ROAD_VERYHARD, RoadShapeType.ROAD_LOW, 0);
        info.AddSection(SectionType.SECTION_LOW_COMPLETE);
        info.AddSection(SectionType.SECTION_LOW_LEFT_TURNING);
        info.m_RoadStuffList.Add(1);
        AddRoad(info, RoadID.RoadID_Low_41, RoadID.RoadID_Low_42);
    }



    /// <summary>
    /// Builds a derived road from a base road for AddRoad, keeping the base road's level and shape.
    /// It copies every section except the last, rewriting each through Common.OppositeSectionType
    /// for ROAD_RIGHT, then appends a turning section chosen from the shape. It then copies coins
    /// (negating x for ROAD_RIGHT), monsters, blocks, stuff and items.
    /// </summary>
    RoadInfo generateRoad(RoadID id, RoadType type, RoadInfo info)
    {
        // ROAD_LEFT returns null. AddRoad only asks for ROAD_RIGHT and ROAD_BOTH_TURN, so it never
        // receives null from here.
        if (type == RoadType.ROAD_LEFT)
        {
            return null;
        }
        // The trailing 0 matches the value every base road in this file passes.
        RoadInfo result = new RoadInfo(id, type, info.m_hardLevel, info.m_shapeType, 0);

        // Count - 1 skips the base road's own turning section, which is replaced below. For a
        // two-section road only index 0 is copied; an empty section list gives a bound of -1 and
        // no iterations.
        for (int i = 0; i < info.m_SectionList.Count - 1; i++)
        {
            // Any type other than ROAD_RIGHT that reaches here keeps its sections unchanged; from
            // AddRoad, that is ROAD_BOTH_TURN.
            if (type == RoadType.ROAD_RIGHT)
            {
                SectionType reSection = Common.OppositeSectionType(info.m_SectionList[i].m_type);
                result.AddSection(reSection);
            }
            else
            {
                result.AddSection(info.m_SectionList[i].m_type);
            }
            
        }
        //添加转角
        if (type == RoadType.ROAD_RIGHT)
        {
            // The turning family follows the level the shape ends on: shapes ending on the normal
            // level take NORMAL, ROAD_HIGH and ROAD_WALL_TO_HIGH take HIGH, and ROAD_LOW and
            // ROAD_WALL_TO_LOW take LOW. A shape outside these groups gets no turning section.
            // Example: High_07 is ROAD_HIGH_TO_WALL, so High_08 ends in
            // SECTION_NORMAL_RIGHT_TURNING.
            if (info.m_shapeType == RoadShapeType.ROAD_WALL ||
                info.m_shapeType == RoadShapeType.ROAD_HIGH_TO_WALL ||
                info.m_shapeType == RoadShapeType.ROAD_LOW_TO_WALL)
            {
                result.AddSection(SectionType.SECTION_NORMAL_RIGHT_TURNING);
            }
            else if (info.m_shapeType == RoadShapeType.ROAD_HIGH ||
                     info.m_shapeType == RoadShapeType.ROAD_WALL_TO_HIGH)
            {
                result.AddSection(SectionType.SECTION_HIGH_RIGHT_TURNING);
            }
            else if (info.m_shapeType == RoadShapeType.ROAD_LOW ||
                      info.m_shapeType == RoadShapeType.ROAD_WALL_TO_LOW)
            {
                result.AddSection(SectionType.SECTION_LOW_RIGHT_TURNING);
            }
        }
        else
        {
            // The both-turn copy uses the same grouping; Low_22 is ROAD_LOW, so Low_24 ends in
            // SECTION_LOW_BOTH_TURNING.
            if (info.m_shapeType == RoadShapeType.ROAD_WALL ||
                info.m_shapeType == RoadShapeType.ROAD_HIGH_TO_WALL ||
                info.m_shapeType == RoadShapeType.ROAD_LOW_TO_WALL)
            {
                result.AddSection(SectionType.SECTION_NORMAL_BOTH_TURNING);
            }
            else if (info.m_shapeType == RoadShapeType.ROAD_HIGH ||
                     info.m_shapeType == RoadShapeType.ROAD_WALL_TO_HIGH)
            {
                result.AddSection(SectionType.SECTION_HIGH_BOTH_TURNING);
            }
            else if (info.m_shapeType == RoadShapeType.ROAD_LOW ||
                      info.m_shapeType == RoadShapeType.ROAD_WALL_TO_LOW)
            {
                result.AddSection(SectionType.SECTION_LOW_BOTH_TURNING);
            }
            
        }

        //金币
        for (int i = 0; i < info.m_CoinList.Count; i++)
        {
            CoinListPosInfo item = info.m_CoinList[i];
            // Vector3 is a struct, so reVect3 is a copy, and negating its x leaves the base road's
            // coin untouched. Example: a coin at x = COIN_SIDE_POS comes out at -COIN_SIDE_POS in
            // the mirror.
            Vector3 reVect3 = item.m_Pos;
            if (type == RoadType.ROAD_RIGHT)
            {
                reVect3.x = -reVect3.x;
            }
            // A new CoinListPosInfo is built from the list ID read through item.m_Info, so the
            // derived road does not share coin entries with the base road.
            result.m_CoinList.Add(new CoinListPosInfo(item.m_Info.m_ID, reVect3));
        }

        // Monster positions go through AddMonsterPos, the same call the base roads use, with
        // values unchanged.
        for (int i = 0; i < info.m_MonsterPosList.Count; i++)
        {
            result.AddMonsterPos(info.m_MonsterPosList[i]);
        }

        // Blocks are added with no side change; this loop does not alter any RoadBlock fields.
        for (int i = 0; i < info.m_RoadBlockList.Count; i++)
        {
            result.m_RoadBlockList.Add(info.m_RoadBlockList[i]);
        }


        for (int i = 0; i < info.m_RoadStuffList.Count; i++)
        {
            result.m_RoadStuffList.Add(info.m_RoadStuffList[i]);
        }

        // Item positions are not mirrored; every one in this file has x = 0.
        for (int i = 0; i < info.m_ItemPosList.Count; i++)
        {
            result.m_ItemPosList.Add(info.m_ItemPosList[i]);
        }

        return result;
    }

    /// <summary>
    /// Keyed by RoadID, it holds each base road and both of its derived copies. It is filled only
    /// by AddRoad during Init and read by GetRoadInfo and GetRandomRoad.
    /// </summary>
    Dictionary<RoadID, RoadInfo> m_RoadMap;
}
