/*
 * Holds game-wide tuning values, price and effect tables for items, skills and heroes, and static
 * helpers built on those tables. The helpers map road and action pairs to valid turns, section
 * types to shape, camera height and scene-object use, and item levels to prices and effects.
 * Effect lookups turn a 1-based level into a 0-based index, while GetItemPrice indexes with the
 * level itself. Any index outside a table falls back to that table's first entry rather than
 * throwing. GetSectionShapeType depends on the declared order of SectionType members, and
 * GetSectionCameraHeight builds on it.
 */
using UnityEngine;

/// <summary>
/// 一些公用变量: 枚举, struct, 常量, 静态方法等等 
/// </summary>
public class Common
{
    public Vector3 MONSTER_LOOK_DIRECTION = new Vector3(0, 0, -1);

    /// <summary>
    /// Being static, this single bag is shared by every caller of Common.Shuffle_INT, so its state
    /// carries across all uses.
    /// </summary>
    public static ShuffleBagManager<int> Shuffle_INT = new ShuffleBagManager<int>();

    //音乐序号: 2 游戏中, 3 死神出现, 4 游戏结束
    public enum MUSIC_TYPE
    {
        READY = 1,
        INGAME_SOUND = 2,
        GAMEOVER = 4,
        SLOT_MACHINE = 5,
    }

    //时间服务器地址
    public static string TIME_SERVER_URL = "http://time.example/ServerTime.php";

    public static float TURN_COMMAND_DISTANCE = 20;    //多久有个转弯指令
    public static float ROAD_WIDTH = 2.75f;          //路面宽度
    public static float ACCLERATION_RANGE = 0.4f;      //加速度范围
    public static float ACCLERATION_DELTA_THREHOLD = 0.04f; //变加速度触联值
    public static Vector3 START_POS = new Vector3(0, -0.1f, -56.0f);     //起点
    public static float COIN_INTERVAL = 1.5f;         //金币间隔
    public static float COIN_SIDE_POS = 1.1f;        //金币靠边横向位置
    public static float COIN_CENTER_POS = 0;          //金币中间横向位置 
    public static float COIN_HEIGHT = 0.8f;         //金币高度
    public static int COIN_LAYER = 9;              //合金币碰撞层
    public static float DASH_SPEED = 30.0f;          //冲刺增加速度
    public static float DASH_TIME = 15.0f;           //冲刺时间
    public static float DASH_STOP_TIP = 3f;        //冲刺停下提示时间
    public static float DASH_STOP_DIS_TIP = 100f; //冲刺停下提示距离
    //调试
    public static bool Debug = false;

    // 角色碰撞层
    public static int ROAD_BLOCK_COLLIDER = 10;

    public static int OFF_ROAD_BUILDING_COLLIDER = 12;

    /// <summary>
    /// ProfileTrue equals ProfileOne and ProfileFalse equals ProfileZero, so flags stored through
    /// these read back as plain 1 or 0 integers.
    /// </summary>
    public static int ProfileMinusOne = -1;
    public static int ProfileZero = 0;
    public static int ProfileOne = 1;
    public static int ProfileTrue = 1;
    public static int ProfileFalse = 0;

    //技能名字
    public static string HPID = "_HP";
    public static string ATTACKID = "_ATTACK";
    public static string SOULID = "_SOUL";
    //掉血
    public static int MAX_HP = 3;
    //攻击力
    public static int MAX_ATTACK = 3;
    //生命
    public static int MAX_SOUL = 3;
    //Fever值
    public static int MAX_FEVER = 100;
    public static int MIN_FEVER = 5;
    public static int INT_MINUS_ONE = -1;

    /// <summary>
    /// Lies far from START_POS and the other road coordinates in this class.
    /// </summary>
    public static Vector3 ROLE_DEAD_POS = new Vector3(100000f, -1000f, 100000f);

    //道具
    public static int ITEM_MAXLEVEL = 10;
    public static int ITEM_SLOTMACHINE_MAX = 5;
    public static float COIN_SORB_DIS = 5f;
    public static float COIN_SORB_SPEED = 25f;

