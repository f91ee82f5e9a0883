/*
 * Runs four weapon trails together, three on the left and one on the right, all rooted at
 * RoleLogic's transform. InitWeaponTrail, ClearWeaponTrail and StartRenderTrail each apply to all
 * four trails, and Update switches them off as a group. Update stops emission outside Attacking or
 * after MAX_TIME seconds of continuous attack, and clears all points while Jumping.
 */
using UnityEngine;

public class GirlWeaponTrailControl : MonoBehaviour {
	public static GirlWeaponTrailControl m_pIns;

	public	MeleeWeaponTrail	m_WeaponTrail_Left1;
	public	MeleeWeaponTrail	m_WeaponTrail_Left2;
	public	MeleeWeaponTrail	m_WeaponTrail_Left3;
	public	MeleeWeaponTrail	m_WeaponTrail_Right;
	
	public	static	float		start	= 1.0f/30;
	public static	float		end		= 1f;
	public static	float		MAX_TIME	= 1.2f;	
	private	float		timer;
	
	void Awake()
	{
		m_pIns = this;
		m_WeaponTrail_Left1.SetRoot(RoleLogic.m_pIns.transform);
		m_WeaponTrail_Left2.SetRoot(RoleLogic.m_pIns.transform);
		m_WeaponTrail_Left3.SetRoot(RoleLogic.m_pIns.transform);
		m_WeaponTrail_Right.SetRoot(RoleLogic.m_pIns.transform);
	}
	
	// Use this for initialization
	void Start () {
	
	}

	public void InitWeaponTrail()
	{
		m_WeaponTrail_Left1.Init();
		m_WeaponTrail_Left2.Init();
		m_WeaponTrail_Left3.Init();
		m_WeaponTrail_Right.Init();
	}
	
	public void ClearWeaponTrail()
	{
		m_WeaponTrail_Left1.ClearAllPoint();
		m_WeaponTrail_Left2.ClearAllPoint();
		m_WeaponTrail_Left3.ClearAllPoint();
		m_WeaponTrail_Right.ClearAllPoint();
		timer = 0.0f;
	}
	
	public	void	StartRenderTrail()
	{
		m_WeaponTrail_Left1.Emit = true;
		m_WeaponTrail_Left2.Emit = true;
		m_WeaponTrail_Left3.Emit = true;
		m_WeaponTrail_Right.Emit = true;
		// The timer restarts here, so each new attack gets a full MAX_TIME window, counted from
		// this call once Update sees Attacking.
		timer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {

		if( RoleControl.m_pIns.getCharacterState()==CharacterState.Jumping)
		{
			ClearWeaponTrail();
		}
		
		if(RoleControl.m_pIns.getCharacterState()!=CharacterState.Attacking)
		{
			m_WeaponTrail_Left1.Emit = false;
			m_WeaponTrail_Left2.Emit = false;
			m_WeaponTrail_Left3.Emit = false;
			m_WeaponTrail_Right.Emit = false;
			
			timer = 0.0f;
			return;			
		}
		timer += Time.deltaTime;
		
		// With MAX_TIME at 1.2 and 30 fps frames of 1/30 s, the trails stop on about the 37th
		// attacking frame. They do not restart until StartRenderTrail is called again.
		if (timer > MAX_TIME) {
			m_WeaponTrail_Left1.Emit = false;
			m_WeaponTrail_Left2.Emit = false;
			m_WeaponTrail_Left3.Emit = false;
			m_WeaponTrail_Right.Emit = false;
		}
	}
}
