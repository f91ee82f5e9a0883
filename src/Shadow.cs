using UnityEngine;

public class Shadow : MonoBehaviour {

	public static Shadow m_pIns;

	void Awake() {
		m_pIns = this;
	}

	// Update is called once per frame
	void LateUpdate() {
		Vector3 v = RoleControl.m_pIns.transform.position;
		v += Vector3.up;
		
		//射线的打击点
		RaycastHit mHit;

		//Layer mask bits
		int mask = 1 << Common.COIN_LAYER;

		//Casts rays against all layers except the coin layer.
		mask = ~mask;
		
		// Casts from one unit above the role straight down, up to 100 units, skipping the coin
		// layer. If nothing is hit, the shadow keeps its last position.
		if (Physics.Raycast(v, -Vector3.up, out mHit, 100, mask)) {
			// Lifted 0.1 above the hit point so it sits just over the surface.
			transform.position = mHit.point + new Vector3(0, 0.1f, 0);
		}
	}

	public void SetRenderEnable(bool able) {
		renderer.enabled = able;
	}

}