    /// <summary>
    /// ITEM_START and ITEM_END bound indexes 0 to 4, which are exactly the five entries of
    /// ITEM_KEY_NAME.
    /// </summary>
    public static int ITEM_START = 0;
    public static int ITEM_END = 4;

    public static float Enemy_Low_Road_Y_Adjust = -0.2f;
    public static float Enemy_Normal_Road_Y_Adjust = 0.0f;
    public static float Enemy_High_Road_Y_Adjust = 2.05f;

    public static float Coins_Low_Road_Y_Adjust = -0.2f;
    public static float Coins_Normal_Road_Y_Adjust = 0.0f;
    public static float Coins_High_Road_Y_Adjust = 2.05f;

    //道具键名
    public static string[] ITEM_KEY_NAME = { "ITEM_Magnet", "ITEM_Dash", "ITEM_TreasureBox", "ITEM_SlotMachine", "ITEM_MultiCoin" };

    /// <summary>
    /// Three rows of five columns; the five columns match ITEM_SLOTMACHINE_MAX levels.
    /// </summary>
    public static int[,] SLOTMACHINE = { { 500, 800, 1100, 1400, 1700 }, { 100, 150, 200, 250, 300 }, { 500, 600, 700, 800, 1000 } };

    /// <summary>
    /// Ten prices match ITEM_MAXLEVEL and the five in SlotMachinePrice match ITEM_SLOTMACHINE_MAX;
    /// GetItemPrice reads both with the level as the index, not level minus one.
    /// </summary>
    static int[] CommonPrice = { 500, 1000, 2500, 5000, 10000, 15000, 20000, 25000, 35000, 50000 };
    static int[] SlotMachinePrice = { 500, 1000, 2000, 5000, 10000 };

    //在用于表示描述文字
    public static int[] ItemNameChange = { 0, 0, 1, 1, 1, 2, 2, 3, 3, 3 };

    //道具参数
    //磁铁吸铁
    static int[] MagnetTime = { 8, 10, 12, 14, 16, 18, 20, 22, 24, 26 };
    //冲刺距离
    static int[] DashDis = { 400, 500, 600, 700, 800, 900, 1000, 1100, 1200, 1300 };
    //金宝箱金币数量
    static int[] TreasureNum = { 50, 100, 150, 200, 250, 350, 450, 550, 650, 800 };

    //升级价格
    public static int PriceDoubleCoins = 4000;
    public static int PriceDoubleSoul = 3000;
    public static int PriceBoostAhead = 2000;
    public static int ItemSpinNum = 1;

    //金币倍数
    static int[] MultiCoin = { 1500, 1000, 3000, 2500, 2000, 5000, 4000, 7000, 6000, 5000 };

    //技能
    //技能名
    public static string[] SkillName = { "_HP", "_ATTACK", "_SOUL" };


    public static int SKILL_MAX = 3;

    //总技能点
    public static int ROLE_SKILL_POINT = 9;

    //技能总价
    public static int[,] SKILL_PRICE = { { 1000, 3000, 0 }, { 3000, 6000, 0 }, { 5000, 10000, 0 }, { 5000, 15000, 0 }, { 10000, 20000, 0 }, { 20000, 30000, 0 } };

    //英雄解锁价格
    public static int[] HERO_UNLOCK_PRICE = { 0, 10000, 15000, 20000, 30000, 40000 };


    /// <summary>
    /// Three entries, one per step of SKILL_MAX.
    /// </summary>
    public static int[] HeroAttackPower = { 5, 10, 15 };

    //复活价格，基础值为500
    public static int RESURRECT_PRICE_BASE = 500;
    public static float RESURRECT_PRICE_EX = 2.0f;

    //补充体力相关
    public static float TIMESPAN_GETLIFE = 8f;
    public static int LIFE_MAX = 6;

    //任务相关
    //任务刷新间隔
    public static float TIMESPAWN_TASKTIME = 24f;

