using UnityEngine;

public class SkyDoom : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		Vector3 v = RoleControl.m_pIns.transform.position;
		
		// Follows the role on x and z at a fixed height of -2.
		transform.position = new Vector3(v.x, -2.0f, v.z);

	}
}
