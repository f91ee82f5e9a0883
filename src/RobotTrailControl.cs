/*
 * Controls a character's left and right melee weapon trails and its two hand objects, which also
 * decide melee reach. Awake stores the instance in the static m_pIns and roots both trails to
 * RoleLogic.m_pIns.transform, so that instance must already be set. Start saves the bases' local
 * positions before DeActiveHand zeroes them. Update reads RoleControl's state each frame to stop
 * or time-limit emission.
 */
using UnityEngine;

public class RobotTrailControl : MonoBehaviour
{
	float timer;
	public MeleeWeaponTrail	m_WeaponTrail_Left;
	public MeleeWeaponTrail m_WeaponTrail_Right;
	public static RobotTrailControl m_pIns;
	static public float start = 1.0f/30;
	static public float end = 1.0f/1;
	static public float MAX_TIME = 1.2f;
	
	public Material[] WeaponTrailMats;
	
	public GameObject m_LHand,m_RHand;
	public GameObject m_LBase,m_RBase;
	
	public Transform m_LBaseHand;
	public Transform m_RBaseHand;
	
	
	Vector3 RTempPos;
	Vector3 LTempPos;
	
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
	
	void Awake()
	{
		m_pIns = this;
		
		m_WeaponTrail_Left.SetRoot(RoleLogic.m_pIns.transform);
		m_WeaponTrail_Right.SetRoot( RoleLogic.m_pIns.transform );
	}

	void Start () 
	{
		RTempPos = m_RBase.transform.localPosition;
		LTempPos = m_LBase.transform.localPosition;
		
		DeActiveHand();
	}

	/// <summary>
	/// Index 1 shows the right hand and 2 shows the left, each attaching its trail to the hand
	/// transform and zeroing its base. Index 3 restores both saved base positions and reattaches
	/// the trails to the bases, but does not hide the hands. Any other index does nothing.
	/// </summary>
	public void ActiveHand(int index)
	{
	
		if(index == 1)
		{
			m_RHand.active = true;
		    m_WeaponTrail_Right.SetBase(m_RBaseHand);
			m_RBase.transform.localPosition = new Vector3(0,0,0);
		}
		else if(index == 2)
		{
		    m_LHand.active = true;
		    m_WeaponTrail_Left.SetBase(m_LBaseHand);
			m_LBase.transform.localPosition = new Vector3(0,0,0);
		}
		else if(index == 3)
		{
			m_RBase.transform.localPosition = RTempPos;
			m_LBase.transform.localPosition = LTempPos;
			
		    m_WeaponTrail_Right.SetBase(m_RBase.transform);
	        m_WeaponTrail_Left.SetBase(m_LBase.transform);
		}
	
	}
	
	public void DeActiveHand()
	{
		m_LHand.active = false;
		m_RHand.active = false;
		
		m_RBase.transform.localPosition = new Vector3(0,0,0);
		m_LBase.transform.localPosition = new Vector3(0,0,0);
		
	}
	
	//根据目标位置 判断能不能攻击得到目标! 
	public bool CanAttackMonster(Vector3 targetPos)
	{
		Vector3 handPos = Vector3.zero;
		if( m_RHand.active && m_LHand.active)
		{
			Vector3 leftPos = m_LHand.transform.position;
		    Vector3 rightPos = m_RHand.transform.position;
			// When both hands are shown, the hand nearer the target is used, and on equal
			// distances the right hand wins.
			handPos = (Vector3.Distance(leftPos, targetPos) < Vector3.Distance(rightPos, targetPos) ) ? leftPos : rightPos ;
		}
		else if(m_RHand.active)
		{
			handPos = m_RHand.transform.position;
		}
		else if(m_LHand.active)
		{
			handPos = m_LHand.transform.position;
		}
		else
			return false;
			
		float distance = Vector3.Distance(handPos,targetPos);
	
		// Reach is strictly under 3 units: a hand 2.9 away gives true, and one exactly 3.0 away
		// gives false.
		if(distance < 3.0f)
			return true;
		
		return false;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// A jump wipes the trail points and then falls through to the next check, which also stops
		// emission because Jumping is not Attacking.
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
		// Emission stops 1.2 seconds after the later of StartRenderTrail and entering Attacking.
		// Within this class, only StartRenderTrail turns it back on.
		if (timer > MAX_TIME)
		{
			m_WeaponTrail_Left.Emit = false;
			m_WeaponTrail_Right.Emit = false;
		}
		
		
	}
}
