/*
 * Turns two gears in opposite directions by 120 degrees for each StartRotate call, at 360 degrees
 * per second. Each turn therefore takes about a third of a second.
 */
using UnityEngine;

public class UI_RotateGear : MonoBehaviour {
	public GameObject m_GearSmall;
	public GameObject m_GearLarge;

	private float m_angle;
	private bool m_bStart;
	private float m_angleTarget;
	
	public static UI_RotateGear m_pIns = null;
	
	void Awake ()
	{
		m_pIns = this;
	}

	public void StartRotate()
	{
		// The target is counted from the current angle. A call made during a turn therefore ends
		// 120 degrees past wherever the gears are at that moment.
		m_angleTarget = m_angle + 120;
		m_bStart = true;
	}

	// Update is called once per frame
	void Update () {
		if (!m_bStart)
			return;
		
		m_angle += Time.deltaTime * 360;
		// Overshoot is clamped to the target. For example, 100 + 30 = 130 against a target of 120
		// snaps to 120 and stops.
		if (m_angle > m_angleTarget) {
			m_angle = m_angleTarget;
			m_bStart = false;		
		}

		m_GearLarge.transform.localRotation = Quaternion.AngleAxis(-m_angle, Vector3.forward);
		m_GearSmall.transform.localRotation = Quaternion.AngleAxis(m_angle, Vector3.forward);
	}
}
