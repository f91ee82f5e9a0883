/*
 * Names five tutorial states numbered 0 to 4, so DISACTIVE is the default.
 */
using UnityEngine;

public enum TUTORIAL_STATE
{
    DISACTIVE,
    PREPARE,
    DOING,
    FAILD,
    FINISH,
}
