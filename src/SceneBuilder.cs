/*
 * Builds an endless chain of roads ahead of the player. Each road is made from pooled or newly
 * instantiated section prefabs laid end to end, then filled with coins, blocks, scenery, items and
 * monsters. It is then turned to a yaw that is a multiple of 90 degrees and moved to a world
 * point. The builder keeps one current road plus the roads at its left and right exits:
 * MoveToDirection promotes the taken exit, UpdateNextPoint recomputes exit points and
 * CreateNextRoad builds the new exits. Difficulty follows the running road count, road shapes come
 * in order from a queue that CalRoadShapeType refills in seven-entry blocks, and roads left behind
 * wait in two lists before their children return to the SceneManager pool.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SceneBuilder : MonoBehaviour
{
    /// <summary>
    /// Road the player is on; the next two hold the roads built at its left and right exits, which
    /// CreateNextRoad fills according to the current road's type.
    /// </summary>
    public CreateRoadInfo m_CurrentRoad = new CreateRoadInfo();
    public CreateRoadInfo m_NextLeftRoad = new CreateRoadInfo();
    public CreateRoadInfo m_NextRightRoad = new CreateRoadInfo();
    
    /// <summary>
    /// World point where the current road starts and where its exits begin; UpdateNextPoint derives
    /// the exit points from this point and the current angle.
    /// </summary>
    public Vector3 m_CurrentRoadPoint = Vector3.zero;
    public Vector3 m_NextLeftRoadPoint = Vector3.zero;
    public Vector3 m_NextRightRoadPoint = Vector3.zero;

    /// <summary>
    /// Yaw of the current road in degrees about the up axis, changed by -90 per left turn and +90
    /// per right turn; it is never wrapped, so five left turns give -450.
    /// </summary>
    private float m_CurrentRoadAngle = 0;
    /// <summary>
    /// Kept so that roads built later get the same help-collider state that EnableHelpCollider last
    /// broadcast.
    /// </summary>
    private bool m_bEnableHelpCollider = false;

    /// <summary>
    /// Two-stage removal: roads left behind go into m_LastObjList, move to m_DestroyObjList on the
    /// next DestroyObj call and are recycled on the call after that.
    /// </summary>
    List<GameObject> m_LastObjList = new List<GameObject>();
    List<GameObject> m_DestroyObjList = new List<GameObject>();

    /// <summary>
    /// Upcoming road shapes in build order; each non-tutorial road build takes one entry, and
    /// m_ShapeNum counts CalRoadShapeType calls between refills.
    /// </summary>
    Queue<RoadShapeType> m_QueueShape = new Queue<RoadShapeType>();
    int m_ShapeNum = 0;
    /// <summary>
    /// m_RoadID feeds the names made by GetRoadID; m_RoadNum counts roads reached and drives
    /// CalRoadHardLevel and the start-object switch in MoveToDirection.
    /// </summary>
    public int m_RoadID;
    public int m_RoadNum;

    RoadHardLevel m_HardLevel = RoadHardLevel.ROAD_SIMPLE;

    /// <summary>
    /// Static handle to the SceneBuilder whose Awake ran last.
    /// </summary>
    public static SceneBuilder m_pIns = null;

    /// <summary>
    /// 加币
    /// </summary>
    public void InsertCoinIntoCurrentRoad(GameObject coin)
    {
        // Parenting keeps the world position, so the coin stays at this far-off point while now
        // belonging to the current road and being recycled with it by GameObjectList.
        coin.transform.position = new Vector3(1000, 1000, 1000);
        coin.transform.parent = m_CurrentRoad.m_Obj.transform;
    }
    // Use this for initialization
    void Awake()
    {
		// Reset reads MonsterManager.m_pIns and MonsterPercent.m_pIns, so those instances must
		// already be set when this Awake runs.
		m_pIns = this;
        Reset();
    }
    void Start()
    {
    }
    void GCCollection() 
    {
        GC.Collect();
    }
    /// <summary>
    /// Restores the run to its start values. Unity also invokes a method named Reset in the editor
    /// when the component is added or reset.
    /// </summary>
    void Reset()
    {
        m_CurrentRoadPoint = Vector3.zero;
        m_NextLeftRoadPoint = Vector3.zero;
        m_NextRightRoadPoint = Vector3.zero;

        m_CurrentRoadAngle = 0;

        m_bEnableHelpCollider = false;

        m_QueueShape = new Queue<RoadShapeType>();
        m_ShapeNum = 0;

        m_HardLevel = RoadHardLevel.ROAD_SIMPLE;

        m_RoadID = 0;
        m_RoadNum = 0;
        MonsterManager.m_pIns.temp = 0;

        //重置Percent
        int count = MonsterPercent.m_pIns.m_MonsterTypePercentTempList.Count;
        // Copies each working spawn percentage back from its saved copy; m_MonsterTypePercentList
        // needs at least as many entries as the saved list, or the indexer throws.
        for (int i = 0; i < count; ++i)
        {
            MonsterPercent.m_pIns.m_MonsterTypePercentList[i] = MonsterPercent.m_pIns.m_MonsterTypePercentTempList[i];
        }

        // Primes eight flat walls. CreateFirstRoad takes two, and moves one to six take one each;
        // the first refill lands behind them on move four. So the first eight shape draws are all
        // ROAD_WALL.
        for (int index = 0;  index < 8; ++index)
        {
            m_QueueShape.Enqueue(RoadShapeType.ROAD_WALL);
        }
    }
    String GetRoadID()
    {
        // Pre-increments, so the first name after Reset is ROAD1; GameObjectList later passes this
        // name to MonsterManager.RemoveMonster as the road's key.
        m_RoadID++;
        return "ROAD" + m_RoadID;
    }
    /// <summary>
    /// Create First Road; create tutorial roads when the tutorial is enabled
    /// </summary>
    public void CreateFirstRoad()
    {
        // The tutorial takes its first two roads from fixed indexes 0 and 1. Otherwise a random
        // left-type road and a random right-type road are drawn, each taking one queued shape. In
        // both cases the second road goes to the left exit at angle -90.
        if (TutorialManager.m_pIns.m_Enable)
        {//第一个教程路段
            m_RoadNum++;
            RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(TutorialManager.m_pIns.GetRoadIDByIndex(0));
            m_CurrentRoad.m_ID = roadInfo.m_ID;
            m_CurrentRoad.m_Obj = BuildRoad(roadInfo.m_ID, m_CurrentRoadPoint, m_CurrentRoadAngle);

            if (roadInfo != null)
            {
                // UpdateNextPoint reads the current road's turn vectors through
                // m_CurrentRoad.m_ID, so the id must be assigned above before the second road's
                // start point is known.
                UpdateNextPoint();
                
                m_RoadNum++;
                roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(TutorialManager.m_pIns.GetRoadIDByIndex(1));
                m_NextLeftRoad.m_ID = roadInfo.m_ID;
                m_NextLeftRoad.m_Obj = BuildRoad(roadInfo.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle - 90);
            }
        }
        else
        {
            // m_RoadNum is 1 for the first road and 2 for the second, so the first MoveToDirection
            // call makes it 3.
            m_RoadNum++;

            RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRandomRoad(RoadType.ROAD_LEFT, m_RoadNum, 
                                                                             m_QueueShape.Dequeue(), m_HardLevel);
            m_CurrentRoad.m_ID = roadInfo.m_ID;
            m_CurrentRoad.m_Obj = BuildRoad(roadInfo.m_ID, m_CurrentRoadPoint, m_CurrentRoadAngle);

            if (roadInfo != null)
            {
                UpdateNextPoint();

                m_RoadNum++;

                roadInfo = RoadInfoManager.GetSingleton().GetRandomRoad(RoadType.ROAD_RIGHT, m_RoadNum, 
                                                                        m_QueueShape.Dequeue(), m_HardLevel);
                m_NextLeftRoad.m_ID = roadInfo.m_ID;
                m_NextLeftRoad.m_Obj = BuildRoad(roadInfo.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle - 90);
            }
        }
    }

    /// <summary>
    /// Calculate Road Difficult lvl
    /// </summary>
    public void CalRoadHardLevel()
    {
        // An active tutorial overrides the count-based bands, and CreateNextRoad treats
        // ROAD_TUTORIAL as the signal to follow the tutorial's fixed road order.
        if (TutorialManager.m_pIns.m_Enable)
        {
            m_HardLevel = RoadHardLevel.ROAD_TUTORIAL;
            return;
        }

        //HardLevel
        
        if (m_RoadNum <= 7)
        {
            // Roads 1 to 7 are simple, 8 to 14 normal, 30 to 39 hard and 60 onward very hard; the
            // bands 15 to 29 and 40 to 59 mix two levels.
            m_HardLevel = RoadHardLevel.ROAD_SIMPLE;
        }
        else if (m_RoadNum > 7 && m_RoadNum < 15)
        {
            m_HardLevel = RoadHardLevel.ROAD_NORMAL;
        }
        else if (m_RoadNum >= 15 && m_RoadNum < 30)
        {
            // Int Random.Range excludes its upper bound, so this is a 0 or 1 coin flip; road 20
            // may come out normal on one call and hard on the next.
            if (UnityEngine.Random.Range(0,2) == 0)
            {
                m_HardLevel = RoadHardLevel.ROAD_NORMAL;
            }
            else
            {
                m_HardLevel = RoadHardLevel.ROAD_HARD;
            }
        }
        else if (m_RoadNum >= 30 && m_RoadNum < 40)
        {
            m_HardLevel = RoadHardLevel.ROAD_HARD;
        }
        else if (m_RoadNum >= 40 && m_RoadNum < 60)
        {
            if (UnityEngine.Random.Range(0,2) == 0)
            {
                m_HardLevel = RoadHardLevel.ROAD_HARD;
            }
            else
            {
                m_HardLevel = RoadHardLevel.ROAD_VERYHARD;
            }
        }
        else if (m_RoadNum >=60)
        {
            m_HardLevel = RoadHardLevel.ROAD_VERYHARD;
        }
    }


    public void CreateNextRoad(RoadType type)
    {
        // Difficulty is refreshed first because MoveToDirection has just advanced m_RoadNum, and
        // both values go to GetRandomRoad below.
        CalRoadHardLevel();
        if (m_HardLevel == RoadHardLevel.ROAD_TUTORIAL)
        {
            // Which exits get built depends on the current road's own type, not on the type
            // argument; the tutorial supplies the road id that follows the current one.
            RoadID tempRoadID = TutorialManager.m_pIns.GetNextRoadID(m_CurrentRoad.m_ID);
            RoadInfo tempInfo = RoadInfoManager.GetSingleton().GetRoadInfo(tempRoadID);
            RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(m_CurrentRoad.m_ID);

            if (roadInfo.m_type == RoadType.ROAD_LEFT)
            {
                m_NextLeftRoad.m_ID = tempInfo.m_ID;
                m_NextLeftRoad.m_Obj = BuildRoad(m_NextLeftRoad.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle - 90);
            }
            else if (roadInfo.m_type == RoadType.ROAD_RIGHT)
            {
                m_NextRightRoad.m_ID = tempInfo.m_ID;
                m_NextRightRoad.m_Obj = BuildRoad(m_NextRightRoad.m_ID, m_NextRightRoadPoint, m_CurrentRoadAngle + 90);
            }
            else
            {
                Debug.Log("Error CreateNextRoad in Tutorial, should not be Both Turing appear");

                // With neither a plain left nor a plain right type, the same tutorial road is
                // built at both exits.
                m_NextLeftRoad.m_ID = tempInfo.m_ID;
                m_NextLeftRoad.m_Obj = BuildRoad(m_NextLeftRoad.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle - 90);

                m_NextRightRoad.m_ID = tempInfo.m_ID;
                m_NextRightRoad.m_Obj = BuildRoad(m_NextRightRoad.m_ID, m_NextRightRoadPoint, m_CurrentRoadAngle + 90);
            }
        }
        else
        {
            // The type argument only sets what kind of road GetRandomRoad returns; placement
            // follows the current road's type, and a current road of any other type builds
            // nothing.
            RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(m_CurrentRoad.m_ID);
            if (roadInfo == null)
                return;

            if (roadInfo.m_type == RoadType.ROAD_LEFT)
            {
                RoadInfo newRoadInfo = RoadInfoManager.GetSingleton().GetRandomRoad(type, m_RoadNum, m_QueueShape.Dequeue(), m_HardLevel);
                m_NextLeftRoad.m_ID = newRoadInfo.m_ID;
                m_NextLeftRoad.m_Obj = BuildRoad(m_NextLeftRoad.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle - 90);
            }
            else if (roadInfo.m_type == RoadType.ROAD_RIGHT)
            {
                RoadInfo newRoadInfo = RoadInfoManager.GetSingleton().GetRandomRoad(type, m_RoadNum, m_QueueShape.Dequeue(), m_HardLevel);
                m_NextRightRoad.m_ID = newRoadInfo.m_ID;
                m_NextRightRoad.m_Obj = BuildRoad(m_NextRightRoad.m_ID, m_NextRightRoadPoint, m_CurrentRoadAngle + 90);
            }
            else if (roadInfo.m_type == RoadType.ROAD_BOTH_TURN)
            {
                // Peek then Dequeue gives both branches the same shape while consuming a single
                // entry, as every other move does.
                RoadInfo newRoadInfo = RoadInfoManager.GetSingleton().GetRandomRoad(type, m_RoadNum, m_QueueShape.Peek(), m_HardLevel);
                m_NextLeftRoad.m_ID = newRoadInfo.m_ID;
                m_NextLeftRoad.m_Obj = BuildRoad(m_NextLeftRoad.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle - 90);

                newRoadInfo = RoadInfoManager.GetSingleton().GetRandomRoad(type, m_RoadNum, m_QueueShape.Dequeue(), m_HardLevel);
                m_NextRightRoad.m_ID = newRoadInfo.m_ID;
                m_NextRightRoad.m_Obj = BuildRoad(m_NextRightRoad.m_ID, m_NextRightRoadPoint, m_CurrentRoadAngle + 90);
            }
        }
    }

    /// <summary>
    /// Calculate the position of the Next Roads
    /// Two Possible, Left or Right
    /// </summary>
    public void UpdateNextPoint()
    {
        // Without road data for the current id, the exit points keep their previous values.
        RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(m_CurrentRoad.m_ID);
        if (roadInfo == null)
            return;

        // The builder's own transform is turned to the road's yaw and used to rotate the
        // road-local exit vectors into world directions; any parent rotation of this object adds
        // in too. At -90 degrees, local (0,0,10) becomes (-10,0,0).
        Quaternion rotation = Quaternion.AngleAxis(m_CurrentRoadAngle, Vector3.up);
        transform.localRotation = rotation;

        Vector3 endPos = roadInfo.CalLeftTurnVector();
        endPos = transform.TransformDirection(endPos);
        m_NextLeftRoadPoint = m_CurrentRoadPoint + endPos;

        endPos = roadInfo.CalRightTurnVector();
        endPos = transform.TransformDirection(endPos);
        m_NextRightRoadPoint = m_CurrentRoadPoint + endPos;
    }

    public void AddToLastObjList(CreateRoadInfo info)
    {
        // Null holders and holders without a built object are skipped, so exits that were never
        // built add nothing.
        if (info == null || null == info.m_Obj)
            return;

        m_LastObjList.Add(info.m_Obj);
    }

    /// <summary>
    /// Recycles what was queued one call earlier, then moves the current pending roads into the
    /// destroy list; a road queued during move N is torn down during move N+2.
    /// </summary>
    void DestroyObj()
    {
        for (int i = 0; i < m_DestroyObjList.Count; ++i)
        {
            GameObjectList(m_DestroyObjList[i]);
        }
        m_DestroyObjList.Clear();

        for (int i = 0; i < m_LastObjList.Count; ++i)
        {
            // Objects Unity has already destroyed compare equal to null and are dropped here.
            if (null == m_LastObjList[i])
                continue;

            m_DestroyObjList.Add(m_LastObjList[i]);
        }

        m_LastObjList.Clear();
    }

    /// <summary>
    /// Takes a road root apart. Each direct child is detached and passed to
    /// SceneManager.RecycleGameObject. A child tagged CEmpty has its own children recycled as well
    /// as itself, while deeper levels stay attached to their parents. The root's monsters are then
    /// removed by its name, and the root is destroyed, not pooled.
    /// </summary>
    void GameObjectList(GameObject gameobj)
    {
        if (gameobj == null)
            return;

        // Children are gathered first and detached later, because unparenting inside the index
        // loop would change childCount and shift GetChild indexes.
        List<GameObject> tempList = new List<GameObject>();
        int count = gameobj.transform.childCount;
        for (int i = 0; i < count; ++i)
        {
            Transform child = gameobj.transform.GetChild(i);
            if (child.tag != "CEmpty")
            {
                tempList.Add(child.gameObject);
            }
            else
            {
                int gameObjectChildCount = child.transform.childCount;
                for (int j = 0; j < gameObjectChildCount; ++j)
                {
                    tempList.Add(child.GetChild(j).gameObject);
                }
                // The CEmpty container is listed after its children, so they are detached from it
                // before it goes back to the pool.
                tempList.Add(child.gameObject);
            }
        }

        for (int i = 0; i < tempList.Count; ++i)
        {
            tempList[i].transform.parent = null;
            SceneManager.m_pIns.RecycleGameObject(tempList[i]);
        }

        MonsterManager.m_pIns.RemoveMonster(gameobj.name);

        GameObject.Destroy(gameobj);
    }
    /// <summary>
    /// Move to any direction
    /// </summary>
	public void MoveToDirection(ROLE_ACTION act)
	{
        m_RoadNum++;

        // After CreateFirstRoad the count is 2, so the first move makes it 3 and hides the start
        // object.
        if (m_RoadNum == 3)
        {
            SceneStartObj.m_pIns.SetActive(false);
        }

        // Stale roads are processed before the road being left is queued, so that road survives
        // this move and the next.
        DestroyObj();

        AddToLastObjList(m_CurrentRoad);

        // Drawn before the turn branches because it also advances the shape queue through
        // CalRoadShapeType.
        RoadType nextRoadType = randomNextRoadType();

        if (act == ROLE_ACTION.ACTION_TURN_LEFT)
        {
            // Order matters: the angle, start point and current road id must describe the new road
            // before UpdateNextPoint and CreateNextRoad read them.
            m_CurrentRoadAngle -= 90;
            m_CurrentRoadPoint = m_NextLeftRoadPoint;

            m_CurrentRoad.Copy(m_NextLeftRoad);

            // The branch not taken is queued for the same two-stage removal as the road just left.
            AddToLastObjList(m_NextRightRoad);

            UpdateNextPoint();
            
            CreateNextRoad(nextRoadType);
        }
        else if (act == ROLE_ACTION.ACTION_TURN_RIGHT)
        {
            m_CurrentRoadAngle += 90;
            m_CurrentRoadPoint = m_NextRightRoadPoint;

            m_CurrentRoad.Copy(m_NextRightRoad);

            AddToLastObjList(m_NextLeftRoad);

            UpdateNextPoint();

            CreateNextRoad(nextRoadType);
        }
    }
    /// <summary>
    /// Create  New Road
    /// </summary>
    /// <param name="id">Road's ID</param>
    /// <param name="roadPos">Road's Position</param>
    /// <param name="angle">Road's angle</param>
    public GameObject BuildRoad(RoadID id, Vector3 roadPos, float angle)
    {
        // An unknown id logs a warning and returns null, which leaves the caller's m_Obj null.
        RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(id);
        if (null == roadInfo)
        {
            Debug.LogWarning("Build Road Can't Find Road Information  " + id);
            return null;
        }

        float length = 0;

        // Root and inner mover both come from the pool keyed by the empty prefab's tag, with a new
        // instance as fallback. The root is reset to the origin with no parent, so content placed
        // in world space reads as road-local.
        GameObject rootObj = PrefabInterface.m_pIns.m_EmptyObj;
        GameObject emptyObj = SceneManager.m_pIns.GetGameObj(rootObj.tag);
        if (emptyObj == null)
        {
            emptyObj = (GameObject)Instantiate(PrefabInterface.m_pIns.m_EmptyObj, 
                                                          Vector3.zero, Quaternion.identity);
        }

        emptyObj.active = true;
        emptyObj.transform.parent = null;
        emptyObj.transform.position = Vector3.zero;
        emptyObj.transform.rotation = Quaternion.identity;

        GameObject moveObj = SceneManager.m_pIns.GetGameObj(rootObj.tag);
        if (moveObj == null)
        {
            moveObj = (GameObject)Instantiate(PrefabInterface.m_pIns.m_EmptyObj,
                                                         Vector3.zero, Quaternion.identity);
        }

        moveObj.active = true;
        moveObj.transform.position = Vector3.zero;
        moveObj.transform.rotation = Quaternion.identity;
        moveObj.transform.parent = emptyObj.transform;

        List< GameObject> childList = new List<GameObject>();

        // Sections are laid end to end along local z at their running length, and a section whose
        // type has no prefab still advances it; lengths 10, 20 and 15 put sections at z 0, 10 and
        // 30.
        for (int index = 0; index < roadInfo.m_SectionList.Count; ++index)
        {
            GameObject sceneObj = PrefabInterface.m_pIns.getSceneObject(roadInfo.m_SectionList[index].m_type);

            if (null != sceneObj)
            {
                GameObject tempobj = SceneManager.m_pIns.GetGameObj(sceneObj.tag);
                if (tempobj == null)
                {
                    tempobj = (GameObject)Instantiate(sceneObj, Vector3.zero, Quaternion.identity);
                }

                tempobj.SetActiveRecursively(true);

                Transform temptrans = tempobj.transform;
                temptrans.position = Vector3.zero;
                temptrans.rotation = Quaternion.identity;
                temptrans.localScale = roadInfo.m_SectionList[index].m_localScale;

                temptrans.parent = moveObj.transform;

                Vector3 localpos = temptrans.localPosition;
                localpos.z = length;

                temptrans.localPosition = localpos;

                childList.Add(tempobj);
            }

            length += roadInfo.m_SectionList[index].m_length;
        }

        // Named before content is added: _createSceneItem reads the just-advanced m_RoadID, and
        // the name later keys RemoveMonster.
        emptyObj.name = GetRoadID();

        // Content is placed while the root sits at the origin unrotated, so world positions set by
        // these helpers become road-local once parented; the rotation and move below must follow
        // them.
        _createCoins(emptyObj, roadInfo);

        _createBlock(emptyObj, roadInfo);

        _createStuff(emptyObj, roadInfo);

        _createSceneObj(emptyObj, roadInfo);

        _createSceneItem(emptyObj, roadInfo);

        Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.up);
        emptyObj.transform.localRotation = rotation;

        emptyObj.transform.position = roadPos;

        // Monsters are created only after the road has its final rotation and position.
        MonsterManager.m_pIns.CreateRoadMonster(emptyObj, roadInfo);

        // New roads take the stored help-collider flag; DontRequireReceiver lets objects without a
        // SetHelpColliderEnable handler ignore the message.
        emptyObj.BroadcastMessage("SetHelpColliderEnable", m_bEnableHelpCollider, SendMessageOptions.DontRequireReceiver);

        return emptyObj;
    }

    /// <summary>
    /// Each block goes to z equal to its m_Depth in road space, with the prefab's own rotation;
    /// unlike coins and stuff, a pool miss is instantiated.
    /// </summary>
    void _createBlock(GameObject root,RoadInfo info)
    {
        for (int i = 0; i < info.m_RoadBlockList.Count; ++i)
        {
            GameObject rblockinfo = PrefabInterface.m_pIns.getRoadBlock(info.m_RoadBlockList[i].GetBlockID());

            GameObject roadblock = SceneManager.m_pIns.GetGameObj(rblockinfo.tag);
            if (roadblock == null)
            {
                roadblock = (GameObject)Instantiate(rblockinfo, Vector3.zero, rblockinfo.transform.localRotation);
            }
            roadblock.SetActiveRecursively(true);

            roadblock.transform.position = new Vector3(0, 0, info.m_RoadBlockList[i].m_Depth);
            roadblock.transform.rotation = rblockinfo.transform.localRotation;

            roadblock.transform.parent = root.transform;
        }
    }

    /// <summary>
    /// Create coins
    /// </summary>
    void _createCoins(GameObject root, RoadInfo info)
    {
        // Each coin-list entry gets its own group object from the empty pool; when the pool has
        // none, the entry is skipped rather than instantiated.
        for (int i = 0; i < info.m_CoinList.Count; ++i)
        {
            GameObject rootObj = PrefabInterface.m_pIns.m_EmptyObj;
            GameObject prefab = SceneManager.m_pIns.GetGameObj(rootObj.tag);
            if (prefab == null)
            {
                continue;
            }

            prefab.active = true;
            prefab.transform.position = Vector3.zero;
            prefab.transform.rotation = Quaternion.identity;

            CoinListInfo coininfo = info.m_CoinList[i].m_Info;

            if (coininfo == null)
                continue;

            // Coin j uses the prefab returned for index j and is set at m_PosList[j]; with the
            // group at the origin, that becomes its position inside the group.
            for (int j = 0; j < coininfo.m_PosList.Count; ++j)
            {
                GameObject tempcoin = PrefabInterface.m_pIns.getCoinPrefab(j);
                GameObject prefabCoin = SceneManager.m_pIns.GetGameObj(tempcoin.tag);
                if (prefabCoin == null)
                {
                    prefabCoin = (GameObject)Instantiate(tempcoin, coininfo.m_PosList[j], tempcoin.transform.localRotation);
                }
                prefabCoin.active = true;
                prefabCoin.transform.position = coininfo.m_PosList[j];
                prefabCoin.transform.rotation = prefabCoin.transform.localRotation;
                prefabCoin.transform.parent = prefab.transform;
                
                // Angles step 33 degrees per index: 0, 33, 66 and 99 for the first four coins.
                // This SendMessage requires a receiver, so a coin without a SetAngle handler logs
                // an error.
                float angle = j * 33;
                prefabCoin.SendMessage("SetAngle", angle);
            }

            // The group is offset by the entry's m_Pos and adjusted for the road's shape: down 0.9
            // on low roads, up 2.5 on high roads, unchanged on walls and on shapes the switch does
            // not list.
            prefab.transform.localPosition = info.m_CoinList[i].m_Pos;
            switch (info.m_shapeType)
            {
                case RoadShapeType.ROAD_LOW:
                    {
                        prefab.transform.localPosition += new Vector3(0.0f, -0.9f, 0.0f);
                    }
                    break;
                case RoadShapeType.ROAD_WALL:
                    break;
                case RoadShapeType.ROAD_HIGH:
                    {
                        prefab.transform.localPosition += new Vector3(0.0f, 2.5f, 0.0f);
                    }
                    break;
            }            
            prefab.transform.parent = root.transform;
        }
    }

    /// <summary>
    /// m_RoadStuffList holds section indexes. Each entry picks a prefab by that section's type and
    /// sits 7.5 units past the section's start, and pool misses are skipped.
    /// </summary>
    void _createStuff(GameObject root, RoadInfo info)
    {
        for (int i = 0; i < info.m_RoadStuffList.Count; ++i)
        {
            int sectionID = info.m_RoadStuffList[i];

            GameObject prefab = PrefabInterface.m_pIns.getRoadStuff(info.m_SectionList[sectionID].m_type);
            GameObject stuff = SceneManager.m_pIns.GetGameObj(prefab.tag);
            if (stuff == null)
            {
                continue;
            }
            stuff.SetActiveRecursively(true);

            float sectionPos = info.getSectionPos(sectionID);

            stuff.transform.rotation = Quaternion.identity;
            stuff.transform.position = new Vector3(0, 0, sectionPos + 7.5f);
            string key = "Random_Scene_Stuff_Angle";
            int[] randomint = { 0, 1 };
            // A draw of 1 from the {0,1} bag turns the piece 180 degrees about the up axis.
            Common.Shuffle_INT.CreateShuffleBag(key, randomint);
            int num = Common.Shuffle_INT.GetShuffle(key);
            if (num == 1)
            {
                stuff.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
            }

            stuff.transform.parent = root.transform;
        }
    }

    /// <summary>
    /// Create One Object, create all parts that combined to one object
    /// </summary>
    GameObject _createOneObj(SceneObj_ID id)
    {
        // Builds a composite from a SceneObj description: m_Num parts, each with a type, scale and
        // local position at the same index in the three arrays. Returns null for an unknown id or
        // when no pooled container is free. Parts without a prefab or a pooled instance are left
        // out, so the result may be partial or empty.
        SceneObj obj = SceneObjManager.GetSingleTon().GetSceneObj(id);
        if (obj == null)
            return null;

        GameObject objpathObj = PrefabInterface.m_pIns.m_EmptyObj;
        GameObject objpath = SceneManager.m_pIns.GetGameObj(objpathObj.tag);
        if (objpath == null)
        {
            return null;
        }

        objpath.SetActiveRecursively(true);
        objpath.transform.position = Vector3.zero;
        objpath.transform.rotation = Quaternion.identity;
        for (int i = 0; i < obj.m_Num; ++i)
        {
            GameObject objprefab = PrefabInterface.m_pIns.GetSceneObj(obj.m_TypeArray[i]);
            if (null == objprefab)
                continue;

            GameObject objgame = SceneManager.m_pIns.GetGameObj(objprefab.tag);
            if (objgame == null)
            {
                continue;
            }
            objgame.SetActiveRecursively(true);

            Transform trans = objgame.transform;
            trans.position = Vector3.zero;
            trans.rotation = Quaternion.identity;
            // Parts are parented before scale and position are set, so m_ScaleArray and m_PosArray
            // are relative to the container.
            trans.parent = objpath.transform;
            trans.localScale = obj.m_ScaleArray[i];
            trans.localPosition = obj.m_PosArray[i];
        }
        return objpath;
    }
    /// <summary>
    /// Create Some object in the begin & middle of the road
    /// </summary>
    void _createSceneObj(GameObject root, RoadInfo info)
    {
        // Section 0 gets no side scenery. For later sections, the draw from the 0-3 bag picks the
        // sides: 0 builds only the negative-x object, 3 only the positive-x one, and 1 and 2 build
        // both.
        for (int i = 1; i < info.m_SectionList.Count; ++i)
        {
            Common.Shuffle_INT.CreateShuffleBag("Random_Build_SceneObj", new int[] { 0, 1, 2, 3 });

            int buildnum = Common.Shuffle_INT.GetShuffle("Random_Build_SceneObj");

            // The side draw above is taken even for sections this check rejects.
            if (!Common.GenerateSceneObj(info.m_SectionList[i].m_type))
                continue;

            Common.Shuffle_INT.CreateShuffleBag("Random_SceneObj_ID_Generate",
                new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15});

            // The drawn number is cast straight to SceneObj_ID; an id with no SceneObj makes
            // _createOneObj return null.
            int objnum = Common.Shuffle_INT.GetShuffle("Random_SceneObj_ID_Generate");

            float sectionpos = info.getSectionPos(i);

            GameObject obj = null;

            if (buildnum != 0)
            {
                obj = _createOneObj((SceneObj_ID)(objnum));
                // A null here skips the rest of this section, including its negative-x object.
                if (null == obj)
                    continue;

                Transform trans = obj.transform;
                // Positive side: x from 6.5 to 9.5 and z from 1.5 to 7.5 past the section start,
                // plus a random yaw. Float Random.Range includes both ends; the int yaw range
                // gives -180 to 179.
                trans.position = new Vector3(5.5f + UnityEngine.Random.Range(1.0f, 4.0f),
                                    0.0f, sectionpos + 5.5f + UnityEngine.Random.Range(-4.0f, 2.0f));
                trans.localRotation = Quaternion.AngleAxis(UnityEngine.Random.Range(-180, 180), Vector3.up)
                                                * trans.localRotation;

                trans.parent = root.transform;
            }

            obj = null;
            if (buildnum != 3)
            {
                objnum = Common.Shuffle_INT.GetShuffle("Random_SceneObj_ID_Generate");

                obj = _createOneObj((SceneObj_ID)(objnum));
                if (null == obj)
                    continue;

                Transform trans = obj.transform;
                // The negative side uses x from -6.5 to -9.5 and keeps z within 4 units of the
                // section start.
                trans.position = new Vector3(-5.5f - UnityEngine.Random.Range(1.0f, 4.0f),
                                        0.0f, sectionpos + UnityEngine.Random.Range(-4.0f, 4.0f));
                trans.localRotation = Quaternion.AngleAxis(UnityEngine.Random.Range(-180, 180), Vector3.up)
                                                * trans.localRotation;

                trans.parent = root.transform;
            }
        }

        //Show Road End Scene
        Common.Shuffle_INT.CreateShuffleBag("Random_Road_End_SceneObj", new int[] { 4, 5, 8, 13 });

        // Two end pieces are drawn from ids 4, 5, 8 and 13. The first sits at x -2 to 1, y -1.5
        // and 8 to 11 units past the road length, since int Random.Range excludes its maximum.
        int roadendnum = Common.Shuffle_INT.GetShuffle("Random_Road_End_SceneObj");
        GameObject endobj = _createOneObj((SceneObj_ID)roadendnum);
        if (null == endobj)
            return;

        Transform endtrans = endobj.transform;
        endtrans.position = new Vector3(UnityEngine.Random.Range(-2, 2),
                            -1.5f, info.m_Length + UnityEngine.Random.Range(8, 12));
        endtrans.localRotation = Quaternion.AngleAxis(UnityEngine.Random.Range(-180, 180), Vector3.up)
                                * endtrans.localRotation;

        endtrans.parent = root.transform;

        // The second piece sits 6 or 7 units further in z and 6 or 7 in x: toward positive x, or
        // negative x on right roads. On a left road of length 50, a first piece at (1,-1.5,58) may
        // give (8,-1.5,64).
        int xoffset = 1;
        if (info.m_type == RoadType.ROAD_RIGHT)
        {
            xoffset = -1;
        }

        roadendnum = Common.Shuffle_INT.GetShuffle("Random_Road_End_SceneObj");

        GameObject endobj_2 = _createOneObj((SceneObj_ID)roadendnum);
        if (null == endobj_2)
            return;

        Transform endtrans_2 = endobj_2.transform;
        endtrans_2.position = endtrans.position +
                            new Vector3(xoffset * UnityEngine.Random.Range(6, 8),
                                        0.0f,
                                        UnityEngine.Random.Range(6, 8));
        endtrans_2.localRotation = Quaternion.AngleAxis(UnityEngine.Random.Range(-180, 180), Vector3.up)
                                * endtrans_2.localRotation;

        endtrans_2.parent = root.transform;
    }

    void _createSceneItem(GameObject root, RoadInfo info)
    {
        // At most one item per road, at the first item position lowered by 1.5; m_RoadID already
        // holds this road's number because BuildRoad named the road first.
        if (info.m_ItemPosList.Count <= 0 || !RoleLogic.m_pIns.BeCanCreateItem(m_RoadID))
            return;
        Common.Shuffle_INT.CreateShuffleBag("Random_Scene_Item", new int[] { 0, 1, 2 ,3});

        int num = Common.Shuffle_INT.GetShuffle("Random_Scene_Item");
        // An item is placed only if the PlayerPrefs count under its key is at least 1, and a
        // missing key reads as Common.ProfileMinusOne. A miss gets one more draw, and a second
        // miss places nothing.
        int hasNum = PlayerPrefs.GetInt(Common.ITEM_KEY_NAME[num], Common.ProfileMinusOne);

        if (hasNum < 1)
        {
            num = Common.Shuffle_INT.GetShuffle("Random_Scene_Item");
            hasNum = PlayerPrefs.GetInt(Common.ITEM_KEY_NAME[num], Common.ProfileMinusOne);
            if (hasNum < 1)
                return;
        }
        

        GameObject prefab = PrefabInterface.m_pIns.getItem(num);
        if (null == prefab)
            return;

        // A pool miss is instantiated at the same point the following lines set again.
        GameObject gameitemobj = SceneManager.m_pIns.GetGameObj(prefab.tag);
        if (gameitemobj == null)
        {
            gameitemobj = (GameObject)Instantiate(prefab, info.m_ItemPosList[0] +
                                                                       new Vector3(0.0f, -1.5f, 0.0f), Quaternion.identity);
        }

        gameitemobj.SetActiveRecursively(true);

        gameitemobj.transform.position = info.m_ItemPosList[0] + new Vector3(0.0f, -1.5f, 0.0f);
        gameitemobj.transform.rotation = Quaternion.identity;
        gameitemobj.transform.parent = root.transform;
    }

    /// <summary>
    /// Random the Next Road Type
    /// </summary>
    RoadType randomNextRoadType()
    {
        //random next shape type
        CalRoadShapeType();

        // Reseeding from the frame count resets the global UnityEngine.Random state, so the later
        // draws in this move follow from the frame number, and two calls in one frame repeat the
        // same sequence.
        UnityEngine.Random.seed = Time.frameCount;
        // Int Range(0,3) yields 0, 1 or 2 with equal weight, mapped to right, left and both-turn.
        int rand = UnityEngine.Random.Range(0, 3);

        if (rand == 0)
        {
            return RoadType.ROAD_RIGHT;
        }
        else if (rand == 1)
        {
            return RoadType.ROAD_LEFT;
        }
        else if (rand == 2)
        {
            Debug.LogWarning(" Both Turn Road");
            return RoadType.ROAD_BOTH_TURN;
        }
        
        return RoadType.ROAD_NONE;
    }
    /// <summary>
    /// Calculate Next Road(Create ) Shape Type
    /// </summary>
    void CalRoadShapeType()
    {
        // The counter first passes 3 on the fourth call and then restarts at 0, so every fourth
        // call appends a seven-entry block. The block is a transition in, three low or high roads,
        // a transition back and two walls.
        m_ShapeNum++;
        if (m_ShapeNum > 3)
        {
            m_ShapeNum = 0;
            // The bag holds only 0 and 1, so each refill appends either the low block or the high
            // block.
            Common.Shuffle_INT.CreateShuffleBag("SceneBuilder_Shape_Random", new int[] {0, 1});
            int random = Common.Shuffle_INT.GetShuffle("SceneBuilder_Shape_Random");
            if (random == 0)
            {//low
                m_QueueShape.Enqueue(RoadShapeType.ROAD_WALL_TO_LOW);
                m_QueueShape.Enqueue(RoadShapeType.ROAD_LOW);
                m_QueueShape.Enqueue(RoadShapeType.ROAD_LOW);
                m_QueueShape.Enqueue(RoadShapeType.ROAD_LOW);
                m_QueueShape.Enqueue(RoadShapeType.ROAD_LOW_TO_WALL);
                m_QueueShape.Enqueue(RoadShapeType.ROAD_WALL);
                m_QueueShape.Enqueue(RoadShapeType.ROAD_WALL);
            }
            else if (random == 1)
            {//high
                m_QueueShape.Enqueue(RoadShapeType.ROAD_WALL_TO_HIGH);
                m_QueueShape.Enqueue(RoadShapeType.ROAD_HIGH);
                m_QueueShape.Enqueue(RoadShapeType.ROAD_HIGH);
                m_QueueShape.Enqueue(RoadShapeType.ROAD_HIGH);
                m_QueueShape.Enqueue(RoadShapeType.ROAD_HIGH_TO_WALL);
                m_QueueShape.Enqueue(RoadShapeType.ROAD_WALL);
                m_QueueShape.Enqueue(RoadShapeType.ROAD_WALL);
            }
            else
            {//No Inter-conversion
            }
        }
    }
    public void EnableHelpCollider(bool able)
    {
        // The stored flag carries to roads built later; the three live roads are updated now,
        // while roads already waiting in the removal lists are not.
        m_bEnableHelpCollider = able;
        if (null != m_CurrentRoad.m_Obj)
            m_CurrentRoad.m_Obj.BroadcastMessage("SetHelpColliderEnable", able, SendMessageOptions.DontRequireReceiver);
        if (null != m_NextLeftRoad.m_Obj)
            m_NextLeftRoad.m_Obj.BroadcastMessage("SetHelpColliderEnable", able, SendMessageOptions.DontRequireReceiver);
        if (null != m_NextRightRoad.m_Obj)
            m_NextRightRoad.m_Obj.BroadcastMessage("SetHelpColliderEnable", able, SendMessageOptions.DontRequireReceiver);
    }

    public CreateRoadInfo GetCurrentRoad()
    {
        return m_CurrentRoad;
    }

    public void ClearAllRoads()
    {
        // Recycles the pending, current and exit roads through GameObjectList and clears the
        // monster cache. Reset then restarts names at ROAD1 and restores the shape queue and spawn
        // percentages.
        for (int i = 0; i < m_LastObjList.Count; ++i)
        {         
            if (null == m_LastObjList[i])
                continue;

            MonsterManager.m_pIns.RemoveMonster(m_LastObjList[i].name);
            GameObjectList(m_LastObjList[i]);
        }

        for (int i = 0; i < m_DestroyObjList.Count; ++i)
        {
            if (null == m_DestroyObjList[i])
                continue;


            MonsterManager.m_pIns.RemoveMonster(m_DestroyObjList[i].name);
            GameObjectList(m_DestroyObjList[i]);
        }

        m_LastObjList.Clear();
        m_DestroyObjList.Clear();

        if (null != m_CurrentRoad.m_Obj)
        {
            MonsterManager.m_pIns.RemoveMonster(m_CurrentRoad.m_Obj.name);
            GameObjectList(m_CurrentRoad.m_Obj);
        }

        if (null != m_NextLeftRoad.m_Obj)
        {
            MonsterManager.m_pIns.RemoveMonster(m_NextLeftRoad.m_Obj.name);
            GameObjectList(m_NextLeftRoad.m_Obj);
        }

        if (null != m_NextRightRoad.m_Obj)
        {
            MonsterManager.m_pIns.RemoveMonster(m_NextRightRoad.m_Obj.name);
            GameObjectList(m_NextRightRoad.m_Obj);
        }

        //clear monster cache
        MonsterManager.m_pIns.Clear();

        Reset();
    }

    public void ResetCurrentRoadMonster()
    {
        // Looks up data by the current road's id, so after a move this targets the road just
        // entered rather than the one left behind.
        RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(m_CurrentRoad.m_ID);
        MonsterManager.m_pIns.RespawnRoadMonster(m_CurrentRoad.m_Obj, roadInfo);
    }
}
