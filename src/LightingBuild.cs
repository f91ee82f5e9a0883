/*
 * Every three seconds, spawns the first effect prefab at the role, parents it to the role and
 * shifts it in the role's local space.
 */
using UnityEngine;

public class LightingBuild : MonoBehaviour {
	
	private float m_Timer;
	public GameObject Camera;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		m_Timer += Time.deltaTime;
		if (m_Timer > 3) {
			m_Timer = 0;
			Vector3 v = RoleControl.m_pIns.gameObject.transform.position;
			GameObject monster = (GameObject)Instantiate(PrefabInterface.m_pIns.m_EffectList[0], v, Quaternion.identity);

			monster.transform.parent = RoleControl.m_pIns.gameObject.transform;

			// Integer overload, so the side offset is a whole number from -15 to 14.
			float temp = Random.Range(-15, 15);
			monster.transform.localPosition += new Vector3(temp, 10, 35);
		}

	}
}
