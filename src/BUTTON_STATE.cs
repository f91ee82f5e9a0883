using UnityEngine;

/// <summary>
/// States handed to UIRadioBtn.SetState as ints.
/// </summary>
public enum BUTTON_STATE
{
    NORMAL,
    ACTIVE,
}
