/*
 * Scrolls the water material and keeps a 3 by 3 set of 120-unit water tiles around the main
 * camera. For each cell the camera crosses, the trailing row or column moves 360 units ahead and
 * m_GridArray is reordered. Slots 0-2, 3-5 and 6-8 are rows running from high to low z, with x
 * growing within a row, so scene tiles must start in that order.
 */
using UnityEngine;

public class WaterBuild : MonoBehaviour {
	public GameObject[] m_GridObjSerilizationArray;

	private GameObject[] m_GridArray;
	private int GRID_SIZE = 120;
	private int m_x;
	private int m_z;

	public Material m_WaterMat;

	// Use this for initialization
	void Start () {
		// The move methods index all nine slots, so nine tiles are expected.
		m_GridArray = new GameObject[9];
		for (int i = 0; i < m_GridObjSerilizationArray.Length; i++) {
			m_GridArray[i] = m_GridObjSerilizationArray[i];
		}  
	}

	void ProcessWaterMove()
	{
		float speed = 0.5f;
		// The offset grows by 0.5 per second, and every renderer sharing this material scrolls
		// with it.
		float offset = Time.time * speed;
		m_WaterMat.mainTextureOffset = new Vector2(offset,0); 
	}
	
	// Update is called once per frame
	void Update () {
		
		ProcessWaterMove();

		Vector3 v = Camera.main.transform.position;
		// Rounds to the nearest cell by adding half a cell away from zero before integer division:
		// 59 gives 119 / 120 = 0, 61 gives 1, and -61 gives -121 / 120 = -1.
		int x = (int)v.x;
		if (x >= 0) {
			x += GRID_SIZE / 2;
		}
		else {
			x -= GRID_SIZE / 2;
		}
		int z = (int)v.z;
		if (z >= 0) {
			z += GRID_SIZE / 2;
		}
		else {
			z -= GRID_SIZE / 2;
		}
		
		x /= GRID_SIZE;
		z /= GRID_SIZE;
		
		// One move per cell crossed, so a large jump between frames is handled step by step.
		if (z > m_z) {
			for (int i = 0; i < z-m_z; i++)
				Z_Move_Add_One();
		}
		else if (z < m_z) {
			for (int i = 0; i < m_z - z; i++)
				Z_Move_Sub_One();
		}
		
		if (x > m_x) {
			for (int i = 0; i < x-m_x; i++)
				X_Move_Add_One();
		}
		else if (x < m_x) {
			for (int i = 0; i < m_x - x; i++)
				X_Move_Sub_One();
		}
		
		m_x = x;
		m_z = z;
		
	}
	
	void SwapGameObject(ref GameObject objA, ref GameObject objB) {
		GameObject temp = objA;
		objA = objB;
		objB = temp;
	}
	
	/// <summary>
	/// Moves the lowest-z row ahead, then two rounds of swaps rotate the rows so that slots 0-2
	/// again hold the highest z.
	/// </summary>
	void Z_Move_Add_One() {
		m_GridArray[6].transform.position += new Vector3(0, 0, GRID_SIZE * 3);
		m_GridArray[7].transform.position += new Vector3(0, 0, GRID_SIZE * 3);
		m_GridArray[8].transform.position += new Vector3(0, 0, GRID_SIZE * 3);
		
		SwapGameObject(ref m_GridArray[0], ref m_GridArray[6]);
		SwapGameObject(ref m_GridArray[1], ref m_GridArray[7]);
		SwapGameObject(ref m_GridArray[2], ref m_GridArray[8]);
		SwapGameObject(ref m_GridArray[6], ref m_GridArray[3]);
		SwapGameObject(ref m_GridArray[7], ref m_GridArray[4]);
		SwapGameObject(ref m_GridArray[8], ref m_GridArray[5]);
	}
	
	void Z_Move_Sub_One() {
		m_GridArray[0].transform.position -= new Vector3(0, 0, GRID_SIZE * 3);
		m_GridArray[1].transform.position -= new Vector3(0, 0, GRID_SIZE * 3);
		m_GridArray[2].transform.position -= new Vector3(0, 0, GRID_SIZE * 3);
		
		SwapGameObject(ref m_GridArray[0], ref m_GridArray[3]);
		SwapGameObject(ref m_GridArray[1], ref m_GridArray[4]);
		SwapGameObject(ref m_GridArray[2], ref m_GridArray[5]);
		SwapGameObject(ref m_GridArray[6], ref m_GridArray[3]);
		SwapGameObject(ref m_GridArray[7], ref m_GridArray[4]);
		SwapGameObject(ref m_GridArray[8], ref m_GridArray[5]);
	}
	
	/// <summary>
	/// Sends the lowest-x column to the high-x side and rotates the columns so that column 0 stays
	/// lowest in x.
	/// </summary>
	void X_Move_Add_One() {
		m_GridArray[0].transform.position += new Vector3(GRID_SIZE * 3, 0, 0);
		m_GridArray[3].transform.position += new Vector3(GRID_SIZE * 3, 0, 0);
		m_GridArray[6].transform.position += new Vector3(GRID_SIZE * 3, 0, 0);
		SwapGameObject(ref m_GridArray[0], ref m_GridArray[1]);
		SwapGameObject(ref m_GridArray[3], ref m_GridArray[4]);
		SwapGameObject(ref m_GridArray[6], ref m_GridArray[7]);
		SwapGameObject(ref m_GridArray[2], ref m_GridArray[1]);
		SwapGameObject(ref m_GridArray[5], ref m_GridArray[4]);
		SwapGameObject(ref m_GridArray[8], ref m_GridArray[7]);
	}
	
	void X_Move_Sub_One() {
		m_GridArray[2].transform.position -= new Vector3(GRID_SIZE * 3, 0, 0);
		m_GridArray[5].transform.position -= new Vector3(GRID_SIZE * 3, 0, 0);
		m_GridArray[8].transform.position -= new Vector3(GRID_SIZE * 3, 0, 0);
		
		SwapGameObject(ref m_GridArray[2], ref m_GridArray[0]);
		SwapGameObject(ref m_GridArray[5], ref m_GridArray[3]);
		SwapGameObject(ref m_GridArray[8], ref m_GridArray[6]);
		SwapGameObject(ref m_GridArray[2], ref m_GridArray[1]);
		SwapGameObject(ref m_GridArray[5], ref m_GridArray[4]);
		SwapGameObject(ref m_GridArray[8], ref m_GridArray[7]);
	}
}
