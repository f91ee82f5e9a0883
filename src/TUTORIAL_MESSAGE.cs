/*
 * Names five tutorial messages numbered 0 to 4, so SHOW_TIP_UP is the default.
 */
using UnityEngine;

public enum TUTORIAL_MESSAGE
{
    SHOW_TIP_UP,
    SHOW_TIP_LEFT,
    SHOW_TIP_RIGHT,
    HERO_DIE,
    DEATH_DIE,
}
