using UnityEngine;

/// <summary>
/// Numbering starts at 1, so zero is not a defined state and can flag an unset slot.
/// </summary>
public enum SLOT_STATE
{
    STAY = 1,
    FAST,
    SLOW,
}
