/*
 * Applies the same state-timed emission rules to a single right-hand trail rooted at RoleLogic's
 * transform. It also manages five wave attack objects in three groups. Start hides all five,
 * ActiveWaveObject shows one group, and CanAttackMonster measures reach from the first active
 * object.
 */
using UnityEngine;

public class DemonTrailControl : MonoBehaviour {
	public static DemonTrailControl m_pIns;

	public	Material[]		WeaponTrailMats;
	
	public	MeleeWeaponTrail	m_WeaponTrail_Right;

	public	static	float		start	= 1.0f/30;
	public static	float		end		= 1f;
	
	public	static	float		MAX_TIME	= 1.2f;
	
	private	float		timer;
	
	
	public GameObject m_Wave1Attack1;
	public GameObject m_Wave2Attack1;
	public GameObject m_Wave2Attack2;
	public GameObject m_Wave3Attack1;
	public GameObject m_Wave3Attack2;
	
	
	
	void Awake()
	{
		m_pIns = this;
		m_WeaponTrail_Right.SetRoot(RoleLogic.m_pIns.transform);
	}
	
	// Use this for initialization
	void Start () {
		UnActiveWaveObjects ();
	}

	/// <summary>
	/// Unlike the Dancer version, this initialises the trail, and it does so only when called.
	/// </summary>
	public void InitWeaponTrail()
	{
		m_WeaponTrail_Right.Init();
	}
	
	public void ClearWeaponTrail()
	{
		m_WeaponTrail_Right.ClearAllPoint();
		timer = 0.0f;
	}
	
	public	void	StartRenderTrail()
	{
		m_WeaponTrail_Right.Emit = true;
		timer = 0.0f;
	}
	
	/// <summary>
	/// Index 1 shows one object, while 2 and 3 each show two. Any other index does nothing. Groups
	/// already shown stay active until UnActiveWaveObjects hides every group.
	/// </summary>
	public void ActiveWaveObject(int index)
	{
		if(index == 1)
		{
			m_Wave1Attack1.active = true;
			return;
		}
		if(index == 2)
		{
			m_Wave2Attack1.active = true;
			m_Wave2Attack2.active = true;
			return;
		}
		if(index == 3)
		{
			m_Wave3Attack1.active = true;
			m_Wave3Attack2.active = true;
			return;
		}
	}
	public void UnActiveWaveObjects()
	{
		m_Wave1Attack1.active = false;
		m_Wave2Attack1.active = false;
		m_Wave2Attack2.active = false;
		m_Wave3Attack1.active = false;
		m_Wave3Attack2.active = false;
	}
	
	/// <summary>
	/// Objects are checked in a fixed order, and the first active one supplies the origin. The
	/// check is strict. For example, an object at (0,0,0) and a target at (1.5,0,0) give 1.5 &lt; 2
	/// and return true, while a distance of exactly 2 returns false.
	/// </summary>
	public bool CanAttackMonster(Vector3 targetPos)
	{
		Vector3 attackPos;
		
		if(m_Wave1Attack1.active == true)
			attackPos = m_Wave1Attack1.transform.position;
		else if(m_Wave2Attack1.active == true)
			attackPos = m_Wave2Attack1.transform.position;
		else if(m_Wave3Attack1.active == true)
			attackPos = m_Wave3Attack1.transform.position;
		else if(m_Wave3Attack2.active == true)
			attackPos = m_Wave3Attack2.transform.position;
		else
			return false;
		
		float dis = Vector3.Distance(attackPos, targetPos);
		if(dis < 2)
			return true;
		
		return false;
	}
	
	void Update () {

		if( RoleControl.m_pIns.getCharacterState()==CharacterState.Jumping)
		{
			ClearWeaponTrail();
		}
		
		// Leaving Attacking resets the timer, so MAX_TIME limits one continuous attack rather than
		// the total time spent attacking.
		if(RoleControl.m_pIns.getCharacterState()!=CharacterState.Attacking)
		{
			m_WeaponTrail_Right.Emit = false;
			timer = 0.0f;
			return;
		}
		
		timer += Time.deltaTime;
		
		if (timer > MAX_TIME) {
			m_WeaponTrail_Right.Emit = false;
		}
	}
}
