using UnityEngine;

public class UVMoveAnim : MonoBehaviour {

	public Material m_Mat;
	public float m_Speed;
	
	// Update is called once per frame
	void Update () {
		// Changes the assigned Material itself, so every renderer sharing it scrolls together.
		Vector2 vOffset =  m_Mat.mainTextureOffset;
		vOffset.y = vOffset.y+ Time.deltaTime * m_Speed;
		m_Mat.mainTextureOffset = vOffset;
	}
}
