/*
 * Holds the prefab arrays for the running scene and maps section types, ornament types, coin tiers
 * and indices to the prefab that should be spawned. Awake publishes the instance through the
 * static m_pIns, and SceneManager.Start reads these arrays through it to build its pools, so the
 * public arrays must be filled before that. getSceneIndex and getSceneObject encode the same
 * section-to-slot table, one returning the slot and the other the prefab. The ornament and stuff
 * pickers draw from named bags in the shared Common.Shuffle_INT manager and offset the draw by the
 * section's shape. The coin methods combine the saved multi-coin upgrade with the current run
 * distance to pick how many coin tiers are active, then spread a run of five coins across those
 * tiers.
 */
using UnityEngine;


/// <summary>
/// Five coin tiers; each value's ordinal equals the m_CoinArray slot that
/// getCoinPrefab(CoinListLevel) returns for it.
/// </summary>
public enum CoinListLevel
{
    COIN_ONE,
    COIN_TWO,
    COIN_THREE,
    COIN_FOUR,
    COIN_FIVE
}
public class PrefabInterface : MonoBehaviour
{
    public GameObject m_EmptyObj            = null;
    /// <summary>
    /// Read by index elsewhere in the program; nothing in this class indexes it.
    /// </summary>
    public GameObject[] m_MonsterArray      = null;
    /// <summary>
    /// GetSceneObj and getRandomOrnament read slots 0 to 7, and SceneManager pools one list for
    /// each of those eight slots.
    /// </summary>
    public GameObject[] m_OrnamentArray     = null;
    /// <summary>
    /// Five tier prefabs in slot order 0 to 4; SceneManager pools all five, each keyed by its
    /// prefab's tag.
    /// </summary>
    public GameObject[] m_CoinArray         = null;
    public GameObject[] m_AnimCoinArray     = null;
    /// <summary>
    /// Indexed 0 to 11 by the section tables below; SceneManager pools 12 slots, so it needs at
    /// least 12 entries.
    /// </summary>
    public GameObject[] m_SectionPrefabArray= null;
    public GameObject[] m_EffectList        = null;
    /// <summary>
    /// Indexed directly by the integer value of BlockID; SceneManager pools only the first six
    /// slots.
    /// </summary>
    public GameObject[] m_BlockList         = null;
    /// <summary>
    /// Split into three pairs by shape: 0–1 wall, 2–3 low, 4–5 the rest, matching the six lists
    /// SceneManager pools.
    /// </summary>
    public GameObject[] m_StuffList         = null;    
    public GameObject[] m_Item              = null; 

    /// <summary>
    /// Set in Awake; code that reads it before this component's Awake has run gets null.
    /// </summary>
    public static PrefabInterface m_pIns = null;
    // Use this for initialization
    void Awake()
    {
        m_pIns = this;
    }
    void Start()
    {

    }
    //解析 获得场景的id
    public int getSceneIndex(SectionType type)
    {
        switch (type)
        {
            
            case SectionType.SECTION_NORMAL_COMPLETE:
                return 0;
            case SectionType.SECTION_NORMAL_LINK:
                return 3;
            case SectionType.SECTION_NORMAL_LEFT_TURNING:
                return 1;
            case SectionType.SECTION_NORMAL_RIGHT_TURNING:
                return 1;
            case SectionType.SECTION_NORMAL_LEFT_BROKEN:
                return 2;
            case SectionType.SECTION_NORMAL_RIGHT_BROKEN:
                return 2;
            case SectionType.SECTION_NORMAL_BOTH_TURNING:
                return 4;
            case SectionType.SECTION_HIGH_COMPLETE:
                return 5;
            case SectionType.SECTION_HIGH_LEFT_TURNING:
                return 5;
            case SectionType.SECTION_HIGH_RIGHT_TURNING:
                return 5;
            case SectionType.SECTION_HIGH_BOTH_TURNING:
                return 5;
            case SectionType.SECTION_HIGH_LINK:
                return 6;
            case SectionType.SECTION_HIGH_SLOPE:
                return 7;
            case SectionType.SECTION_LOW_COMPLETE:
                return 8;
            case SectionType.SECTION_LOW_LEFT_TURNING:
                return 8;
            case SectionType.SECTION_LOW_RIGHT_TURNING:
                return 8;
            case SectionType.SECTION_LOW_BOTH_TURNING:
                return 8;
            case SectionType.SECTION_LOW_LINK:
                return 9;
            case SectionType.SECTION_LOW_SLOPE:
                return 10;
            case SectionType.SECTION_NORMAL_LEFT_BIG_BROKEN:
                return 11;
            case SectionType.SECTION_NORMAL_RIGHT_BIG_BROKEN:
                return 11;
            default:
                return -1;
        } 
    }

