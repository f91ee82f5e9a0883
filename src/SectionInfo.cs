using UnityEngine;

/// <summary>
/// One track section, laid along its local z from 0 to m_length. On a turning section the next
/// road starts at m_leftTurnPos or m_rightTurnPos, the turn is taken between m_turnMin and m_turnMax,
/// and m_turnPoint is its middle. Right-hand variants share the left prefab, mirrored by m_localScale.
/// </summary>
public class SectionInfo
{
    public SectionType m_type;
    public float m_length;
    public Vector3 m_turnPoint;
    public Vector3 m_leftTurnPos;
    public Vector3 m_rightTurnPos;
    public Vector3 m_turnMin;
    public Vector3 m_turnMax;
    public Vector3 m_localScale;
    //转弯区域中点向回调整的距离
    public float ADJUST_MAX = 0.0f;

    public SectionInfo(SectionType type, float length)
    {
        m_type = type;
        m_length = length;
        m_turnPoint = Vector3.zero;
        m_leftTurnPos = new Vector3(0, 0, length);
        m_rightTurnPos = new Vector3(0, 0, length);
        m_turnMin = Vector3.zero;
        m_turnMax = Vector3.zero;
        m_localScale = Vector3.one;
    }
}
