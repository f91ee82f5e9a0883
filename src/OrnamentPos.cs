using UnityEngine;

/// <summary>
/// A wall ornament's place on a road (RoadInfo.m_OrnamentPosList); no road defines one yet.
/// </summary>
public class OrnamentPos
{
}
