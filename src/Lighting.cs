using UnityEngine;

public class Lighting : MonoBehaviour {
	
	// Use this for initialization
	private float m_Timer;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		m_Timer += Time.deltaTime;
		// Removes its own GameObject once more than one second has passed.
		if(m_Timer > 1)
		{
			Destroy(gameObject);
		}
	}
}
