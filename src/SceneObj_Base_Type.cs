/*
 * Names eight scene object kinds, numbered from 1, so OBJ_LIGHTHOUSE is 8.
 */
using UnityEngine;

public enum SceneObj_Base_Type
{
    OBJ_BIRD = 1,
    OBJ_TORCH,
    OBJ_STONE1,
    OBJ_STONE2,
    OBJ_TREE,
    OBJ_CRYSTAL,
    OBJ_FLAG,
    OBJ_LIGHTHOUSE,
}