    /// <summary>
    /// 是否是可匹配的几个转弯枚举 
    /// </summary>
    /// <param name="type"></param>
    /// <param name="act"></param>
    /// <returns></returns>
    public static bool TURN_MATCH_ROAD(RoadType type, ROLE_ACTION act)
    {
        // A road that turns both ways accepts a turn either way.
        if (type == RoadType.ROAD_BOTH_TURN && (act == ROLE_ACTION.ACTION_TURN_LEFT || act == ROLE_ACTION.ACTION_TURN_RIGHT))
        {
            return true;
        }
        // A one-way road accepts only the turn in its own direction; any other road type or action
        // falls through to false.
        if (type == RoadType.ROAD_LEFT && act == ROLE_ACTION.ACTION_TURN_LEFT)
        {
            return true;
        }

        if (type == RoadType.ROAD_RIGHT && act == ROLE_ACTION.ACTION_TURN_RIGHT)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses v = sqrt(2gh) and expects gravity as a positive magnitude. For example, height 2 and
    /// gravity 20 give sqrt(80), about 8.94. A negative product makes Mathf.Sqrt return NaN.
    /// </summary>
    public static float CalculateJumpVerticalSpeed(float height, float gravity)
    {
        return Mathf.Sqrt(2 * height * gravity);
    }

    /// <summary>
    /// Swaps only the left-broken and right-broken normal sections; every other type maps to
    /// itself.
    /// </summary>
    public static SectionType OppositeSectionType(SectionType type)
    {
        if (type == SectionType.SECTION_NORMAL_LEFT_BROKEN)
        {
            return SectionType.SECTION_NORMAL_RIGHT_BROKEN;
        }
        else if (type == SectionType.SECTION_NORMAL_RIGHT_BROKEN)
        {
            return SectionType.SECTION_NORMAL_LEFT_BROKEN;
        }
        else
        {
            return type;
        }
    }

    public static SectionShapeType GetSectionShapeType(SectionType type)
    {
        // This depends on the SectionType order: each shape's members must stay in one run from
        // COMPLETE to LINK. Anything outside the three runs counts as WALL.
        if (type >= SectionType.SECTION_NORMAL_COMPLETE && type <= SectionType.SECTION_NORMAL_LINK)
        {
            // Normal sections and the unmatched fallback both give WALL, so a WALL result alone
            // can't tell them apart.
            return SectionShapeType.WALL;
        }
        else if (type >= SectionType.SECTION_HIGH_COMPLETE && type <= SectionType.SECTION_HIGH_LINK)
        {
            return SectionShapeType.HIGH;
        }
        else if (type >= SectionType.SECTION_LOW_COMPLETE && type <= SectionType.SECTION_LOW_LINK)
        {
            return SectionShapeType.LOW;
        }
        else
        {
            return SectionShapeType.WALL;
        }
    }

    /// <summary>
    /// Link and slope sections of every height return false; every other type, including unlisted
    /// ones, returns true.
    /// </summary>
    public static bool GenerateSceneObj(SectionType type)
    {
        if (type == SectionType.SECTION_NORMAL_LINK ||
            type == SectionType.SECTION_HIGH_LINK ||
            type == SectionType.SECTION_HIGH_SLOPE ||
            type == SectionType.SECTION_LOW_LINK ||
            type == SectionType.SECTION_LOW_SLOPE)
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// 根据等级获取Fever数值
    /// </summary>
    public static int FeverNum(int level)
    {
        // Levels 1 to 3 give 9, 12 and 15. Any other level, including 0 or negatives, gives 5, the
        // same as MIN_FEVER.
        if (level == 1)
            return 9;
        else if (level == 2)
            return 12;
        else if (level == 3)
            return 15;
        else
            return 5;
    }

    /// <summary>
    /// 道具是否满级
    /// </summary>
    public static bool BItemMaxLevel(Item_Type item, int level)
    {
        // Item_Spin caps at 5 and every other item at 10.
        int maxlevel = ITEM_MAXLEVEL;
        if (item == Item_Type.Item_Spin)
            maxlevel = ITEM_SLOTMACHINE_MAX;

        // The test is exact equality, so a level above the cap reports false here.
        // BItemCanUpgrade, which uses >=, still blocks such a level.
        if (level == maxlevel)
            return true;

        return false;
    }

    /// <summary>
    /// 道具是否允许升级
    /// </summary>
    public static bool BItemCanUpgrade(Item_Type item, int level)
    {
        int maxlevel = ITEM_MAXLEVEL;
        if (item == Item_Type.Item_Spin)
            maxlevel = ITEM_SLOTMACHINE_MAX;

        if (level >= maxlevel)
            return false;

        return true;
    }


    //根据道具道具等级获取价格
    public static int GetItemPrice(Item_Type item, int level)
    {
        // Example: Item_Spin at level 4 reads SlotMachinePrice[4] = 10000. At level 5, outside the
        // table, it falls back to 500.
        if (item == Item_Type.Item_Spin)
        {
            if (level < 0 || level >= SlotMachinePrice.Length)
                return SlotMachinePrice[0];
            else
                return SlotMachinePrice[level];
        }
        else
        {
            if (level < 0 || level >= CommonPrice.Length)
                return CommonPrice[0];
            else
                return CommonPrice[level];
        }
    }
    /// <summary>
    /// 获取道具等级获得的效果
    /// </summary>
    public static int GetItemEffectNum(Item_Type item, int level)
    {
        // Example: Item_Dash at level 3 gives index 2 and DashDis[2] = 600. Level 0 gives index -1
        // and falls back to 400. Item_Spin and any other item type return -1.
        int index = level - 1;

        //磁铁吸铁
        if (item == Item_Type.Item_Magnet)
            return GetArrayResult(index, ref MagnetTime);

        //冲刺
        else if (item == Item_Type.Item_Dash)
            return GetArrayResult(index, ref DashDis);

        //金宝箱
        else if (item == Item_Type.Item_Treasure)
            return GetArrayResult(index, ref TreasureNum);

        //金币倍数
        else if (item == Item_Type.Item_Multi)
            return GetArrayResult(index, ref MultiCoin);

        //老虎机相关写外面了
        else
            return INT_MINUS_ONE;
    }

    /// <summary>
    /// Only Item_Multi has name variants. For example, level 6 gives index 5 and ItemNameChange[5]
    /// = 2. Every other item returns -1.
    /// </summary>
    public static int GetItemNameIndex(Item_Type item, int level)
    {
        int index = level - 1;
        //在用于表示描述文字
        if (item == Item_Type.Item_Multi)
            return GetArrayResult(index, ref ItemNameChange);
        else
            return INT_MINUS_ONE;
    }

    /// <summary>
    /// Negative or too-large indexes both return element 0, so callers can pass level minus one
    /// without range checks.
    /// </summary>
    private static int GetArrayResult(int index, ref int[] array)
    {
        if (index < 0 || index >= array.Length)
            return array[0];
        else
            return array[index];
    }


    //磁铁吸铁时间
    public static int ItemMagnetTime(int level) //传入道具等级
    {
        // Matches GetItemEffectNum for Item_Magnet: level 10 gives 26, and level 0 or 11 falls
        // back to 8.
        int index = level - 1;
        if (index >= 0 && index < MagnetTime.Length)
            return MagnetTime[index];

        return MagnetTime[0];
    }



    //冲刺时间
    public static float ItemDashTime(int level)//传入道具等级
    {
        // Divides the dash distance for the level by the constant 35. For example, level 1 gives
        // 400 / 35, about 11.43, and level 10 gives 1300 / 35, about 37.14.
        int index = level - 1;
        float val = DashDis[0];
        if (index >= 0 && index < DashDis.Length)
            val = DashDis[index];

        return val / 35;
    }



    //金宝箱金币数,level传入道具等级
    public static int ItemTreasureCoinNum(int level)
    {
        // Example: level 6 gives TreasureNum[5] = 350, and an out-of-range level gives 50.
        int index = level - 1;
        if (index >= 0 && index < TreasureNum.Length)
            return TreasureNum[index];

        return TreasureNum[0];
    }

    //获取Section相机高度
    public static float GetSectionCameraHeight(SectionType type)
    {
        // Normal sections and unmatched types both come back as WALL from GetSectionShapeType, so
        // both get 5.93.
        SectionShapeType ty = Common.GetSectionShapeType(type);
        if (ty == SectionShapeType.WALL)
        {
            return 5.93f;
        }
        else if (ty == SectionShapeType.HIGH)
        {
            return 7.93f;
        }
        else if (ty == SectionShapeType.LOW)
        {
            return 4.88f;
        }
        return 5.93f;                   //默认基准为此值
    }


}
