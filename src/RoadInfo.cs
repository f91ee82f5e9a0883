using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one road made of a list of sections. CalRoadLength must run after the section list
/// changes, because the turn checks below read m_Length, m_TurnPoint, m_LastSectionPos and
/// m_SectionNum, and only it sets them.
/// </summary>
public class RoadInfo {
	public RoadID m_ID;
	public RoadType m_type;
	public RoadShapeType m_shapeType;	//只针对拐弯路才生效
	public RoadHardLevel m_hardLevel;

	public int m_SectionNum;	
	public List<SectionInfo> m_SectionList;
	public float m_Length;
	/// <summary>
	/// Z distance from the road start to the turn trigger: the full lengths of every section but
	/// the last, plus the last section's m_turnPoint.z.
	/// </summary>
	public float m_TurnPoint;
	public float m_LastSectionPos;	//计算最后一段路的开始长度，改变转向的时候用
	public List<float> m_MonsterPosList;	//1.7版本怪物生成的位置
	public List<OrnamentPos> m_OrnamentPosList;	//2.3版本墙壁装饰的位置和翻转
	public List<CoinListPosInfo> m_CoinList;	//2.4版本右路特殊的金币路线编队
	public List<RoadBlock> m_RoadBlockList;		//2.5版本阻挡物信息
	public List<int> m_RoadStuffList;	//整个路中装饰的容器
	public List<Vector3> m_ItemPosList;		//金币或道具的点
	//num表示片段数量
	public RoadInfo(RoadID id, RoadType type, RoadHardLevel hard, RoadShapeType shape = RoadShapeType.ROAD_WALL, int num = 0) {
		m_ID = id;
		m_type = type;
		m_hardLevel = hard;
		m_shapeType = shape;
		m_Length = 0.0f;
		m_TurnPoint = 0.0f;
		m_LastSectionPos = 0.0f;
		
		m_MonsterPosList = new List<float>();
		m_OrnamentPosList = new List<OrnamentPos>();
		m_CoinList = new List<CoinListPosInfo>();
		m_RoadBlockList = new List<RoadBlock>();
		m_SectionList = new List<SectionInfo>();
		m_RoadStuffList = new List<int>();
		m_ItemPosList = new List<Vector3>();
		
		for (int i = 0; i < num; ++i) {
			AddSection(SectionType.SECTION_NORMAL_COMPLETE);
		}
		if (num - 1 >= 0) {
			if (m_type == RoadType.ROAD_LEFT) {
				InsertSection(SectionType.SECTION_NORMAL_LEFT_TURNING, num - 1);
			} else if (m_type == RoadType.ROAD_RIGHT) {
				InsertSection(SectionType.SECTION_NORMAL_RIGHT_TURNING, num - 1);
			} else if (m_type == RoadType.ROAD_BOTH_TURN) {
				InsertSection(SectionType.SECTION_NORMAL_BOTH_TURNING, num - 1);
			}
		}
	}

	public void AddSection(SectionType type) {
		SectionInfo info = SectionFactory.GetSingleton ().GetSectionInfo (type);
		// If the factory gives null, the section is skipped silently, so the list can end up
		// shorter than num.
		if (info == null) {
			return;
		}
		m_SectionList.Add (info);
	}

	public void InsertSection(SectionType type, int index) {
		SectionInfo info = SectionFactory.GetSingleton ().GetSectionInfo (type);
		// Replaces rather than inserts, so the index must already exist; an index past the end or
		// null info leaves the list unchanged.
		if (info == null || index > (m_SectionList.Count - 1)) {
			return;
		}
		m_SectionList[index] = info;
	}

	public void AddMonsterPos(float pos) {
		m_MonsterPosList.Add(pos);
	}

	public void CalRoadLength() {
		m_SectionNum = m_SectionList.Count;
		m_Length = 0.0f;
		m_TurnPoint = 0.0f;
		m_LastSectionPos = 0.0f;
		for (int i = 0; i < m_SectionList.Count; ++i) {
			m_Length += m_SectionList[i].m_length;
			// Example: sections of length 10, 10 and 8, with the last m_turnPoint.z at 5, give
			// m_Length 28, m_TurnPoint 25 and m_LastSectionPos 20.
			if ((m_SectionList.Count - 1) == i) {
				//最后一段路到了感应点
				m_TurnPoint += m_SectionList[i].m_turnPoint.z;
			}
			else {
				m_TurnPoint += m_SectionList[i].m_length;
				m_LastSectionPos += m_SectionList[i].m_length;
			}
		}
	}
	
	//获取最后一个Section
	private SectionInfo getLastSectionInfo() {
		if (m_SectionList.Count <= 0) {
			return null;
		}
		return m_SectionList[m_SectionList.Count - 1];
	}

	//cal adjust vector
	public Vector3 CalLeftTurnVector() {
		//先检查section list是否完整
		if (m_SectionList.Count < m_SectionNum) {
			// m_SectionNum is the count from the last CalRoadLength; if the list has shrunk since,
			// zero is returned instead of indexing past the end.
			return Vector3.zero;
		}
		// turnLength is the start z of the last counted section; adding its local left turn
		// position gives that point in road space.
		float turnLength = m_Length - m_SectionList[m_SectionNum - 1].m_length;
		Vector3 adjust = new Vector3(0.0f, 0.0f, turnLength);
		adjust += m_SectionList[m_SectionNum - 1].m_leftTurnPos;
		return adjust;
	}

