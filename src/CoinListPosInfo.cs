using UnityEngine;

/// <summary>
/// A coin line on a road piece: which pattern, and where along the piece it starts.
/// </summary>
public class CoinListPosInfo
{
    public Vector3 m_Pos;
    public CoinListInfo m_Info;

    public CoinListPosInfo(CoinListID id, Vector3 pos)
    {
        m_Pos = pos;
        m_Info = new CoinListInfo(id);
    }
}
