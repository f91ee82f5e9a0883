/*
 * Animation-event receiver that publishes itself statically, flags an attack window in m_bKilling,
 * and forwards animation-end events to DeathControl.
 */
using UnityEngine;

public class DeathAnimEvent : MonoBehaviour {
	
		public static DeathAnimEvent m_pIns=null;
		public bool m_bKilling;
	
		void Awake()
		{
				m_pIns = this;
		}
		
		public void _event_Attack_Start()
		{
				m_bKilling = true;
		}
		
		public void _event_Attack_End()
		{
				m_bKilling = false;
		}
	
		public void _event_Animation_End()
		{
				DeathControl.m_pIns._event_Animation_End();
		}
		public void _event_hurt_animation_End()
		{
				DeathControl.m_pIns.PlayRunAnim();
		}
}
