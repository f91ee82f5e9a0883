/*
 * Lets the trails emit only while the hero is attacking, and for at most MAX_TIME seconds of it; a
 * jump also wipes their points. The timer restarts on StartRenderTrail and whenever the hero is
 * out of the attacking state.
 */
using UnityEngine;

/// <summary>
/// The magician's weapon trails, with the same timing as WeaponTrailControl. Awake needs
/// RoleLogic.m_pIns already set.
/// </summary>
public class MagicianTrailControl : MonoBehaviour {
	float timer;
	public MeleeWeaponTrail	m_WeaponTrail_Left;
	public MeleeWeaponTrail m_WeaponTrail_Right;
	public static MagicianTrailControl m_pIns;
	static public float MAX_TIME = 1.2f;
	
	void Awake()
	{
		m_pIns = this;
		
		m_WeaponTrail_Left.SetRoot(RoleLogic.m_pIns.transform);
		m_WeaponTrail_Right.SetRoot(RoleLogic.m_pIns.transform);
	}
	
	public void ClearWeaponTrail()
	{
		m_WeaponTrail_Left.ClearAllPoint();
		m_WeaponTrail_Right.ClearAllPoint();
		timer = 0;
	}
	
	public void StartRenderTrail()
	{
		m_WeaponTrail_Left.Emit = true;
		m_WeaponTrail_Right.Emit = true;
		timer = 0;
	}
	
	void Update () 
	{
		if( RoleControl.m_pIns.getCharacterState() == CharacterState.Jumping )
		{
			ClearWeaponTrail();
		}
		
		if( RoleControl.m_pIns.getCharacterState() != CharacterState.Attacking )
		{
			m_WeaponTrail_Left.Emit = false;
			m_WeaponTrail_Right.Emit = false;
			timer = 0;
			return;
		}
		
		timer += Time.deltaTime;
		// Emission stops past MAX_TIME while the timer keeps running, so it stays off until
		// StartRenderTrail turns it on again.
		if (timer > MAX_TIME)
		{
			m_WeaponTrail_Left.Emit = false;
			m_WeaponTrail_Right.Emit = false;
		}
	}
}