    //按周长类型获得对应的场景
    public GameObject getSceneObject(SectionType type)
    {
        switch (type)
        {
            
            case SectionType.SECTION_NORMAL_COMPLETE:
                return m_SectionPrefabArray[0];
            case SectionType.SECTION_NORMAL_LINK:
                return m_SectionPrefabArray[3];
            case SectionType.SECTION_NORMAL_LEFT_TURNING:
                return m_SectionPrefabArray[1];
            case SectionType.SECTION_NORMAL_RIGHT_TURNING:
                return m_SectionPrefabArray[1];
            case SectionType.SECTION_NORMAL_LEFT_BROKEN:
                return m_SectionPrefabArray[2];
            case SectionType.SECTION_NORMAL_RIGHT_BROKEN:
                return m_SectionPrefabArray[2];
            case SectionType.SECTION_NORMAL_BOTH_TURNING:
                return m_SectionPrefabArray[4];
            case SectionType.SECTION_HIGH_COMPLETE:
                return m_SectionPrefabArray[5];
            case SectionType.SECTION_HIGH_LEFT_TURNING:
                return m_SectionPrefabArray[5];
            case SectionType.SECTION_HIGH_RIGHT_TURNING:
                return m_SectionPrefabArray[5];
            case SectionType.SECTION_HIGH_BOTH_TURNING:
                return m_SectionPrefabArray[5];
            case SectionType.SECTION_HIGH_LINK:
                return m_SectionPrefabArray[6];
            case SectionType.SECTION_HIGH_SLOPE:
                return m_SectionPrefabArray[7];
            case SectionType.SECTION_LOW_COMPLETE:
                return m_SectionPrefabArray[8];
            case SectionType.SECTION_LOW_LEFT_TURNING:
                return m_SectionPrefabArray[8];
            case SectionType.SECTION_LOW_RIGHT_TURNING:
                return m_SectionPrefabArray[8];
            case SectionType.SECTION_LOW_BOTH_TURNING:
                return m_SectionPrefabArray[8];
            case SectionType.SECTION_LOW_LINK:
                return m_SectionPrefabArray[9];
            case SectionType.SECTION_LOW_SLOPE:
                return m_SectionPrefabArray[10];
            case SectionType.SECTION_NORMAL_LEFT_BIG_BROKEN:
                return m_SectionPrefabArray[11];
            case SectionType.SECTION_NORMAL_RIGHT_BIG_BROKEN:
                return m_SectionPrefabArray[11];
            default:
                return null;
        } 
    }

    /// <summary>
    /// Returns a fixed ornament prefab by type. Slot order does not follow case order: OBJ_BIRD
    /// reads slot 1 and OBJ_TORCH slot 0. Types not listed return null.
    /// </summary>
    public GameObject GetSceneObj(SceneObj_Base_Type type)
    {
        switch (type)
        {
            case SceneObj_Base_Type.OBJ_BIRD:
                return m_OrnamentArray[1];
            case SceneObj_Base_Type.OBJ_TORCH:
                return m_OrnamentArray[0];
            case SceneObj_Base_Type.OBJ_STONE1:
                return m_OrnamentArray[2];
            case SceneObj_Base_Type.OBJ_STONE2:
                return m_OrnamentArray[3];
            case SceneObj_Base_Type.OBJ_TREE:
                return m_OrnamentArray[4];
            case SceneObj_Base_Type.OBJ_CRYSTAL:
                return m_OrnamentArray[5];
            case SceneObj_Base_Type.OBJ_FLAG:
                return m_OrnamentArray[6];
            case SceneObj_Base_Type.OBJ_LIGHTHOUSE:
                return m_OrnamentArray[7];
        }
        return null;
    }


