/*
 * Runs a chaser character forward along the built roads and turns it at road corners. Awake caches
 * the Animation and CharacterController, then parks the character frozen at the dead position.
 * SpawnAtPosition places it ahead of a given transform and unfreezes it, and MoveToFarAway parks
 * it again. Each externally driven CallUpdate updates DeathLogic, then, unless frozen, snaps the
 * height to the road below, moves forward at the shared speed and checks for a turn.
 * DispatchCommand feeds turn and jump commands, and the Play methods switch clips and the
 * character state.
 */
using UnityEngine;

public class DeathControl : MonoBehaviour {
	
	// This will be the animation component we are working with in our class
	private Animation m_animation;
	
	// The character's controller component on the object
	private CharacterController m_controller;
	
  	//角色的碰撞信息
	private CollisionFlags	m_collisionFlags;
	
	//velocity acc
	private float m_horizontalAccLast	= 0;
	
	private float m_verticalSpeed			= 0.0f;
	
	//命令行为的标记
	private bool m_bIsJumping 				= false;
	private bool m_bIsJumpingReachApex 		= false;
	private bool m_bCommandJump				= false;
	
	/// <summary>
	/// Pending turn for ReachTurnPoint, set by turnCmd or from the road type when dashing, and
	/// reset after each turn.
	/// </summary>
	private ROLE_ACTION m_turnAction	= ROLE_ACTION.ACTION_NONE;
	
	/// <summary>
	/// At most one command queued during a jump; EnableLastCommand hands it to TouchScreenInput and
	/// clears it.
	/// </summary>
	private ROLE_ACTION m_nextAction 		= ROLE_ACTION.ACTION_NONE;
	
	public  CharacterState m_characterState = CharacterState.Running;
	
	//角色动画
	private float m_runAnimationSpeed = 1.2f;
	private float m_jumpAnimationSpeed = 1.0f;
	private float m_attackAnimationSpeed = 1.0f;

	/// <summary>
	/// Scales clip speeds when clips start; e.g. 1.5 plays the run clip at 1.2 × 1.5 = 1.8.
	/// </summary>
	private float m_animSpeedRatio = 1.0f;
	
	private bool m_bCanJump = true;
	
	public bool	m_bHorizontalMove = true;
	public float m_runSpeed = 14.0f;
	
	private float m_horizontalSpeed = 5.0f;
	
	private float m_jumpHeight = 3.0f;
	
	private float m_fLastJumpTime = -1;
	private float m_fJumpRepeatTime = 0.05f;
	private float m_gravity = 30.0f;
	
	private Vector3 m_moveDirection = Vector3.zero;
	
	/// <summary>
	/// While true the character turns by itself at every turn area and turnCmd ignores player
	/// turns.
	/// </summary>
	public bool m_bDash = true;

	/// <summary>
	/// Starts true, so the character ignores movement and commands until SpawnAtPosition clears it.
	/// </summary>
	private bool m_Freeze = true;

	/// <summary>
	/// Gate for ReachTurnPoint, cleared after each completed turn, so another turn needs it set
	/// true from outside.
	/// </summary>
	public bool m_HeroSyncDeathTurning = true;
	
	public static DeathControl m_pIns = null;

	/// <summary>
	/// Parks the character at the dead position with identity rotation and restores dash mode, the
	/// run clip and empty command slots; m_Freeze is left unchanged.
	/// </summary>
	public void	Reset()
	{
		transform.position = Common.ROLE_DEAD_POS;
		transform.localRotation = Quaternion.identity;
		m_moveDirection = transform.TransformDirection(Vector3.forward);

		m_bDash = true;
		m_bCommandJump = false;
		
		InitAnim();

		m_turnAction = ROLE_ACTION.ACTION_NONE;
		m_nextAction = ROLE_ACTION.ACTION_NONE;
	}
	
	public void  SpawnAtPosition(Transform trans)
	{
		m_Freeze = false;

		RoadID curid = SceneBuilder.m_pIns.m_CurrentRoad.m_ID;
		RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(curid);
		// The character appears 15 units along trans.forward and 1.6 up, and the road-shape height
		// below is added on top.
		transform.position = trans.position + new Vector3(0, 1.6f, 0) +
			trans.forward * 15.0f;
		transform.rotation = trans.rotation;
		m_moveDirection = transform.forward;
		switch( info.m_shapeType )
		{
			case RoadShapeType.ROAD_LOW:
				transform.position += new Vector3(0, Common.Enemy_Low_Road_Y_Adjust, 0);
				break;
			case RoadShapeType.ROAD_WALL:
				transform.position += new Vector3(0, Common.Enemy_Normal_Road_Y_Adjust, 0);
				break;
			case RoadShapeType.ROAD_HIGH:
				transform.position += new Vector3(0, Common.Enemy_High_Road_Y_Adjust, 0);
				break;
			default:
				Debug.Log("Error ShapeType in SpawnAtPosition, ShapeType:" + info.m_shapeType);
				break;
		}
		
		m_bDash = true;
		m_bCommandJump = false;
		
		
		InitAnim();
		
		m_turnAction = ROLE_ACTION.ACTION_NONE;
		m_nextAction = ROLE_ACTION.ACTION_NONE;
		
		Debug.Log("SpawnAtPosition:" + this.transform.position);
	}

