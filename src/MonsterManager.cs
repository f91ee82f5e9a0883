/*
 * Keeps a list of spawned monster objects for each road name, and lets the player attack the
 * nearest monster on the current road. CreateRoadMonster and RespawnRoadMonster place one monster
 * at each listed road position and record it through addMonster. Each prefab is picked by a
 * weighted roll over the MonsterPercent table. Update raises those weights in stages as the run
 * distance grows, so later spawns draw from the adjusted table. getNextMonster, AttackMonster and
 * PauseReset read only the list keyed by the current road object's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterManager : MonoBehaviour {

	//character
	//key:road name
	public Dictionary<string, List<GameObject>> m_MonsterMap;

	/// <summary>
	/// Last distance stage whose deltas Update has applied; set to 0 in Awake and not reset by
	/// Clear.
	/// </summary>
	public int temp;

	public static MonsterManager m_pIns = null;

	void Awake() {
		m_pIns = this;
		m_MonsterMap = new Dictionary<string, List<GameObject>>();
		temp = 0;
	}

	/// <summary>
	/// Empties the map only; unlike RemoveMonster, it destroys no monster objects.
	/// </summary>
	public void Clear() {
		m_MonsterMap.Clear();
	}

	/// <summary>
	/// Appends to the road's list, creating the list the first time a road name is seen.
	/// </summary>
	void addMonster(string key, GameObject obj) {
		if (m_MonsterMap.ContainsKey(key)) {
			m_MonsterMap[key].Add(obj);
		}
		else {
			List<GameObject> e = new List<GameObject>();
			e.Add(obj);
			m_MonsterMap.Add(key, e);
		}
	}

	/// <summary>
	/// Destroys every monster recorded under the road name and drops the key; an unknown name is
	/// ignored.
	/// </summary>
	public void RemoveMonster(string key) {
		if (!m_MonsterMap.ContainsKey(key)) {
			return;
		}
		else {
			for (int i = 0; i < m_MonsterMap[key].Count; i++) {
				Destroy(m_MonsterMap[key][i]);
				m_MonsterMap[key][i] = null;
			}
			m_MonsterMap.Remove(key);
		}
	
	}


	/// <summary>
	/// Each m_MonsterPosList value becomes the z offset along the road, and the height comes from
	/// the shape type. A shape type outside the switch leaves the whole local point at zero.
	/// </summary>
	public void CreateRoadMonster(GameObject road, RoadInfo info) {
		for (int i = 0; i < info.m_MonsterPosList.Count; ++i) {
			Vector3 position = Vector3.zero;
			switch (info.m_shapeType) {
			case RoadShapeType.ROAD_LOW:
				position = new Vector3(0, Common.Enemy_Low_Road_Y_Adjust, info.m_MonsterPosList[i]);
				break;
			case RoadShapeType.ROAD_WALL:
				position = new Vector3(0, Common.Enemy_Normal_Road_Y_Adjust, info.m_MonsterPosList[i]);
				break;
			case RoadShapeType.ROAD_HIGH:
				position = new Vector3(0, Common.Enemy_High_Road_Y_Adjust, info.m_MonsterPosList[i]);
				break;
			}

			// TransformDirection applies the road's rotation but not its scale, then the road's
			// world position is added.
			position = road.transform.TransformDirection(position);
			position += road.transform.position;

			Quaternion quaternion = road.transform.localRotation;

			GameObject monster = null;
			int n = Random.Range(1, 101);

			// Builds cumulative percentages, one per prefab. With n from 1 to 100 and weights 50,
			// 30, 20, the bands are 50, 80, 100, so n = 65 falls in (50, 80] and picks prefab 1.
			// Only the first entry is capped at 100.
			List<float> tmp = new List<float>();
			for (int j = 0; j < PrefabInterface.m_pIns.m_MonsterArray.Length; ++j) {
				tmp.Add(0.0f);
				if (j == 0) {
					tmp[j] = MonsterPercent.m_pIns.m_MonsterTypePercentList[j];
					if (tmp[j] > 100) {
						tmp[j] = 100;
					}
				}
				else {
					tmp[j] = tmp[j-1] + MonsterPercent.m_pIns.m_MonsterTypePercentList[j];
				}
			}

			// If n is above the last cumulative value, no band matches and prefab 0 is used.
			int index = 0;
			for (int j = 0; j < PrefabInterface.m_pIns.m_MonsterArray.Length; ++j) {
				if (j == 0) {
					if (n <= tmp[j]) {
						index = j;
						break;
					}
				}
				else {
					if (n <= tmp[j] && n > tmp[j-1]) {
						index = j;
						break;
					}
				}
			}

			//减速区域对高怪攻击
			if (index == 3 && info.m_MonsterPosList[i] <= 25) {
				index = 2;
			}
			monster = (GameObject)Instantiate(PrefabInterface.m_pIns.m_MonsterArray[index], position, quaternion);

			MonsterControl mc = (MonsterControl)monster.GetComponentInChildren(typeof(MonsterControl));
			if (null != mc) {
				mc.SetRoadtObject(road);
			}

			monster.name = "Mons_" + road.name + " _ " + i;

			addMonster(road.name, monster);
		}
	}

	/// <summary>
	/// Destroys the road's current monsters, then spawns a new set as CreateRoadMonster does,
	/// except that the first cumulative value is not capped at 100.
	/// </summary>
	public void RespawnRoadMonster(GameObject road, RoadInfo info) {
		RemoveMonster(road.name);

		for (int i = 0; i < info.m_MonsterPosList.Count; ++i) {
			Vector3 position = Vector3.zero;
			switch (info.m_shapeType) {
			case RoadShapeType.ROAD_LOW:
				position = new Vector3(0, Common.Enemy_Low_Road_Y_Adjust, info.m_MonsterPosList[i]);
				break;
			case RoadShapeType.ROAD_WALL:
				position = new Vector3(0, Common.Enemy_Normal_Road_Y_Adjust, info.m_MonsterPosList[i]);
				break;
			case RoadShapeType.ROAD_HIGH:
				position = new Vector3(0, Common.Enemy_High_Road_Y_Adjust, info.m_MonsterPosList[i]);
				break;
			}
			
			position = road.transform.TransformDirection(position);
			position += road.transform.position;
			
			Quaternion quaternion = road.transform.localRotation;
			

			GameObject monster = null;
			int n = Random.Range(1, 101);

			List<float> tmp = new List<float>();
			for (int j = 0; j < PrefabInterface.m_pIns.m_MonsterArray.Length; ++j) {
				tmp.Add(0.0f);
				if (j == 0) {
					tmp[j] = MonsterPercent.m_pIns.m_MonsterTypePercentList[j];
				}
				else {
					tmp[j] = tmp[j-1] + MonsterPercent.m_pIns.m_MonsterTypePercentList[j];
				}
			}
			
			int index = 0;
			for (int j = 0; j < PrefabInterface.m_pIns.m_MonsterArray.Length; ++j) {
				if (j == 0) {
					if (n <= tmp[j]) {
						index = j;
						break;
					}
				}
				else {
					if (n <= tmp[j] && n > tmp[j-1]) {
						index = j;
						break;
					}
				}
			}
			//减速区域对高怪攻击
			if (index == 3 && info.m_MonsterPosList[i] <= 25) {
				index = 2;
			}
			monster = (GameObject)Instantiate(PrefabInterface.m_pIns.m_MonsterArray[index], position, quaternion);
		
			MonsterControl mc = (MonsterControl)monster.GetComponentInChildren(typeof(MonsterControl));
			if (null != mc) {
				mc.SetRoadtObject(road);
			}
			
			monster.name = "Mons_" + road.name + " _ " + i;
			
			addMonster(road.name, monster);
		}
	}

	// Update is called once per frame
	void Update() {
		int id = 0;
		if (GameUIController.m_pIns.m_Distance <= MonsterPercent.m_pIns.m_FirstDistance) {
			return;
		}
		else {
			// With m_FirstDistance 100, m_DeltaDistance 50 and a distance of 230, (230 - 100) / 50
			// = 2.6 truncates to 2, so id is 3.
			id = (int)((GameUIController.m_pIns.m_Distance - MonsterPercent.m_pIns.m_FirstDistance) / MonsterPercent.m_pIns.m_DeltaDistance) + 1;
		}
		
		// Each new stage up to minnum adds the per-type deltas once. If several stages pass
		// between frames, the deltas are still added once and temp jumps to the new id.
		if (id <= MonsterPercent.m_pIns.minnum && id > temp) {
			for (int i = 0; i < MonsterPercent.m_pIns.m_MonsterTypeList.Count; i++) {
				MonsterPercent.m_pIns.m_MonsterTypePercentList[i] += MonsterPercent.m_pIns.m_MonsterTypeDeltaPercentList[i];
			}
			temp = id;
		}
		else {
			return;
		}


	}

	/// <summary>
	/// Returns the current-road monster with the smallest non-negative RoleDistance and skips
	/// objects without a MonsterControl; returns null when none qualifies.
	/// </summary>
	public GameObject getNextMonster() {
		///查询最近的怪物

		//最小距离
		float minDistance = float.PositiveInfinity;
		GameObject monster = null;
		//遍历目前存在的怪物
		foreach (KeyValuePair<string, List<GameObject>> me in m_MonsterMap) {
			if (me.Key != SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name) {
				continue;
			}
			else {
				for (int i = 0; i < me.Value.Count; i++) {
					MonsterControl mc = (MonsterControl)me.Value[i].GetComponentInChildren(typeof(MonsterControl));
					if (null == mc) {
						continue;
					}
					
					
					float roleDistance = mc.RoleDistance();
					if (roleDistance < 0) {
						continue;
					}

					if (roleDistance < minDistance) {
						minDistance = roleDistance;
						monster = me.Value[i];
					}
				}

			}
		}

		return monster;
	}

	/// <summary>
	/// attNum counts every call, even with no target. A hit also needs CanbeAttack and a distance
	/// under 13.
	/// </summary>
	public void AttackMonster() {
		TouchScreenInput.attNum++;
		GameObject monster = getNextMonster();
		
		if (null == monster) {
			return;
		}
		MonsterControl mc = (MonsterControl)monster.GetComponentInChildren(typeof(MonsterControl));
		if (null == mc) {
			return;
		}

		if (!mc.CanbeAttack()) {
			return;
		}

		
		//该范围和资源里面的检查点不同
		//判定范围 防止效果出来不及
		if (mc.DebugRoleDistance() < 13) {
			mc.BeAttack();
		}
	}

	public void PauseReset() {
		foreach (KeyValuePair<string, List<GameObject>> me in m_MonsterMap) {
			//仅考虑本路的
			if (me.Key != SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name) {
				continue;
			}
			else {
				for (int i = 0; i < me.Value.Count; i++) {
					MonsterControl mc = (MonsterControl)me.Value[i].GetComponentInChildren(typeof(MonsterControl));
					if (null == mc) {
						continue;
					}
					
					
					mc.PauseReset();
				}
				
			}
		}
	}





}