    //随机获得场景上的装饰物
    public GameObject getRandomOrnament(SectionType type)
    {
        SectionShapeType shapeType = Common.GetSectionShapeType(type);
        // The manager is shared, so the named bag created here keeps its draw state across every
        // call and every section.
        ShuffleBagManager<int> inBag = Common.Shuffle_INT;
        // Only the first call creates the bag; later calls get false back and leave the existing
        // bag and its remaining draws untouched.
        inBag.CreateShuffleBag("Random_Scene_Ornament", 0, 1, 2);
        // Yields 0, 1 and 2 once each, in random order, before reshuffling.
        int ornamentIndex = inBag.GetShuffle("Random_Scene_Ornament");

        // Slot ranges by shape: WALL uses 0–2, LOW uses 3–5, and any other shape uses 5–7. For
        // example, a draw of 2 on a LOW section reads slot 5.
        if (shapeType == SectionShapeType.WALL)
        {//墙面
            return m_OrnamentArray[ornamentIndex];
        }
        else if (shapeType == SectionShapeType.LOW)
        {//低谷
            return m_OrnamentArray[ornamentIndex + 3];
        }
        else
        {//山丘
            return m_OrnamentArray[ornamentIndex + 5];
        }
    }
    //获得金币对象
    public GameObject getCoinPrefab(CoinListLevel inLevel)
    {
        switch (inLevel)
        {
            case CoinListLevel.COIN_ONE:
                return m_CoinArray[0];
            case CoinListLevel.COIN_TWO:
                return m_CoinArray[1];
            case CoinListLevel.COIN_THREE:
                return m_CoinArray[2];
            case CoinListLevel.COIN_FOUR:
                return m_CoinArray[3];
            case CoinListLevel.COIN_FIVE:
                return m_CoinArray[4];
            default:
                Debug.LogWarning("getCoinPrefab error level:" + inLevel.ToString());
                return m_CoinArray[0];
        }
    }
    //获得序列金币的对象
    public int getCoinPrefabIndex(int index)
    {
        int rIndex = index % 5;

        CoinListLevel inLevel = getCoinListLevel();

        if (inLevel == CoinListLevel.COIN_ONE)
        {
            return 0;
        }
        else if (inLevel == CoinListLevel.COIN_TWO)
        {
            if (rIndex > 1)
            {
                return 1;
            }
            else
            {
                return 0;
            }

        }
        else if (inLevel == CoinListLevel.COIN_THREE)
        {
            if (rIndex > 2)
            {
                return 2;
            }
            if (rIndex > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }

        }
        else if (inLevel == CoinListLevel.COIN_FOUR)
        {
            if (rIndex > 2)
            {
                return 3;
            }
            if (rIndex > 1)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
        else if (inLevel == CoinListLevel.COIN_FIVE)
        {
            if (rIndex > 2)
            {
                return 4;
            }
            if (rIndex > 0)
            {
                return 3;
            }
            else
            {
                return 2;
            }
        }
        else
        {
            return 0;
        }
    }

    //获得序列金币的对象
    public GameObject getCoinPrefab(int index)
    {
        int rIndex = index % 5;

        CoinListLevel inLevel = getCoinListLevel();

        if (inLevel == CoinListLevel.COIN_ONE)
        {
            return m_CoinArray[0];
        }
        else if (inLevel == CoinListLevel.COIN_TWO)
        {
            if (rIndex > 1)
            {
                return m_CoinArray[1];
            }
            else
            {
                return m_CoinArray[0];
            }

        }
        else if (inLevel == CoinListLevel.COIN_THREE)
        {
            if (rIndex > 2)
            {
                return m_CoinArray[2];
            }
            if (rIndex > 0)
            {
                return m_CoinArray[1];
            }
            else
            {
                return m_CoinArray[0];
            }

        }
        else if (inLevel == CoinListLevel.COIN_FOUR)
        {
            if (rIndex > 2)
            {
                return m_CoinArray[3];
            }
            if (rIndex > 1)
            {
                return m_CoinArray[2];
            }
            else
            {
                return m_CoinArray[1];
            }
        }
        else if (inLevel == CoinListLevel.COIN_FIVE)
        {
            if (rIndex > 2)
            {
                return m_CoinArray[4];
            }
            if (rIndex > 0)
            {
                return m_CoinArray[3];
            }
            else
            {
                return m_CoinArray[2];
            }
        }
        else
        {
            return m_CoinArray[0];
        }

    }


    //获得金币的类别
    public CoinListLevel getCoinListLevel()
    {
        float distance = GameUIController.m_pIns.m_Distance;
        int multiCoinType = PlayerPrefs.GetInt("ITEM_MultiCoin", Common.ProfileZero);



        switch (multiCoinType)
        {
            case (int)MultiCoinType.TYPE_ZERO:
                return CoinListLevel.COIN_ONE;
            case (int)MultiCoinType.TYPE_ONE:
                // TYPE_ONE needs more than 1500 for the second tier, while every higher type needs
                // only more than 1000.
                if (distance > 1500)
                {
                    return CoinListLevel.COIN_TWO;
                }
                else
                {
                    return CoinListLevel.COIN_ONE;
                }
            case (int)MultiCoinType.TYPE_TWO:
                if (distance > 1000)
                {
                    return CoinListLevel.COIN_TWO;
                }
                else
                {
                    return CoinListLevel.COIN_ONE;
                }
            case (int)MultiCoinType.TYPE_THREE:
                if (distance > 3000)
                {
                    return CoinListLevel.COIN_THREE;
                }
                else if (distance > 1000)
                {
                    return CoinListLevel.COIN_TWO;
                }
                else
                {
                    return CoinListLevel.COIN_ONE;
                }
            case (int)MultiCoinType.TYPE_FOUR:
                if (distance > 2500)
                {
                    return CoinListLevel.COIN_THREE;
                }
                else if (distance > 1000)
                {
                    return CoinListLevel.COIN_TWO;
                }
                else
                {
                    return CoinListLevel.COIN_ONE;
                }
            case (int)MultiCoinType.TYPE_FIVE:
                if (distance > 2000)
                {
                    return CoinListLevel.COIN_THREE;
                }
                else if (distance > 1000)
                {
                    return CoinListLevel.COIN_TWO;
                }
                else
                {
                    return CoinListLevel.COIN_ONE;
                }
            case (int)MultiCoinType.TYPE_SIX:
                if (distance > 5000)
                {
                    return CoinListLevel.COIN_FOUR;
                }
                else if (distance > 2000)
                {
                    return CoinListLevel.COIN_THREE;
                }
                else if (distance > 1000)
                {
                    return CoinListLevel.COIN_TWO;
                }
                else
                {
                    return CoinListLevel.COIN_ONE;
                }
            case (int)MultiCoinType.TYPE_SEVEN:
                if (distance > 4000)
                {
                    return CoinListLevel.COIN_FOUR;
                }
                else if (distance > 2000)
                {
                    return CoinListLevel.COIN_THREE;
                }
                else if (distance > 1000)
                {
                    return CoinListLevel.COIN_TWO;
                }
                else
                {
                    return CoinListLevel.COIN_ONE;
                }
            case (int)MultiCoinType.TYPE_EIGHT:
                if (distance > 7000)
                {
                    return CoinListLevel.COIN_FIVE;
                }
                else if (distance > 4000)
                {
                    return CoinListLevel.COIN_FOUR;
                }
                else if (distance > 2000)
                {
                    return CoinListLevel.COIN_THREE;
                }
                else if (distance > 1000)
                {
                    return CoinListLevel.COIN_TWO;
                }
                else
                {
                    return CoinListLevel.COIN_ONE;
                }
            case (int)MultiCoinType.TYPE_NINE:
                if (distance > 6000)
                {
                    return CoinListLevel.COIN_FIVE;
                }
                else if (distance > 4000)
                {
                    return CoinListLevel.COIN_FOUR;
                }
                else if (distance > 2000)
                {
                    return CoinListLevel.COIN_THREE;
                }
                else if (distance > 1000)
                {
                    return CoinListLevel.COIN_TWO;
                }
                else
                {
                    return CoinListLevel.COIN_ONE;
                }
            case (int)MultiCoinType.TYPE_TEN:
                if (distance > 5000)
                {
                    return CoinListLevel.COIN_FIVE;
                }
                else if (distance > 4000)
                {
                    return CoinListLevel.COIN_FOUR;
                }
                else if (distance > 2000)
                {
                    return CoinListLevel.COIN_THREE;
                }
                else if (distance > 1000)
                {
                    return CoinListLevel.COIN_TWO;
                }
                else
                {
                    return CoinListLevel.COIN_ONE;
                }
            default:
                // An unrecognised saved value gives a single tier.
                return CoinListLevel.COIN_ONE;
        }

    }
    //播放一个动画效果
    public GameObject PlayEffectOneShot(int index, Vector3 pos)
    {
        // Creates a new instance on every call rather than taking one from SceneManager's pool;
        // nothing here destroys it. An index outside m_EffectList throws.
        return (GameObject)Instantiate(m_EffectList[index], pos, Quaternion.identity);
    }

    //获得临边 墙的id
    public GameObject getRoadBlock(BlockID id)
    {
        // The enum's integer value is the slot; out-of-range values return null instead of
        // throwing.
        int index = (int)id;

        if (index < 0 || index >= m_BlockList.Length)
        {
            return null;
        }
        else
        {
            return m_BlockList[index];
        }
    }
    /// <summary>
    /// 随机获得Stuff
    /// </summary>
    public GameObject getRoadStuff(SectionType type)
    {
        SectionShapeType shapeType = Common.GetSectionShapeType(type);
        ShuffleBagManager<int> inBag = Common.Shuffle_INT;
        // Created once and then reused, like the ornament bag; draws 0 and 1 alternately in random
        // order.
        inBag.CreateShuffleBag("Random_RoadStuff", 0, 1);
        int index = inBag.GetShuffle("Random_RoadStuff");

        // A draw of 0 or 1 becomes slot 0–1 for WALL, 2–3 for LOW and 4–5 for other shapes.
        if (shapeType == SectionShapeType.WALL)
        {//墙面
            return m_StuffList[index];
        }    
        else if (shapeType == SectionShapeType.LOW)
        {//低谷
            return m_StuffList[index + 2];
        }
        else//山丘
        {
            return m_StuffList[index + 4];
        }
    }

    public GameObject getItem(int index)
    {
        // No range check, so an index outside m_Item throws.
        return m_Item[index];
    }
}
