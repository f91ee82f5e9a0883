/*
 * Pairs a road GameObject with its RoadID; Destroy removes the object from the scene, while Clear
 * only forgets it.
 */
using UnityEngine;

public class CreateRoadInfo {

    public GameObject m_Obj;
    public RoadID m_ID;

	public CreateRoadInfo () {
		Clear();
	}

    public void Destroy() 
    {
        if (null != m_Obj) {
            GameObject.Destroy(m_Obj);
        }

        m_Obj = null;
        m_ID = RoadID.RoadID_None;
    }

    public void Clear() 
    {
        m_Obj = null;
        m_ID = RoadID.RoadID_None;
    }

    /// <summary>
    /// Shares the same GameObject reference, so destroying either copy destroys it for both.
    /// </summary>
    public void Copy(CreateRoadInfo info) 
    {
        m_ID = info.m_ID;
        m_Obj = info.m_Obj;
    }
}
