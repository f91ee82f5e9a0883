using UnityEngine;

public class Revive : MonoBehaviour {

	// Use this for initialization
	
	private float m_Timer;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		m_Timer += Time.deltaTime;
		// Removes its own GameObject once more than two seconds have passed.
		if(m_Timer > 2)
		{
			Destroy(gameObject);
		}
	}
}
