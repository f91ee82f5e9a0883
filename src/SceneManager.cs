/*
 * Pools scene objects. Start clones a set number of each prefab held by PrefabInterface,
 * deactivates every clone, parks it at m_InitPos under one "Root" object, and files it in a list
 * keyed by the prefab's tag. GetGameObj hands out a pooled clone for a tag, and RecycleGameObject
 * deactivates a clone and puts it back. Because the key is the tag, every pooled prefab needs a
 * distinct tag: Dictionary.Add throws on a repeat, and that stops the rest of Start. Start relies
 * on PrefabInterface.m_pIns, which is set in that component's Awake.
 */
using UnityEngine;
using System.Collections.Generic;
public class SceneManager : MonoBehaviour {
    private GameObject m_Root              = null;

    /// <summary>
    /// Off-stage spot where pooled and recycled objects wait. Clones of the empty object are
    /// created at the origin instead.
    /// </summary>
    public Vector3 m_InitPos               = new Vector3(1000, 1000, 1000);
    public Dictionary<string, List<GameObject>> m_GameObjDic = new Dictionary<string, List<GameObject>>();
    public int m_MaxEmptyGameObjNum = 100;
    /// <summary>
    /// Entry i is the clone count for m_SectionPrefabArray[i], and each array's length sets how
    /// many source slots are pooled. The same pairing holds for the ornament, block, stuff, item
    /// and coin counts below.
    /// </summary>
    public int[] m_MaxSectionNum    = new int[12] { 50, 6, 6, 4, 4, 50, 4, 4, 50, 4, 4 ,4};
    public int[] m_MaxOrnamentNum   = new int[8] { 20, 20, 20, 20, 20, 20, 20, 20 };
    public int[] m_MaxBlockNum      = new int[6] { 2, 2, 3, 4, 4, 3 };
    public int[] m_MaxStuffNum      = new int[6] { 6, 6, 6, 6, 6, 6 };
    public int[] m_MaxItemNum       = new int[4] { 2, 2, 2, 2 };
    /// <summary>
    /// Coin slot 0 gets 100 clones and each higher tier gets 24.
    /// </summary>
    public int[] MaxCoinNum         = new int[] { 100, 24, 24, 24, 24 };
    
    public static SceneManager m_pIns = null;
    // Use this for initialization
	void Awake () 
    {
        m_pIns = this;
	}
	void Start () 
    {
        // The root is a separate instance of the empty prefab and is not part of the empty-object
        // pool.
        m_Root = (GameObject)Instantiate(PrefabInterface.m_pIns.m_EmptyObj, Vector3.zero, Quaternion.identity);
        m_Root.name = "Root";
        // Each Create step adds one list per prefab to m_GameObjDic; a tag already added by an
        // earlier step makes Add throw.
        CreateEmptyGameObj();
        CreateSection();
        CreateOrnament();
        CreateBlock();
        CreateStuff();
        CreateItem();
        CreateCoin();
	}
    private void CreateEmptyGameObj()
    {
        List<GameObject> Objlist = new List<GameObject>();
        GameObject eObj = PrefabInterface.m_pIns.m_EmptyObj;
        for (int i = 0; i < m_MaxEmptyGameObjNum; i++)
        {
            GameObject inObj = (GameObject)GameObject.Instantiate(eObj, Vector3.zero, Quaternion.identity);
            inObj.SetActiveRecursively(false);
            inObj.transform.parent = m_Root.transform;
            Objlist.Add(inObj);
        }
        m_GameObjDic.Add(eObj.tag, Objlist);

    }
    private void CreateOrnament()
    {
        for (int i = 0; i < m_MaxOrnamentNum.Length; i++)
        {
            List<GameObject> Objlist = new List<GameObject>();
            GameObject eObj = PrefabInterface.m_pIns.m_OrnamentArray[i];
            for (int j = 0; j < m_MaxOrnamentNum[i]; j++)
            {
                GameObject inObj = (GameObject)GameObject.Instantiate(eObj, m_InitPos, Quaternion.identity);
                inObj.SetActiveRecursively(false);
                inObj.transform.parent = m_Root.transform;
                Objlist.Add(inObj);
            }
            m_GameObjDic.Add(eObj.tag, Objlist);
        }
       
    }
    private void CreateBlock()
    {
        for (int i = 0; i < m_MaxBlockNum.Length; i++)
        {
            List<GameObject> Objlist = new List<GameObject>();
            GameObject eObj = PrefabInterface.m_pIns.m_BlockList[i];
            for (int j = 0; j < m_MaxBlockNum[i]; j++)
            {
                GameObject inObj = (GameObject)GameObject.Instantiate(eObj, m_InitPos, Quaternion.identity);
                inObj.SetActiveRecursively(false);
                inObj.transform.parent = m_Root.transform;
                Objlist.Add(inObj);
            }
            m_GameObjDic.Add(eObj.tag, Objlist);
        }
    }
    private void CreateStuff()
    {
        for (int i = 0; i < m_MaxStuffNum.Length; i++)
        {
            List<GameObject> Objlist = new List<GameObject>();
            GameObject eObj = PrefabInterface.m_pIns.m_StuffList[i];
            for (int j = 0; j < m_MaxStuffNum[i]; j++)
            {
                GameObject inObj = (GameObject)GameObject.Instantiate(eObj, m_InitPos, Quaternion.identity);
                inObj.SetActiveRecursively(false);
                inObj.transform.parent = m_Root.transform;
                Objlist.Add(inObj);
            }
            m_GameObjDic.Add(eObj.tag, Objlist);
            
        }

    }
    private void CreateItem()
    {
        for (int i = 0; i < m_MaxItemNum.Length; i++)
        {
            List<GameObject> Objlist = new List<GameObject>();
            GameObject eObj = PrefabInterface.m_pIns.m_Item[i];
            for (int j = 0; j < m_MaxItemNum[i]; j++)
            {
                GameObject inObj = (GameObject)GameObject.Instantiate(eObj, m_InitPos, Quaternion.identity);
                inObj.SetActiveRecursively(false);
                inObj.transform.parent = m_Root.transform;
                Objlist.Add(inObj);
            }
            m_GameObjDic.Add(eObj.tag, Objlist);
        }
    }


