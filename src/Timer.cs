/*
 * Manual stopwatch that accumulates Time.deltaTime only when its owner calls TimerUpdate while it
 * is enabled; both reset and restart zero it.
 */
using UnityEngine;

public class Timer : MonoBehaviour{
	
	private bool m_Enable = false;
	private float m_CurrentTime;
	
	public void TimerUpdate ()
	{
		if(m_Enable)
			m_CurrentTime += Time.deltaTime;
			
	}
	
	public void TimerOn()
	{
		m_Enable = true;
	}
	
	public void TimerPause()
	{
		m_Enable = false;
	}
	
	public float GetTime()
	{
		return m_CurrentTime;
	}
	
	public void TimerReset()
	{
		m_CurrentTime = 0f;
		m_Enable = false;
	}
	
	public void TimerRestart()
	{
		m_CurrentTime = 0f;
		m_Enable = true;
	}
		
}
