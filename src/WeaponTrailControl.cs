/*
 * Turns a character's two melee weapon trails on and off. Awake publishes the static m_pIns and
 * roots both trails to RoleLogic.m_pIns.transform, and StartRenderTrail turns emission on. Each
 * frame, Update clears the trails during jumps, stops emission outside the Attacking state, and
 * cuts it off after MAX_TIME seconds of an attack.
 */
using UnityEngine;

public class WeaponTrailControl : MonoBehaviour {
	float timer;
	public MeleeWeaponTrail	m_WeaponTrail_Left;
	public MeleeWeaponTrail m_WeaponTrail_Right;
	public static WeaponTrailControl m_pIns;
	static public float start = 1.0f/30;
	static public float end = 1.0f/1;
	static public float MAX_TIME = 1.2f;
	
	void Awake()
	{
		m_pIns = this;
		
		m_WeaponTrail_Left.SetRoot(RoleLogic.m_pIns.transform);
		m_WeaponTrail_Right.SetRoot( RoleLogic.m_pIns.transform );
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	
	public void InitWeaponTrail()
	{
		m_WeaponTrail_Left.Init();
		m_WeaponTrail_Right.Init();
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
	
	
	// Update is called once per frame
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
		// timer resets to zero on every non-attacking frame and in StartRenderTrail, so the 1.2
		// second cut-off counts from whichever of these happened last.
		if (timer > MAX_TIME)
		{
			m_WeaponTrail_Left.Emit = false;
			m_WeaponTrail_Right.Emit = false;
		}
		
	}
}
