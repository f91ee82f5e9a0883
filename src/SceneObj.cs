using UnityEngine;

/// <summary>
/// A piece of scenery made of m_Num base objects, each with its own scale and offset.
/// </summary>
public class SceneObj
{
    public int m_Num;
    public SceneObj_Base_Type[] m_TypeArray;
    public Vector3[] m_ScaleArray;
    public Vector3[] m_PosArray;

    public SceneObj(SceneObj_Base_Type[] types, Vector3[] scales, Vector3[] positions)
    {
        m_Num = types.Length;
        m_TypeArray = types;
        m_ScaleArray = scales;
        m_PosArray = positions;
    }
}