	public void MoveToFarAway()
	{
		// Freezing first stops CallUpdate movement and command handling before parking.
		m_Freeze = true;

		transform.position = Common.ROLE_DEAD_POS;
	}
	
	/// <summary>
	/// Puts the character back into Running and restarts the looping run clip at the current ratio.
	/// </summary>
	public void InitAnim()
	{
		//设定当前动画状态
		m_characterState = CharacterState.Running;
		//初始化动画状态
		m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
		m_animation["run"].wrapMode = WrapMode.Loop;
		m_animation.Play("run");
	}
	
	void Awake()
	{	
		m_pIns = this;
		
		m_moveDirection = transform.TransformDirection(Vector3.forward);
		
		// Must precede Reset, whose InitAnim plays clips on m_animation.
		RefreshAnimation();
		
		Reset();	
	}

	public void	RefreshAnimation()
	{
		m_animation = (Animation)GetComponentInChildren(typeof(Animation));
		if (!m_animation)
		{
			//  Animation is missing!  Maybe you attached the script to the wrong type of object?  It should be attached to the mesh.
			Debug.LogWarning("Missing the Animtion on the Character");
		}
		
		m_controller = (CharacterController)GetComponent(typeof(CharacterController));
		if (!m_controller)
		{
			//  CharacterController is missing!  Maybe you attached the script to the wrong type of object?  It should be attached to the object with the Animtion.
			Debug.LogWarning("Missing the Character Controller on the Character");
		}
		
		m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
	}
	
	public void	CallUpdate () {
		if (GameUIController.m_pIns.m_PauseGame) {
			return;
		}

 		// DeathLogic updates even while frozen; only movement is skipped.
 		DeathLogic.m_pIns.CallUpdate();

		if (m_Freeze) {
			return;
		}
		
		//跳跃重力基本模拟
		ApplyGravity();
		Vector3 lastPos = transform.position;
			
		// Example: run speed 14 and a multiplier of 1.5 give 21 units per second along
		// m_moveDirection, plus m_verticalSpeed upward.
		Vector3 veloc = m_moveDirection * m_runSpeed * SpeedManager.m_pIns.speed + new Vector3(0, m_verticalSpeed, 0);
		
		veloc *= Time.deltaTime;
		Vector3 xz_veloc = veloc;
		xz_veloc.y = 0;

		m_collisionFlags = m_controller.Move(veloc);
		// The pre-move position lets ReachTurnPoint tell whether this frame's step crossed a turn
		// area.
		ReachTurnPoint(lastPos);
	}

	public float getRoleSpeed()
	{
		return m_runSpeed * SpeedManager.m_pIns.speed;
	}
	
	//重力处理
	private void ApplyGravity()
	{
		// Casts down from height 50 for 100 units, so roads between y = 50 and y = -50 are found.
		Ray ray = new Ray(new Vector3(transform.position.x, 50, transform.position.z), new Vector3(0, -1, 0));

		RaycastHit[] hits = Physics.RaycastAll(ray, 100);
		foreach (RaycastHit hit in hits) {
			// The first hit tagged with a "Road" prefix sets the height 1.6 above it; with no such
			// hit the height stays.
			if (hit.collider.gameObject.tag.Length >= 4 && 
				hit.collider.gameObject.tag.Substring(0, 4) == "Road") {
				transform.position = new Vector3(transform.position.x, hit.point.y, transform.position.z) + 
					new Vector3(0, 1.6f, 0);
				return;
			}	
		}
	}
	