    private void CreateSection()
    {
        for (int i = 0; i < m_MaxSectionNum.Length; i++)
        {
            List<GameObject> Objlist = new List<GameObject>();
            GameObject eObj = PrefabInterface.m_pIns.m_SectionPrefabArray[i];
            for (int j = 0; j < m_MaxSectionNum[i]; j++)
            {
                GameObject inObj = (GameObject)GameObject.Instantiate(eObj, m_InitPos, Quaternion.identity);
                inObj.SetActiveRecursively(false);
                inObj.transform.parent = m_Root.transform;
                Objlist.Add(inObj);
            }
            m_GameObjDic.Add(eObj.tag, Objlist);
        }
  
    }
    private void CreateCoin()
    {
        for (int i = 0; i < MaxCoinNum.Length; i++)
        {
            List<GameObject> Objlist = new List<GameObject>();
            GameObject eObj = PrefabInterface.m_pIns.m_CoinArray[i];
            for (int j = 0; j < MaxCoinNum[i]; j++)
            {
                // Coins keep the prefab's local rotation, while the other pools use the identity
                // rotation.
                GameObject inObj = (GameObject)GameObject.Instantiate(eObj, m_InitPos, eObj.transform.localRotation);
                inObj.SetActiveRecursively(false);
                inObj.transform.parent = m_Root.transform;
                Objlist.Add(inObj);
            }
            m_GameObjDic.Add(eObj.tag, Objlist);
        }
        
    }

    /// <summary>
    /// Takes the last clone in the list for the tag and removes it from the pool. An exhausted list
    /// returns null rather than creating more, and a tag that was never pooled throws from the
    /// dictionary indexer. The returned object is still inactive and parented under Root.
    /// </summary>
    public GameObject GetGameObj(string gameobjtag)
    {
        if (m_GameObjDic[gameobjtag].Count > 0)
        {
            GameObject inObj = m_GameObjDic[gameobjtag][m_GameObjDic[gameobjtag].Count - 1];
            m_GameObjDic[gameobjtag].Remove(inObj);
            return inObj;
        }
        return null;
        

        
    }
    /// <summary>
    /// Deactivates the object, moves it back to m_InitPos under Root, and appends it to its tag's
    /// list, where the next GetGameObj for that tag will hand it out first. The object's tag must
    /// be one of the pooled keys, or the indexer throws.
    /// </summary>
    public void RecycleGameObject(GameObject gameObj)
    {
        gameObj.SetActiveRecursively(false);
        gameObj.transform.position = m_InitPos;
        gameObj.transform.parent = m_Root.transform;

        m_GameObjDic[gameObj.tag].Add(gameObj);
    }

    /// <summary>
    /// Logs the key and name of every pooled object at error level.
    /// </summary>
    private void LookIntoDic()
    {
        foreach (var item in m_GameObjDic)
        {
            List<GameObject> nowList = item.Value;
            for (int i = 0; i < nowList.Count; i++)
            {
                Debug.LogError(item.Key + " \t" + nowList[i].name);
            }
            
        }
    }
}
