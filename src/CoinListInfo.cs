using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The coin positions of one coin line pattern, relative to where the line is placed. ID_01 is a
/// straight run and ID_02 a gentle rise and fall, both COIN_INTERVAL apart; ID_03 is the jump arc
/// over a block that stands 3 units ahead (jump height 3). The patterns are symmetric in x, so the
/// mirrored right-hand roads use them unchanged.
/// </summary>
public class CoinListInfo
{
    public static int COIN_NUM = 5;
    public static float JUMP_HEIGHT = 3.0f;
    public static float BLOCK_AHEAD = 3.0f;

    public CoinListID m_ID;
    public List<Vector3> m_PosList;

    public CoinListInfo(CoinListID id)
    {
        m_ID = id;
        m_PosList = new List<Vector3>();
        for (int i = 0; i < COIN_NUM; ++i)
        {
            float z = i * Common.COIN_INTERVAL;
            float y = 0.0f;
            if (id == CoinListID.COINLIST_ID_02)
            {
                y = Mathf.Sin(Mathf.PI * i / (COIN_NUM - 1));
            }
            else if (id == CoinListID.COINLIST_ID_03)
            {
                float t = (z - BLOCK_AHEAD) / BLOCK_AHEAD;
                y = JUMP_HEIGHT * (1.0f - t * t);
            }
            m_PosList.Add(new Vector3(0, y, z));
        }
    }
}
