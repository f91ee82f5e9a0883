/*
 * Drives two weapon trails, left and right, that are attached to RoleLogic's transform.
 * RoleLogic.m_pIns must already be set when Awake runs. StartRenderTrail turns emission on and
 * restarts the timer. Update turns emission off whenever the character is not Attacking, and also
 * once an attack has lasted longer than MAX_TIME seconds. While Jumping, Update also clears all
 * trail points.
 */
using UnityEngine;

public class DancerTrailControl : MonoBehaviour {
	public static DancerTrailControl m_pIns;

	public	MeleeWeaponTrail	m_WeaponTrail_Left;
	public	MeleeWeaponTrail	m_WeaponTrail_Right;

	public	static	float		start	= 1.0f/30;
	public static	float		end		= 1f;
	public	static	float		MAX_TIME = 1.2f;
	
	private	float		timer;
	
	void Awake()
	{
		m_pIns = this;
		m_WeaponTrail_Left.SetRoot(RoleLogic.m_pIns.transform);
		m_WeaponTrail_Right.SetRoot(RoleLogic.m_pIns.transform);
	}
	
	// Use this for initialization
	void Start () {
	
	}

	public void InitWeaponTrail()
	{
	}
	
	public void ClearWeaponTrail()
	{
		m_WeaponTrail_Left.ClearAllPoint();
		m_WeaponTrail_Right.ClearAllPoint();
		timer = 0.0f;
	}
	
	public	void	StartRenderTrail()
	{
		m_WeaponTrail_Left.Emit = true;
		m_WeaponTrail_Right.Emit = true;
		timer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {

		// Jumping is not Attacking, so in a jumping frame the trails are cleared and then the next
		// check also stops emission and resets the timer.
		if( RoleControl.m_pIns.getCharacterState()==CharacterState.Jumping)
		{
			ClearWeaponTrail();
		}
		
		if(RoleControl.m_pIns.getCharacterState()!=CharacterState.Attacking)
		{
			m_WeaponTrail_Left.Emit = false;
			m_WeaponTrail_Right.Emit = false;
			
			timer = 0.0f;
			return;			
		}
		// The timer only grows during continuous Attacking frames. At 60 fps it passes 1.2 on
		// about the 73rd frame, and both trails stop emitting there even if the attack goes on.
		timer += Time.deltaTime;
		
		if (timer > MAX_TIME) {
			m_WeaponTrail_Left.Emit = false;
			m_WeaponTrail_Right.Emit = false;
		}
	}
}