	public Vector3 CalRightTurnVector() {
		if (m_SectionList.Count < m_SectionNum) {
			return Vector3.zero;
		}
		float turnLength = m_Length - m_SectionList[m_SectionNum - 1].m_length;
		Vector3 adjust = new Vector3(0.0f, 0.0f, turnLength);
		adjust += m_SectionList[m_SectionNum - 1].m_rightTurnPos;
		return adjust;
	}

	//根据玩家的Z轴坐标计算玩家处于第几个section
	public int CalPosInSectionIndex(Vector3 pos) {
		float z = pos.z;
		for (int i = 0; i < m_SectionList.Count; ++i) {
			// Subtracts each section length until z falls inside one. With lengths 10 and 10 and z
			// at 15, z becomes 5 and index 1 is returned; a z past the end gives m_SectionNum - 1.
			if (m_SectionList[i].m_length > z) {
				return i;
			}
			else {
				z -= m_SectionList[i].m_length;
			}
		}
		return (m_SectionNum - 1);
	}

	public bool BReachTurnPoint(Vector3 pos, float step) {
		float z = pos.z;
		// True only on the frame that crosses m_TurnPoint, taking the previous z as pos.z - step;
		// a z exactly on the point never counts.
		if (z > m_TurnPoint && (z - step) < m_TurnPoint) {
			return true;
		}
		return false;
	}

	public bool BCanCommanTurn(Vector3 pos) {
		float z = pos.z;
        // Turn commands are accepted from TURN_COMMAND_DISTANCE before the turn point onward, with
        // no upper bound.
        float turnAheadPoint = m_TurnPoint - Common.TURN_COMMAND_DISTANCE;
        if (z > turnAheadPoint)
        {
			return true;
		}
		return false;
	}

	public bool BInTurnArea(Vector3 pos) {
		float z = pos.z;
		SectionInfo last = getLastSectionInfo();
		// The area is the last section's local turnMin and turnMax shifted by its start;
		// getLastSectionInfo returns null on an empty list, so these checks need at least one
		// section.
		float turnAreaMin = m_LastSectionPos + last.m_turnMin.z;
		float turnAreaMax = m_LastSectionPos + last.m_turnMax.z;
		if ((z > turnAreaMin) && (z < turnAreaMax)) {
			return true;
		}
		//未进入转弯区域
		return false;
	}

	public bool BPassTurnArea(Vector3 lastPos, Vector3 thisPos) {
		SectionInfo last = getLastSectionInfo();
		float turnAreaMin = m_LastSectionPos + last.m_turnMin.z;
		float turnAreaMax = m_LastSectionPos + last.m_turnMax.z;
		// A step that jumps over the whole area between frames still counts as passing it.
		if (thisPos.z > turnAreaMin && lastPos.z < turnAreaMax) {
			return true;
		}
		return false;
	}

	//获取转弯区域的中点
	public Vector3 GetTurnAreaCenter(Vector3 thisPos) {
		SectionInfo last = getLastSectionInfo();
		// Midpoint of the area start and an end lowered by ADJUST_MAX. With m_LastSectionPos 20,
		// turnMin 2, turnMax 6 and ADJUST_MAX 2: (40 + 2 + 6 - 2) * 0.5 = 23.
		float z = (m_LastSectionPos * 2 + last.m_turnMin.z + last.m_turnMax.z - last.ADJUST_MAX) * 0.5f;
		return new Vector3(thisPos.x, thisPos.y, z);
	}

	//计算是否到达想获取的距转弯区域最近的距离
	public bool ReachObjectDistanceFromTurnPoint(Vector3 lastPos, Vector3 thisPos, float objectDis) {
		SectionInfo last = getLastSectionInfo();
		float turnAreaMin = m_LastSectionPos + last.m_turnMin.z;
		// Distances are absolute, so crossing into objectDis of the area start counts from either
		// side.
		float lastLength = Mathf.Abs(lastPos.z - turnAreaMin);
		float thisLength = Mathf.Abs(thisPos.z - turnAreaMin);
		if ((lastLength >= objectDis) && (thisLength < objectDis)) {
			return true;
		}
		return false;
	}

    //判断大于当前区间最大值
	public bool LargeThanTurnMax(ref Vector3 pos) {
		float z = pos.z;
		SectionInfo last = getLastSectionInfo();
        float turnAreaMax = m_LastSectionPos + last.m_turnMax.z - last.ADJUST_MAX;
        if (z > turnAreaMax)
        {
			// Clamps the caller's position through the ref parameter.
			pos.z = turnAreaMax;
			return true;
		}
		return false;
	}

	public float getSectionPos(int index) {
		// An index past the list is clamped to Count and gives the full length; zero gives 0.
		if (index > m_SectionList.Count) {
			index = m_SectionList.Count;
		}
		float pos = 0;
		for(int i = 0; i < index; i++) {
			pos += m_SectionList[i].m_length;
		}
		return pos;
	}

	//计算对象到一个阻挡物区域经历的时间
	public bool ReachObjectDistanceFromBlocks(Vector3 lastPos, Vector3 thisPos, float objectDis) {
		// Returns on the first block, in list order, that the step brings within objectDis.
		foreach(RoadBlock block in m_RoadBlockList) {
			float blockDepth = block.m_Depth;
			float lastLength = Mathf.Abs(lastPos.z - blockDepth);
			float thisLength = Mathf.Abs(thisPos.z - blockDepth);
			if ((lastLength >= objectDis) && (thisLength < objectDis)) {
				return true;
			}
		}
		return false;
	}
}
