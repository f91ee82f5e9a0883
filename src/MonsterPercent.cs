/*
 * Keeps per-monster-type spawn chances and per-step chance changes as serialized lists. The
 * constructor sets m_pIns and creates the working lists. Awake copies the starting chances and
 * works out, for each type, how many delta steps it takes for its chance to reach 0 or 100, and
 * keeps the smallest count in minnum. Update checks on every frame that the lists line up with
 * PrefabInterface.m_pIns.m_MonsterArray, that each value is in range, that the chances sum to 100
 * and that the deltas sum to 0. It only logs problems and changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;


public class MonsterPercent : MonoBehaviour {
    public static MonsterPercent m_pIns = null;

    public List<GameObject> m_MonsterTypeList;
    public List<float> m_MonsterTypePercentList;
    public List<float> m_MonsterTypeDeltaPercentList;
    public List<float> m_MonsterTypePercentTempList;
    public List<int> m_NumList;

    public int minnum;

	/// <summary>
	/// Creating the temp and count lists here lets Awake call Add on them right away.
	/// </summary>
	public MonsterPercent()
    {
        m_pIns = this;
        m_MonsterTypePercentTempList =  new List<float>();
        m_NumList = new List<int>();
    }


    public float m_DeltaDistance = 5000.0f;    //多4次蜜蜂出现一次狮子
    public float m_FirstDistance = 3000.0f;  //刚开始，100-3000，蜜蜂都是默认出现



	void Awake () {

        //只能执行一次
        for (int i = 0; i < m_MonsterTypePercentList.Count; i++)
        {
            m_MonsterTypePercentTempList.Add(0);
            m_MonsterTypePercentTempList[i] = m_MonsterTypePercentList[i];

            m_NumList.Add(0);
            // Examples: chance 60 with delta -10 gives 60 / 10 = 6 steps to reach 0. Chance 40
            // with delta +15 gives (100 - 40) / 15 = 4 steps to reach 100, truncated toward zero.
            if (m_MonsterTypeDeltaPercentList[i] < 0)
            {
                m_NumList[i] = (int)(m_MonsterTypePercentList[i] / Mathf.Abs(m_MonsterTypeDeltaPercentList[i]));
            }
            else
            {
                 // A zero delta never changes the chance, so it puts no bound on the steps.
                 m_NumList[i] = m_MonsterTypeDeltaPercentList[i] == 0 ? int.MaxValue : (int)((100.0f - m_MonsterTypePercentList[i]) / m_MonsterTypeDeltaPercentList[i]);
            }
        }
        // Sorting drops the link between each count and its monster type, so minnum is only the
        // smallest count. The list needs at least one entry, or index 0 is out of range.
        m_NumList.Sort();
        minnum = m_NumList[0];
	}
	void Start () {
    }
	void Update () {
        // The three counts must match before any values are checked.
        if (m_MonsterTypeList.Count == m_MonsterTypePercentList.Count && 
            m_MonsterTypeList.Count == m_MonsterTypeDeltaPercentList.Count && 
            m_MonsterTypeList.Count == PrefabInterface.m_pIns.m_MonsterArray.Length)
        {
            float percent = 0;
            float deltapercent = 0;
            for (int i = 0; i < m_MonsterTypePercentList.Count; i++)
            {
                if (m_MonsterTypePercentList[i] <= 100 &&
                    m_MonsterTypePercentList[i] >= 0)
                {
                    percent += m_MonsterTypePercentList[i];
                }
                else
                {
                    Debug.Log("概率应该在0至100之间");
                }
                if (m_MonsterTypeDeltaPercentList[i] <= 100 &&
                    m_MonsterTypeDeltaPercentList[i] >= -100)
                {
                    deltapercent += m_MonsterTypeDeltaPercentList[i];
                }
                else
                {
                    Debug.Log("delta概率应该在正常之间");
                }
            }
            if (percent != 100)
            {
                Debug.Log("概率之和不是100！");
            }
            if (deltapercent != 0)
            {
                Debug.Log("delta概率之和不是0！");
            }
        }
        else
        {
            Debug.Log("个数不一致，没有一一对应");
            // With mismatched counts the value checks are skipped for that frame.
            return;
        }
    }
}