	//跳跃, 未处理double jump
	private void ApplyJumping()
	{	
		//避免再次跳跃
		if (m_fLastJumpTime+ m_fJumpRepeatTime > Time.time) {
			return;
		}
		
		if( IsGrounded()) {
			//落地
			if (m_characterState == CharacterState.Jumping) {
				m_verticalSpeed = 0;
				m_bIsJumping = false;
				m_characterState = CharacterState.Running;//start run
				m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
				m_animation["run"].wrapMode = WrapMode.Loop;
				m_animation.Play("run");

				//启动跳跃期间的消息队列，使跳跃期间的miss也可以有反应
				EnableLastCommand();

				GameObject landEffect = PrefabInterface.m_pIns.PlayEffectOneShot(1, transform.position);
				landEffect.transform.parent = transform;
				landEffect.transform.localPosition -= new Vector3(0, 0, 0.2f);
			}

			if (m_bCanJump && m_bCommandJump) {
				m_verticalSpeed = Common.CalculateJumpVerticalSpeed(m_jumpHeight, m_gravity);
				DidJump();
			}
		}
	}
	
	
	private void DidJumpReachApex()
	{
	}

	private void DidJump()
	{
		m_bIsJumping = true;
		m_bIsJumpingReachApex = false;
		m_fLastJumpTime = Time.time;
		m_bCommandJump = false;
		
		m_characterState = CharacterState.Jumping;

		m_animation["jump"].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
		m_animation["jump"].wrapMode = WrapMode.Once;
		m_animation.CrossFade("jump");
	}
	
