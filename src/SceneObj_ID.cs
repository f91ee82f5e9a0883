/*
 * Names fifteen scene object variants numbered from 1, each one more than the last, so
 * LIGHTHOUSE_1 is 15.
 */
using UnityEngine;

public enum SceneObj_ID
{
    TREE_SMALL_1 = 1,
    TREE_MIDDLE_1,
    TREE_LARGE_1,
    TREE_LARGE_2,
    TREE_LARGE_3,
    STONE_SMALL_1,
    STONE_MIDDLE_1,
    STONE_LARGE_1,
    STONE_LARGE_2,
    TORCH_SMALL_1,
    TORCH_MIDDLE_1,
    BIRD_1,
    CRYSTAL_1,
    FLAG_1,
    LIGHTHOUSE_1,
}
