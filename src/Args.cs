using UnityEngine;

/// <summary>
/// Row indexes of Common.SLOTMACHINE. Row 0 is the boost-ahead dash distance.
/// </summary>
public enum Args
{
    ARGS_TIMER = 0,
}
