/*
 * Builds every section description once, on the first GetSingleton call, and returns the shared
 * SectionInfo by type. Add creates each info with its length, mirrors the right-hand variants by a
 * negative x scale, and for the turning types overwrites the turn window and both exit points.
 * Other types keep the SectionInfo defaults, with both exits at their end, such as 5 for a link.
 * Changing a returned SectionInfo changes it for every later caller.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one SectionInfo per SectionType. Complete, broken and turning sections are 15 long, links
/// 5 and big broken sections 10. A turn is taken 7.5 to 12.5 into the turning section, and the
/// next road starts at its middle, 10, so that the runner lands on the next road's centre line.
/// </summary>
public class SectionFactory
{
    public static float SECTION_LENGTH = 15.0f;
    public static float LINK_LENGTH = 5.0f;
    public static float BIG_BROKEN_LENGTH = 10.0f;
    public static float TURN_CENTER = 10.0f;
    /// <summary>
    /// Window: 10 - 2.5 = 7.5 to 10 + 2.5 = 12.5.
    /// </summary>
    public static float TURN_HALF_WIDTH = 2.5f;

    SectionFactory()
    {
        m_SectionMap = new Dictionary<SectionType, SectionInfo>();

        Add(SectionType.SECTION_NORMAL_COMPLETE, SECTION_LENGTH, false);
        Add(SectionType.SECTION_NORMAL_LEFT_BROKEN, SECTION_LENGTH, false);
        // True mirrors the left-hand prefab; slopes, links and both-way turns are never mirrored.
        Add(SectionType.SECTION_NORMAL_RIGHT_BROKEN, SECTION_LENGTH, true);
        Add(SectionType.SECTION_NORMAL_LEFT_TURNING, SECTION_LENGTH, false);
        Add(SectionType.SECTION_NORMAL_RIGHT_TURNING, SECTION_LENGTH, true);
        Add(SectionType.SECTION_NORMAL_BOTH_TURNING, SECTION_LENGTH, false);
        Add(SectionType.SECTION_NORMAL_LINK, LINK_LENGTH, false);

        Add(SectionType.SECTION_HIGH_COMPLETE, SECTION_LENGTH, false);
        Add(SectionType.SECTION_HIGH_LEFT_TURNING, SECTION_LENGTH, false);
        Add(SectionType.SECTION_HIGH_RIGHT_TURNING, SECTION_LENGTH, true);
        Add(SectionType.SECTION_HIGH_BOTH_TURNING, SECTION_LENGTH, false);
        Add(SectionType.SECTION_HIGH_LINK, LINK_LENGTH, false);
        Add(SectionType.SECTION_HIGH_SLOPE, SECTION_LENGTH, false);

        Add(SectionType.SECTION_LOW_COMPLETE, SECTION_LENGTH, false);
        Add(SectionType.SECTION_LOW_LEFT_TURNING, SECTION_LENGTH, false);
        Add(SectionType.SECTION_LOW_RIGHT_TURNING, SECTION_LENGTH, true);
        Add(SectionType.SECTION_LOW_BOTH_TURNING, SECTION_LENGTH, false);
        Add(SectionType.SECTION_LOW_LINK, LINK_LENGTH, false);
        Add(SectionType.SECTION_LOW_SLOPE, SECTION_LENGTH, false);

        Add(SectionType.SECTION_NORMAL_LEFT_BIG_BROKEN, BIG_BROKEN_LENGTH, false);
        Add(SectionType.SECTION_NORMAL_RIGHT_BIG_BROKEN, BIG_BROKEN_LENGTH, true);
    }

    private static SectionFactory m_pInstance = null;
    public static SectionFactory GetSingleton()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new SectionFactory();
        }
        return m_pInstance;
    }

    void Add(SectionType type, float length, bool mirror)
    {
        SectionInfo info = new SectionInfo(type, length);
        if (mirror)
        {
            // Only x is flipped, so lengths and z positions stay the same for both sides.
            info.m_localScale = new Vector3(-1, 1, 1);
        }
        if (BTurning(type))
        {
            // All turn points lie on the centre line (x 0), so mirroring leaves them unchanged.
            info.m_turnPoint = new Vector3(0, 0, TURN_CENTER);
            info.m_turnMin = new Vector3(0, 0, TURN_CENTER - TURN_HALF_WIDTH);
            info.m_turnMax = new Vector3(0, 0, TURN_CENTER + TURN_HALF_WIDTH);
            // On a turning section both exits are at 10, not at its end, 15.
            info.m_leftTurnPos = new Vector3(0, 0, TURN_CENTER);
            info.m_rightTurnPos = new Vector3(0, 0, TURN_CENTER);
        }
        // Adding a type twice throws in the constructor.
        m_SectionMap.Add(type, info);
    }

    /// <summary>
    /// Nine types turn, three for each height; slopes and links are not among them.
    /// </summary>
    static bool BTurning(SectionType type)
    {
        switch (type)
        {
            case SectionType.SECTION_NORMAL_LEFT_TURNING:
            case SectionType.SECTION_NORMAL_RIGHT_TURNING:
            case SectionType.SECTION_NORMAL_BOTH_TURNING:
            case SectionType.SECTION_HIGH_LEFT_TURNING:
            case SectionType.SECTION_HIGH_RIGHT_TURNING:
            case SectionType.SECTION_HIGH_BOTH_TURNING:
            case SectionType.SECTION_LOW_LEFT_TURNING:
            case SectionType.SECTION_LOW_RIGHT_TURNING:
            case SectionType.SECTION_LOW_BOTH_TURNING:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns null for a type with no section, such as SECTION_NONE.
    /// </summary>
    public SectionInfo GetSectionInfo(SectionType type)
    {
        // Types not added in the constructor, such as SECTION_NONE, give null.
        if (!m_SectionMap.ContainsKey(type))
        {
            return null;
        }
        return m_SectionMap[type];
    }

    Dictionary<SectionType, SectionInfo> m_SectionMap;
}