	private bool IsGrounded() {
		return (m_collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}
	
	/// <summary>
	/// Turns the character 90 degrees at a corner and returns true when it did; positions are
	/// compared in the current road's local space.
	/// </summary>
	private bool ReachTurnPoint(Vector3 lastPos)
	{
		if ( null == SceneBuilder.m_pIns ) {
			return false;
		}

		// synce with death player
		if( !m_HeroSyncDeathTurning ) {
			return false;
		}
		// Without a dash only a pending turn command turns.
		if( m_turnAction == ROLE_ACTION.ACTION_NONE && !m_bDash ) {
			return false;
		}

		Transform roadTrans = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
		Vector3 curPos = roadTrans.InverseTransformPoint(gameObject.transform.position);
		Vector3 lastLocalPos = roadTrans.InverseTransformPoint( lastPos );	

		RoadInfo road = RoadInfoManager.GetSingleton().GetRoadInfo(
			SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
		if( null == road )
			return false;
		if( m_bDash ) {
			//检查是否真的到达了转角点，注意，此时基准坐标系并没有更新
			if (road.BPassTurnArea(lastLocalPos, curPos) ) {
				curPos = road.GetTurnAreaCenter(curPos);
			} else {
				return false;
			}
		}

		if ( !road.BInTurnArea (curPos) )
			return false;
		
		if (m_bDash) {
			// LargeThanTurnMax may rewrite curPos through ref; when it returns true the adjusted
			// point becomes the world position.
			bool bLargeThanDash = road.LargeThanTurnMax( ref curPos ); 
			
			if( bLargeThanDash )
			{
				gameObject.transform.position = roadTrans.TransformPoint(curPos);
			}
			
			if( road.m_type == RoadType.ROAD_LEFT ) {
				m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
			} else if( road.m_type == RoadType.ROAD_RIGHT ) {
				m_turnAction = ROLE_ACTION.ACTION_TURN_RIGHT;
			} else if( road.m_type == RoadType.ROAD_BOTH_TURN ) {
				// Integer Random.Range excludes 2, so 0 and 1 each pick a side with equal chance.
				int val = Random.Range(0, 2);
				if( 0 == val ) {
					m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
				} else {
					m_turnAction = ROLE_ACTION.ACTION_TURN_RIGHT;
				}
			} else {
				Debug.LogError("Dash Turn Error");
				m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
			}
		}
		
		Vector3 worldTargetPos = Vector3.zero;
		float turnAngle = 0;
		
		if (m_turnAction == ROLE_ACTION.ACTION_TURN_LEFT) {
			worldTargetPos = SceneBuilder.m_pIns.m_NextLeftRoad.m_Obj.transform.position;
			turnAngle = -90.0f;
		} else {
			worldTargetPos = SceneBuilder.m_pIns.m_NextRightRoad.m_Obj.transform.position;
			turnAngle = 90.0f;
		}
		
		Quaternion localRotation =  Quaternion.AngleAxis(turnAngle, Vector3.up);
		gameObject.transform.localRotation *= localRotation;
		m_moveDirection = transform.forward;
		
		//修正坐标
		if( Mathf.Abs(m_moveDirection.x) > Mathf.Abs(m_moveDirection.z) )
		{
			transform.position = new Vector3(transform.position.x, 
				transform.position.y, worldTargetPos.z);
		}else
		{
			transform.position = new Vector3(worldTargetPos.x, 
				transform.position.y, transform.position.z);	
		}
		
		m_HeroSyncDeathTurning = false;
		
		//取消转向行为
		m_turnAction = ROLE_ACTION.ACTION_NONE;
		
		return true;
	}
	
	private Vector3 UpdateHorizontalMove(Vector3 move)
	{
		return move;
	}
	
	public void DispatchCommand(ROLE_ACTION act)
	{
		if (m_Freeze) {
			return;
		}

		switch(act) {
		case ROLE_ACTION.ACTION_NONE:
			break;
		case ROLE_ACTION.ACTION_JUMP:
			jumpCmd();
			break;
		case ROLE_ACTION.ACTION_TURN_LEFT:
			turnCmd(act);
			break;
		case ROLE_ACTION.ACTION_TURN_RIGHT:
			turnCmd(act);
			break;
		case ROLE_ACTION.ACTION_ATTACK:
			attackCmd();
			break;
		default:
			break;
		}
	}
	
	private void	turnCmd(ROLE_ACTION action)
	{
		// In dash mode turns come from the road type, so player turns are dropped.
		if ( null == SceneBuilder.m_pIns || m_bDash ) {
			return;
		}
		
		Transform roadTrans = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
		Vector3 curPos = roadTrans.InverseTransformPoint(gameObject.transform.position);
		
		RoadInfo road = RoadInfoManager.GetSingleton().GetRoadInfo(
			SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
		if( null == road )
			return;
		// A turn is stored only inside the commanded-turn area; ReachTurnPoint applies it later.
		if ( !road.BCanCommanTurn(curPos))
			return ;

		
		m_turnAction = action;
	}
	
	private void	jumpCmd()
	{
		// A jump pressed mid-jump is queued as the next action unless one is already waiting, and
		// is not started now.
		if (m_characterState == CharacterState.Jumping) {
			if( ROLE_ACTION.ACTION_NONE == m_nextAction) {
				m_nextAction = ROLE_ACTION.ACTION_JUMP;
			}
			return;
		}
		
		m_bCommandJump = true;
	}
	
	private void	attackCmd()
	{
	}
	
	private void EnableLastCommand()
	{
		if (m_nextAction == ROLE_ACTION.ACTION_NONE) {
			return;
		}
		
		TouchScreenInput.m_pIns.SetLastCommand(m_nextAction);
		
		m_nextAction = ROLE_ACTION.ACTION_NONE;
	}
	
	public void _event_Animation_End()
	{
		if (m_characterState == CharacterState.Jumping) {
			return;
		}
		
		m_characterState = CharacterState.Running;
		PlayRunAnim();
		
		// Replays a command queued during the previous action.
		EnableLastCommand();
	}

	public void	PlayHurtAnim()
	{
		// Hurt and injure only interrupt a running, unfrozen character.
		if (m_characterState != CharacterState.Running || m_Freeze ) {
			return;
		}
		m_animation["hurt"].speed = m_runAnimationSpeed * m_animSpeedRatio;
		m_animation["hurt"].wrapMode = WrapMode.Loop;
		m_animation.CrossFade("hurt");
		
		if (m_characterState == CharacterState.Attacking) {
			m_characterState = CharacterState.Running;
		}
		
		// Parented so the blood effect follows the character.
		GameObject mObject = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BLOOD);
		mObject.transform.position = gameObject.transform.position;
		mObject.transform.parent = gameObject.transform;
	}

	public void	PlayInjureAnim()
	{
		if (m_characterState != CharacterState.Running  || m_Freeze) {
			return;
		}

		// Injuring blocks further hurt or injure calls until InitAnim or _event_Animation_End
		// restores Running.
		m_characterState = CharacterState.Injuring;
		m_animation["injure"].speed = m_runAnimationSpeed * m_animSpeedRatio;
		m_animation["injure"].wrapMode = WrapMode.Loop;
		m_animation["injure"].speed = 0.5f;
		m_animation.CrossFade("injure");

		GameObject mObject = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BLOOD);
		mObject.transform.position = gameObject.transform.position;
		mObject.transform.parent = gameObject.transform;
	}

	public void	PlayRunAnim()
	{
		// An ongoing jump clip is left alone.
		if (m_characterState == CharacterState.Jumping) {
			return;
		}
		
		InitAnim();
	}
	
	public CharacterState	getCharacterState()
	{
		return m_characterState;
	}

	public void	SetAnimSpeedRation(float ratio)
	{
		// Only stored; it takes effect when InitAnim, RefreshAnimation or PlayHurtAnim next set a
		// clip speed.
		m_animSpeedRatio = ratio;
	}
}
