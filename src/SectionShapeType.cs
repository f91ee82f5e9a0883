/*
 * Names three section shapes numbered from 1, so LOW is 3.
 */
using UnityEngine;

public enum SectionShapeType 
{
    /// <summary>
    /// Starting at 1 means the default value 0 matches no named shape.
    /// </summary>
    WALL = 1,
    HIGH,
    LOW,
}
