using UnityEngine;

/// <summary>
/// An obstacle on a road piece, m_Depth units along the piece from its start.
/// </summary>
public class RoadBlock
{
    private BlockID m_ID;
    public float m_Depth;

    public RoadBlock(BlockID id, int depth, int offset, SectionShapeType shape)
    {
        m_ID = id;
        m_Depth = depth;
    }

    public BlockID GetBlockID()
    {
        return m_ID;
    }
}
