/*
 * Builds a fixed table of scenery compositions once, on the first GetSingleTon call, and hands out
 * the shared SceneObj instances by id. Each entry lists base types with a matching scale and
 * offset for each piece; One builds a single piece at the origin with a uniform scale. The first
 * piece of every composition is at the origin, and the others are offset from it in the
 * composition's own units.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One composition of base objects (torch, bird, stones, tree, crystal, flag, lighthouse) for each
/// SceneObj_ID.
/// </summary>
public class SceneObjManager
{
    SceneObjManager()
    {
        m_SceneObjMap = new Dictionary<SceneObj_ID, SceneObj>();

        Add(SceneObj_ID.TREE_SMALL_1, One(SceneObj_Base_Type.OBJ_TREE, 0.6f));
        Add(SceneObj_ID.TREE_MIDDLE_1, One(SceneObj_Base_Type.OBJ_TREE, 1.0f));
        Add(SceneObj_ID.TREE_LARGE_1, One(SceneObj_Base_Type.OBJ_TREE, 1.5f));
        // The second tree is at default scale, 1.5 to the side and 1 ahead of the large one.
        Add(SceneObj_ID.TREE_LARGE_2, new SceneObj(
            new SceneObj_Base_Type[] { SceneObj_Base_Type.OBJ_TREE, SceneObj_Base_Type.OBJ_TREE },
            new Vector3[] { Vector3.one * 1.5f, Vector3.one },
            new Vector3[] { Vector3.zero, new Vector3(1.5f, 0, 1.0f) }));
        Add(SceneObj_ID.TREE_LARGE_3, new SceneObj(
            new SceneObj_Base_Type[] { SceneObj_Base_Type.OBJ_TREE, SceneObj_Base_Type.OBJ_TREE, SceneObj_Base_Type.OBJ_TREE },
            new Vector3[] { Vector3.one * 1.5f, Vector3.one, Vector3.one * 0.6f },
            new Vector3[] { Vector3.zero, new Vector3(1.5f, 0, 1.0f), new Vector3(-1.0f, 0, 1.5f) }));
        Add(SceneObj_ID.STONE_SMALL_1, One(SceneObj_Base_Type.OBJ_STONE1, 0.6f));
        Add(SceneObj_ID.STONE_MIDDLE_1, new SceneObj(
            new SceneObj_Base_Type[] { SceneObj_Base_Type.OBJ_STONE1, SceneObj_Base_Type.OBJ_STONE2 },
            new Vector3[] { Vector3.one, Vector3.one * 0.6f },
            new Vector3[] { Vector3.zero, new Vector3(1.0f, 0, 0.5f) }));
        Add(SceneObj_ID.STONE_LARGE_1, One(SceneObj_Base_Type.OBJ_STONE2, 1.5f));
        Add(SceneObj_ID.STONE_LARGE_2, new SceneObj(
            new SceneObj_Base_Type[] { SceneObj_Base_Type.OBJ_STONE1, SceneObj_Base_Type.OBJ_STONE2 },
            new Vector3[] { Vector3.one * 1.5f, Vector3.one * 1.2f },
            new Vector3[] { Vector3.zero, new Vector3(1.5f, 0, -1.0f) }));
        Add(SceneObj_ID.TORCH_SMALL_1, One(SceneObj_Base_Type.OBJ_TORCH, 0.8f));
        Add(SceneObj_ID.TORCH_MIDDLE_1, new SceneObj(
            new SceneObj_Base_Type[] { SceneObj_Base_Type.OBJ_TORCH, SceneObj_Base_Type.OBJ_TORCH },
            new Vector3[] { Vector3.one, Vector3.one },
            new Vector3[] { Vector3.zero, new Vector3(0, 0, 2.0f) }));
        // Built by hand because One always puts its piece at the origin; the bird floats 4 units
        // up.
        Add(SceneObj_ID.BIRD_1, new SceneObj(
            new SceneObj_Base_Type[] { SceneObj_Base_Type.OBJ_BIRD },
            new Vector3[] { Vector3.one },
            new Vector3[] { new Vector3(0, 4.0f, 0) }));
        Add(SceneObj_ID.CRYSTAL_1, One(SceneObj_Base_Type.OBJ_CRYSTAL, 1.0f));
        Add(SceneObj_ID.FLAG_1, One(SceneObj_Base_Type.OBJ_FLAG, 1.0f));
        Add(SceneObj_ID.LIGHTHOUSE_1, One(SceneObj_Base_Type.OBJ_LIGHTHOUSE, 1.0f));
    }

    private static SceneObjManager m_pInstance = null;
    /// <summary>
    /// Created lazily and without a lock; every caller gets the same SceneObj objects, so changing
    /// their arrays changes them for all later users.
    /// </summary>
    public static SceneObjManager GetSingleTon()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new SceneObjManager();
        }
        return m_pInstance;
    }

    static SceneObj One(SceneObj_Base_Type type, float scale)
    {
        // Arrays of length one, so m_Num is 1.
        return new SceneObj(new SceneObj_Base_Type[] { type }, new Vector3[] { Vector3.one * scale }, new Vector3[] { Vector3.zero });
    }

    void Add(SceneObj_ID id, SceneObj obj)
    {
        // Dictionary.Add throws on an id registered twice, which would fail the constructor.
        m_SceneObjMap.Add(id, obj);
    }

    /// <summary>
    /// Returns null for an id with no composition.
    /// </summary>
    public SceneObj GetSceneObj(SceneObj_ID id)
    {
        // Only the ids added in the constructor are found.
        if (!m_SceneObjMap.ContainsKey(id))
        {
            return null;
        }
        return m_SceneObjMap[id];
    }

    Dictionary<SceneObj_ID, SceneObj> m_SceneObjMap;
}
