/*
 * Toggles a road helper collider, inverting the request for TYPE_BLOCK. Once the role is dead, a
 * TYPE_BLOCK collider flagged as hit is re-enabled, and disabling the component does the same.
 */
using UnityEngine;

public class RoadHelpCollider : MonoBehaviour {

	public enum ColliderType
	{
		TYPE_DITCH,
		TYPE_BLOCK
	}



	public ColliderType m_Type;
	private Collider m_cldr;
	public bool m_bHit = false;
	// Use this for initialization
	void Awake () {
		m_cldr = (Collider)GetComponent(typeof(Collider));
	}

	public bool GetBeHit() {
		return m_bHit;
	}

	public void SetBeHit(bool bhit) {
		m_bHit = bhit;
	}

	//其中多种碰撞体的处理
	public void SetHelpColliderEnable(bool able) {
		if (null == m_cldr) {
			return;
		}

		// SetHelpColliderEnable(true) therefore turns a block collider off.
		if (m_Type == ColliderType.TYPE_BLOCK) {
			able = !able;
		}
		m_cldr.enabled = able;
	}
	// Update is called once per frame
	void Update () {
		if (ColliderType.TYPE_DITCH == m_Type) {
			return;
		}


		if (!RoleControl.m_pIns.m_bDead) {
			return;
		}
		if (!m_bHit) {
			return;
		}

		//else 执行
		m_bHit = false;
		//本身是关闭的，Reset将碰撞体打开
		GetComponent<Collider>().enabled = true;

	}

	void OnDisable() {
		m_bHit = false;
		GetComponent<Collider>().enabled = true;
	}
	

}
