/*
 * Moves the runner character each frame and turns player commands into jumps, attacks and turns.
 * An outside caller drives CallUpdate, which applies gravity and jump state, builds a forward move
 * from the run speed and the global speed factor, adds tilt steering, moves the
 * CharacterController, and then checks turn points and tutorial hints against the position from
 * before the move. DispatchCommand only records intent: a jump flag, a pending turn or an attack
 * animation. While the character is busy it instead parks one follow-up action in m_nextAction,
 * which is handed back to TouchScreenInput when a jump lands or an animation ends. Awake must run
 * before Reset, Revive or CallUpdate because they use the cached transform, and RefreshAnimation
 * must run before the first CallUpdate because it fetches the controller.
 */
using UnityEngine;

public class RoleControl : MonoBehaviour
{
    public Animation m_animation;
	/// <summary>
	/// Assigned in Awake, so the last instance to wake is the one every caller reaches, including
	/// Revive here.
	/// </summary>
	public static RoleControl m_pIns = null;
	
    /// <summary>
    /// Gates input: jumpCmd queues while Jumping, attackCmd queues unless Running, and
    /// _event_Animation_End does nothing while Jumping.
    /// </summary>
    public CharacterState m_characterState = CharacterState.Running;

    private CharacterController m_controller;
    /// <summary>
    /// Flags from the last Move call in CallUpdate; IsGrounded reads CollidedBelow from here, so
    /// grounding reflects the previous move, not the coming one.
    /// </summary>
    private CollisionFlags m_collisionFlags;

    private float m_runAnimationSpeed = 1.2f;
    private float m_jumpAnimationSpeed = 1.0f;
    private float m_attackAnimationSpeed = 1.0f;
    /// <summary>
    /// Scales run and jump clip speeds but never the attack clip; it takes effect only when those
    /// speeds are next assigned.
    /// </summary>
    private float m_animSpeedRatio = 1.0f;

    private bool m_bControllable = true;
    private bool m_bCanJump = true;

    public bool m_bHorizontalMove = true;
	public float m_runSpeed = 14.0f;
    private float m_horizontalSpeed = 10.0f;
    /// <summary>
    /// Last accepted tilt reading; it only changes when a new reading differs by more than
    /// Common.ACCLERATION_DELTA_THREHOLD.
    /// </summary>
    private float m_horizontalAccLast = 0.0f;

    /// <summary>
    /// Units per second; zeroed on ground, reduced by m_gravity each second in the air, and set
    /// from the jump height on takeoff.
    /// </summary>
    private float m_verticalSpeed = 0.0f;
    private float m_jumpHeight = 3.0f;
    private bool m_bIsJumping = false;
    private bool m_bIsJumpingReachApex = false;
    private bool m_bCommandJump = false;

    /// <summary>
    /// Starting at -1 keeps the repeat guard from blocking the first jump: at Time.time 0, -1 +
    /// 0.05 is not greater than 0.
    /// </summary>
    private float m_fLastJumpTime = -1f;
    private float m_fJumpRepeatTime = 0.05f;

    private float m_gravity = 30.0f;

    /// <summary>
    /// World-space forward; refreshed from the transform in Awake, Reset and after every turn so
    /// that movement follows facing.
    /// </summary>
    private Vector3 m_moveDirection = Vector3.zero;

    // Player's transform in world space
    private Transform m_MyTransform;

    /// <summary>
    /// While true, ReachTurnPoint turns automatically at every turn area, UpdateIsDead and building
    /// hits do not kill, and PlayHurtAnim is ignored.
    /// </summary>
    public bool m_bDash = false;
    
    public bool m_bDead = false;


    /// <summary>
    /// Turn requested by turnCmd; ReachTurnPoint consumes it inside the turn area and resets it to
    /// ACTION_NONE.
    /// </summary>
    private ROLE_ACTION m_turnAction;
    /// <summary>
    /// One-slot queue for a jump or attack requested while busy; the first request wins until
    /// EnableLastCommand forwards and clears it.
    /// </summary>
    public ROLE_ACTION m_nextAction = ROLE_ACTION.ACTION_NONE;

    /// <summary>
    /// Puts the player at Common.START_POS with identity rotation, clears flags and queued actions,
    /// restarts the run clip and hides hero effect objects; unlike Revive it leaves m_verticalSpeed
    /// and m_bIsJumping untouched.
    /// </summary>
    public void Reset()
    {
        m_MyTransform.position = Common.START_POS;
        m_MyTransform.localRotation = Quaternion.identity;
		
        // Recomputed after the rotation reset so the next move goes along the new facing.
        m_moveDirection = m_MyTransform.TransformDirection(Vector3.forward);

        m_bDead = false;
        m_bDash = false;
        m_bCommandJump = false;
        Shadow.m_pIns.SetRenderEnable(true);
        InitAnim();
        m_turnAction = ROLE_ACTION.ACTION_NONE;
        m_nextAction = ROLE_ACTION.ACTION_NONE;

        if (DemonTrailControl.m_pIns != null)
        {
            DemonTrailControl.m_pIns.UnActiveWaveObjects();
        }

        if (RobotTrailControl.m_pIns != null)
        {
            RobotTrailControl.m_pIns.DeActiveHand();
        }
    }

    public void InitAnim()
    {
        m_characterState = CharacterState.Running;	
		m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["run"].wrapMode = WrapMode.Loop;
        m_animation.Play("run");
    }

    /// <summary>
    /// Restores hero logic, puts the player 3 units along the current road object's forward from
    /// its origin, drops it onto the road surface, adds a per-shape height offset and clears jump
    /// and action state. It ends with every clip paused, so the caller has to call ContinueAnim
    /// before running resumes.
    /// </summary>
    public void Revive()
    {
        if (TutorialManager.m_pIns.m_Enable)
        {
            RoleLogic.m_pIns.ChangeTutorialHero();
        }
        else
        {
            RoleLogic.m_pIns.LogicInfoInit();
        }

        CreateRoadInfo CRI = SceneBuilder.m_pIns.GetCurrentRoad();
        
        //set player position
        m_MyTransform.position = CRI.m_Obj.transform.position + CRI.m_Obj.transform.forward * 3f;
        // The ray starts at y 50 and reaches 100 units down, so surfaces between y 50 and -50 are
        // found.
        Ray rayDown = new Ray(new Vector3(m_MyTransform.position.x, 50f, m_MyTransform.position.z), new Vector3(0, -1, 0));
        RaycastHit[] hits = Physics.RaycastAll(rayDown, 100);
        for (int i = 0; i < hits.Length; ++i)
        {
            // The length test comes first because Substring(0, 4) throws on shorter tags; "Bus" is
            // skipped and "Road_A" is accepted.
            if (hits[i].collider.gameObject.tag.Length < 4)
            {
                continue;
            }
            if (hits[i].collider.gameObject.tag.Substring(0, 4) != "Road")
            {
                continue;
            }
            // The first Road-tagged hit in the returned array sets the height; with no such hit
            // the player keeps the road object's height.
            m_MyTransform.position = new Vector3(m_MyTransform.position.x, hits[i].point.y, m_MyTransform.position.z);
            break;
        }

        RoadID currentRoad = SceneBuilder.m_pIns.m_CurrentRoad.m_ID;
        RoadInfo ri = RoadInfoManager.GetSingleton().GetRoadInfo(currentRoad);

        // m_pIns is this instance from Awake, so these offsets move this player; shapes not listed
        // keep the raycast height and only log.
        switch (ri.m_shapeType)
        {
            case RoadShapeType.ROAD_LOW:
                {
                    m_pIns.transform.position += new Vector3(0, Common.Enemy_Low_Road_Y_Adjust, 0);
                }
                break;
            case RoadShapeType.ROAD_WALL:
                {
                    m_pIns.transform.position += new Vector3(0, Common.Enemy_Normal_Road_Y_Adjust, 0);
                }
                break;
            case RoadShapeType.ROAD_HIGH:
                {
                    m_pIns.transform.position += new Vector3(0, Common.Enemy_Normal_Road_Y_Adjust, 0);
                }
                break;
            default:
                Debug.Log("Error ShapeType in Revive, ShapeType:" + ri.m_shapeType);
                break;
        }


        m_bDead = false;
        m_bDash = false;
        m_bCommandJump = false;
        m_verticalSpeed = 0.0f;
        m_bIsJumping = false;
        Shadow.m_pIns.SetRenderEnable(true);
        m_characterState = CharacterState.Running;
        m_animation.Play("run");

        m_turnAction = ROLE_ACTION.ACTION_NONE;
        m_nextAction = ROLE_ACTION.ACTION_NONE;

        // Freezes jump, run and attack1 at speed 0, so the run clip started just above holds still
        // until ContinueAnim.
        m_pIns.PauseAnim();

        if (DemonTrailControl.m_pIns != null)
        {
            DemonTrailControl.m_pIns.UnActiveWaveObjects();
        }

        if (RobotTrailControl.m_pIns != null)
        {
            RobotTrailControl.m_pIns.DeActiveHand();
        }
    }
	/// <summary>
	/// Only these three clips are frozen; attack2, attack3 and hurt keep their speeds.
	/// </summary>
	public void PauseAnim(){
		m_animation["jump"].speed = 0;
        m_animation["run"].speed = 0;
		m_animation["attack1"].speed = 0;
	}
	/// <summary>
	/// Restores the speeds RefreshAnimation sets; attack1 ignores m_animSpeedRatio.
	/// </summary>
	public void ContinueAnim(){
		m_animation["jump"].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
        m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
		m_animation["attack1"].speed = m_attackAnimationSpeed;
	}

    /// <summary>
    /// Caches the transform and initial forward; other methods dereference m_MyTransform without
    /// checking it.
    /// </summary>
    void Awake()
    {
		m_pIns=this;
        m_MyTransform = transform;
        m_moveDirection = m_MyTransform.TransformDirection(Vector3.forward);
    }


	/// <summary>
	/// Fetches the CharacterController that CallUpdate moves and applies clip speeds. The
	/// missing-component checks only log a warning, and the code below still indexes m_animation.
	/// </summary>
	public void RefreshAnimation()
	{
		if (null == m_animation)
        {
            Debug.LogWarning("Missing the Animtion on the Character");
        }

        m_controller = (CharacterController)GetComponent(typeof(CharacterController));
        if (null == m_controller)
        {
            Debug.LogWarning("Missing the Character Controller on the Character");
        }


        m_animation["jump"].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
        m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["attack1"].speed = m_attackAnimationSpeed;
	}

	
    /// <summary>
    /// Per-frame step called from outside rather than by Unity. It does nothing while the game is
    /// paused, and from the point a death is detected on, no movement happens.
    /// </summary>
    public void CallUpdate()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        UpdateIsDead();
        if (!m_bControllable || m_bDead)
        {
            return;
        }
        // Gravity runs before jumping because ApplyGravity zeroes vertical speed on ground and
        // ApplyJumping may then replace it with takeoff speed in the same frame.
        ApplyGravity();
        ApplyJumping();

        Vector3 lastPos = m_MyTransform.position;

        // Example: run speed 14, speed factor 1.5 and vertical -3 give 21 forward and -3 up per
        // second; at deltaTime 0.02 that is 0.42 forward and 0.06 down.
        Vector3 move = m_moveDirection * m_runSpeed * SpeedManager.m_pIns.speed + new Vector3(0, m_verticalSpeed, 0);
        move *= Time.deltaTime;
        move = UpdateHorizontalMove(move);
        // Distance counts the horizontal part only, including the steering offset, so rising and
        // falling add nothing; in the example above it adds 0.42.
        Vector3 tmp = move;
        tmp.y = 0;

        GameUIController.m_pIns.m_Distance += tmp.magnitude;
        GameUIController.m_pIns.UpdateGameNumberDisplay();

        m_collisionFlags = m_controller.Move(move);

        // Both checks get the position from before the move so that they can detect crossing a
        // point between two frames.
        ReachTurnPoint(lastPos);
        CheckTutorialEvent(lastPos);

    }

    
    
	/// <summary>
	/// Same forward speed CallUpdate uses, without vertical speed or steering.
	/// </summary>
	public float getRoleSpeed(){
		return m_runSpeed * SpeedManager.m_pIns.speed;
	}
	
    private void ApplyGravity()
    {
        if (!m_bControllable)
        {
            return;
        }

        // The apex is noticed in the first frame of a jump whose vertical speed is no longer
        // positive; DidJump clears the flag, so this fires once per jump.
        if (m_bIsJumping && !m_bIsJumpingReachApex && m_verticalSpeed <= 0.0f)
        {
            m_bIsJumpingReachApex = true;
            DidJumpReachApex();
        }

        // On ground the speed is zeroed so it does not build up; in the air, with gravity 30 and
        // deltaTime 0.02, it drops by 0.6 each frame.
        if (IsGrounded())
        {
            m_verticalSpeed = 0;
        }
        else
        {
            m_verticalSpeed -= m_gravity * Time.deltaTime;
        }
    }

    private void ApplyJumping()
    {
        // Prevent jumping too fast after each other
        if (m_fLastJumpTime + m_fJumpRepeatTime > Time.time)
        {
            return;
        }

        // Example of the guard above: after a jump at 10.00 s, nothing here runs until Time.time
        // reaches 10.05. This way the frames right after takeoff, when the last Move may still
        // report ground, do not count as a landing.
        if (IsGrounded())
        {
            // Landing: back to the looping run clip, then any action queued in the air is
            // replayed.
            if (m_characterState == CharacterState.Jumping)
            {
                m_verticalSpeed = 0;
                m_bIsJumping = false;
                m_characterState = CharacterState.Running;                
                m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
                m_animation["run"].wrapMode = WrapMode.Loop;
                m_animation.Play("run");
                EnableLastCommand();

                // The landing effect is parented to the player and shifted 0.2 back locally so it
                // follows the runner.
                GameObject effect = PrefabInterface.m_pIns.PlayEffectOneShot(1, m_MyTransform.position);
                effect.transform.parent = m_MyTransform;
                effect.transform.localPosition = effect.transform.localPosition - new Vector3(0, 0, 0.2f);
            }
            // A jump starts only from the ground; a jump pressed in the air goes through
            // m_nextAction instead of this flag.
            if (m_bCanJump && m_bCommandJump)
            {

                // Takeoff speed comes from m_jumpHeight 3 and m_gravity 30, the same gravity
                // ApplyGravity subtracts.
                m_verticalSpeed = Common.CalculateJumpVerticalSpeed(m_jumpHeight, m_gravity);
				DidJump();
            }
        }
    }

    // This event is sent when the character instantly reached the apex of its jump
    private void DidJumpReachApex()
    {
        
    }

    // This event is sent when the character started a jump
    private void DidJump()
    {
        // Records the jump start for the repeat guard and the apex check.
        m_bIsJumping = true;
        m_bIsJumpingReachApex = false;
        m_fLastJumpTime = Time.time;

        // Clearing the command makes one press give one jump.
        m_bCommandJump = false;

        m_characterState = CharacterState.Jumping;
        m_animation["jump"].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
        m_animation["jump"].wrapMode = WrapMode.Once;
        m_animation.CrossFade("jump");
        RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKilling = false;
    }
	
    /// <summary>
    /// Depends on the flags from the previous Move, so it is false until the first CallUpdate has
    /// moved the controller.
    /// </summary>
    private bool IsGrounded()
    {
        return (m_collisionFlags & CollisionFlags.CollidedBelow) != 0;
    }
	


    /// <summary>
    /// Runs only in the tutorial and compares road-local positions. A turn tip is shown when the
    /// player comes within 20 units of the turn point; only otherwise is the block (jump) tip
    /// checked.
    /// </summary>
    private void CheckTutorialEvent(Vector3 lastPos)
    {
        if (!TutorialManager.m_pIns.m_Enable)
        {
            return;
        }
        if (null == SceneBuilder.m_pIns)
        {
            return;
        }
        Transform transformRoad = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
        // Road-local coordinates let RoadInfo test positions in the road's own frame whatever its
        // world orientation.
        Vector3 posNow = transformRoad.InverseTransformPoint(m_MyTransform.position);
        Vector3 posLast = transformRoad.InverseTransformPoint(lastPos);

        RoadInfo ri = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
        if (ri == null)
        {
            return;
        }
        if (ri.ReachObjectDistanceFromTurnPoint(posLast, posNow, 20f))
        {
            if (ri.m_type == RoadType.ROAD_LEFT)
            {
                TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_LEFT);
            }
            else if (ri.m_type == RoadType.ROAD_RIGHT)
            {
                TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_RIGHT);
            }
        }
        else if (ri.ReachObjectDistanceFromBlocks(posLast, posNow, 20f))
        {
            TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_UP);
        }
    }

    /// <summary>
    /// Performs a turn when one is pending, or at any turn area while dashing, and returns whether
    /// it turned.
    /// </summary>
    private bool ReachTurnPoint(Vector3 lastPos)
    {
        if (m_turnAction == ROLE_ACTION.ACTION_NONE && m_bDash == false)
        {
            return false;
        }
        if (null == SceneBuilder.m_pIns)
        {
            return false;
        }
        Transform transformRoad = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;

        Vector3 posNow = transformRoad.InverseTransformPoint(m_MyTransform.position);
        Vector3 posLast = transformRoad.InverseTransformPoint(lastPos);

        RoadInfo ri = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
        if (ri == null)
        {
            return false;
        }
        {
            // A dash tests whether the turn area was crossed between the two positions, so a fast
            // frame cannot skip it, and snaps to the area centre. A normal run needs the current
            // position inside the area.
            if (m_bDash)
            {
                if (ri.BPassTurnArea(posLast, posNow))
                {
                    posNow = ri.GetTurnAreaCenter(posNow);
                }
                else
                {
                    return false;
                }
            }
            else if (!ri.BInTurnArea(posNow))
            {
                return false;
            }
			
            // A normal run keeps a mismatched turn pending and retries it each frame; a dash
            // ignores the mismatch because it picks its own direction below.
            if (!Common.TURN_MATCH_ROAD(ri.m_type, m_turnAction))
            {
                if (!m_bDash)
                {
                    return false;
                }
            }
        }

        if (m_bDash)
        {
            // Moves the player to the turn area centre in world space before turning.
            m_MyTransform.position = transformRoad.TransformPoint(posNow);

            if (ri.m_type == RoadType.ROAD_LEFT)
            {
                m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
            }
            else if (ri.m_type == RoadType.ROAD_RIGHT)
            {
                m_turnAction = ROLE_ACTION.ACTION_TURN_RIGHT;
            }
            else if (ri.m_type == RoadType.ROAD_BOTH_TURN)
            {
                // The int overload of Random.Range excludes 2, so left and right are equally
                // likely.
                int random = Random.Range(0, 2);
                if (random == 0)
                {
                    m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
                }
                else
                {
                    m_turnAction = ROLE_ACTION.ACTION_TURN_RIGHT;
                }
            }
            else
            {
                Debug.LogError("Dash Turn Error");
                m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
            }
        }

        // Death systems are told about the turn before the scene and player rotate.
        DeathControl.m_pIns.m_HeroSyncDeathTurning = true;
        DeathLogic.m_pIns.HeroTurningMsg(m_turnAction);

        SoundController.m_pIns.PlaySoundByName("Turning");
        
        if (m_bDash)
        {
            // Passed by ref so the call can change posNow before the height floor below is
            // applied.
            ri.LargeThanTurnMax(ref posNow);

            float posCompensate = 0.0f;

            // Per-shape floor on local height; for example ROAD_LOW lifts y -1.5 to -1.1 and
            // leaves 0.3 as it is. Other shapes use posNow.y, so nothing changes.
            switch (ri.m_shapeType)
            {
                case RoadShapeType.ROAD_HIGH:
                case RoadShapeType.ROAD_WALL_TO_HIGH:
                    {
                        posCompensate = 1.9f;
                    }
                    break;
                case RoadShapeType.ROAD_WALL:
                case RoadShapeType.ROAD_HIGH_TO_WALL:
                case RoadShapeType.ROAD_LOW_TO_WALL:
                    {
                        posCompensate = -0.1f;
                    }
                    break;
                case RoadShapeType.ROAD_LOW:
                case RoadShapeType.ROAD_WALL_TO_LOW:
                    {
                        posCompensate = -1.1f;
                    }
                    break;
                default:
                    {
                        posCompensate = posNow.y;
                    }
                    break;

            }
            if (posNow.y < posCompensate)
            {
                posNow.y = posCompensate;
            }

            m_MyTransform.position = transformRoad.TransformPoint(posNow);
        }


        float turnDegree = 0;

        // The scene is redirected with the same action that decides the player's rotation below.
        SceneBuilder.m_pIns.MoveToDirection(m_turnAction);

		
        // Only ACTION_TURN_LEFT gives -90; every other value, including one set by the dash
        // fallback, turns by +90, clockwise seen from above.
        if (m_turnAction == ROLE_ACTION.ACTION_TURN_LEFT)
        {
            turnDegree = -90;
        }
        else
        {
            turnDegree = 90;
        }
        //player itself
        Quaternion QuaYaw = Quaternion.AngleAxis(turnDegree, Vector3.up);
        // Rotations stack, so two right turns leave the player facing back.
        gameObject.transform.localRotation *= QuaYaw;

		
        // Later moves follow the new facing.
        m_moveDirection = m_MyTransform.forward;
            
        // Cleared so that each turn needs a new command.
        m_turnAction = ROLE_ACTION.ACTION_NONE;

        return true;
    }

    /// <summary>
    /// Returns move plus sideways steering. In the Windows editor A and D shift it by a fixed 0.05
    /// per frame, not scaled by time. Tilt is read only on Android and iPhone, and only when
    /// m_bHorizontalMove is set.
    /// </summary>
    private Vector3 UpdateHorizontalMove(Vector3 move)
    {
        //PC Debug
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKey(KeyCode.A))
            {
                move -= m_MyTransform.right * 0.05f;
                return move;
            }
            else if (Input.GetKey(KeyCode.D))
            {
                move += m_MyTransform.right * 0.05f;
                return move;
            }
        }

		if (Application.platform != RuntimePlatform.Android &&
			Application.platform != RuntimePlatform.IPhonePlayer)
		{
			return move;
		}

        if (!m_bHorizontalMove)
        {
            return move;
        }

        // The tilt is negated, then clamped to plus or minus Common.ACCLERATION_RANGE.
        float originAccelerationX = -Input.acceleration.x;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            originAccelerationX = -Input.acceleration.x;
        }
        float accelerationX = Mathf.Clamp(originAccelerationX, -Common.ACCLERATION_RANGE, Common.ACCLERATION_RANGE);



        // remove acceleration jitter
        float accDelta = accelerationX - m_horizontalAccLast;
        // Small changes keep the previous accepted value, so the target lane holds still under
        // hand tremor.
        if (Mathf.Abs(accDelta) > Common.ACCLERATION_DELTA_THREHOLD)
        {
            m_horizontalAccLast = accelerationX;
        }

        //move horizontal by acceleration
        float rawHorizontal = -m_horizontalAccLast * 3f;
        // Example: accepted tilt 0.2 gives -0.6; 0.5 gives -1.5, clamped to -1.
        rawHorizontal = Mathf.Clamp(rawHorizontal, -1.0f, 1.0f);



        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            rawHorizontal = -1.0f;
        }

        // The target is a road-local x; subtracting the current local x leaves the remaining
        // offset, so a target of -0.6 with current x 0.4 leaves -1.0.
        Vector3 horizontal = new Vector3(rawHorizontal, 0, 0);
        Transform transformRoad = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
        Vector3 dstPos = transformRoad.InverseTransformPoint(m_MyTransform.position);
        horizontal.x -= dstPos.x;
        horizontal = m_MyTransform.TransformDirection(horizontal);

        Vector3 horizontalUnit = horizontal;
        horizontalUnit.Normalize();

        float rotateSensitivity = GameUIController.m_pIns.m_SensitivityRate;
        // The floor of 0.1 keeps steering from stopping at low sensitivity settings.
        if (rotateSensitivity < 0.1)
        {
            rotateSensitivity = 0.1f;
        }

        Debug.Log("Input.accelerationX:" + Input.acceleration.x + "  Input.accelerationY:" + Input.acceleration.y);
        // Step is direction × 10 × sensitivity × deltaTime, for example 0.2 at sensitivity 1 and
        // 0.02 s. It is capped at the remaining offset, so 0.1 left gives 0.1 and never overshoots
        // the target.
        Vector3 horizontalOffset = horizontalUnit * (m_horizontalSpeed * rotateSensitivity) * Time.deltaTime;
        if (horizontalOffset.magnitude > horizontal.magnitude)
        {
            horizontalOffset = horizontal;
        }
        move += horizontalOffset;
        return move;
    }
    
    /// <summary>
    /// Ignored once dead; any command other than attack first hides the demon wave objects and the
    /// robot hand.
    /// </summary>
    public void DispatchCommand(ROLE_ACTION act)
    {
        if (m_bDead)
        {
            return;
        }

        if (act != ROLE_ACTION.ACTION_ATTACK && RobotTrailControl.m_pIns != null)
        {
            RobotTrailControl.m_pIns.DeActiveHand();
        }
        if (act != ROLE_ACTION.ACTION_ATTACK && DemonTrailControl.m_pIns != null)
        {
            DemonTrailControl.m_pIns.UnActiveWaveObjects();
        }

        switch (act)
        {
            case ROLE_ACTION.ACTION_NONE:
                break;
            case ROLE_ACTION.ACTION_JUMP:
                jumpCmd();
                break;
            case ROLE_ACTION.ACTION_TURN_LEFT:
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

    /// <summary>
    /// Rejected during a dash, which picks its own direction, and outside the road's command
    /// window. A later accepted call overwrites an earlier pending turn.
    /// </summary>
    private void turnCmd(ROLE_ACTION action)
    {
        if (null == SceneBuilder.m_pIns)
        {
            return;
        }
        if (m_bDash)
        {
            return;
        }
        Transform transformRoad = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
        Vector3 posNow = transformRoad.InverseTransformPoint(m_MyTransform.position);
        RoadInfo ri = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);

        if (ri == null)
        {
            return;
        }
        if (!ri.BCanCommanTurn(posNow))
        {
            return;
        }
        m_turnAction = action;
    }

    private void jumpCmd()
    {
        // In the air a jump is only queued, and only if the slot is empty; the sound plays only
        // when the jump flag is actually set.
        if (m_characterState == CharacterState.Jumping)
        {
            if (m_nextAction == ROLE_ACTION.ACTION_NONE)
            {
                m_nextAction = ROLE_ACTION.ACTION_JUMP;
            }
            return;
        }
		
        m_bCommandJump = true;

        RoleLogic.m_pIns.PlayHeroSound("Jump");
    }

    /// <summary>
    /// Attacks start only while Running; otherwise they are queued like jumps. Outside the tutorial
    /// the clip name from RoleLogic chooses per-hero effects, and magician spells are delayed
    /// through Invoke by method name.
    /// </summary>
    private void attackCmd()
    {
        if (m_characterState != CharacterState.Running)
        {
            if (m_nextAction == ROLE_ACTION.ACTION_NONE)
            {
                m_nextAction = ROLE_ACTION.ACTION_ATTACK;
            }
            return;
        }
        string stateAttackAnim = RoleLogic.m_pIns.GetAttackAnim();

        if (TutorialManager.m_pIns.m_Enable == false && RoleLogic.m_pIns.m_RoleType == RoleType.DEMON_HERO)
        {
            if (stateAttackAnim == "attack1")
            {
                DemonTrailControl.m_pIns.ActiveWaveObject(1);
                DemonTrailControl.m_pIns.m_WeaponTrail_Right.ChangeTrailMaterial(DemonTrailControl.m_pIns.WeaponTrailMats[0]);
            }
            else if (stateAttackAnim == "attack2")
            {
                DemonTrailControl.m_pIns.ActiveWaveObject(2);
                DemonTrailControl.m_pIns.m_WeaponTrail_Right.ChangeTrailMaterial(DemonTrailControl.m_pIns.WeaponTrailMats[1]);
            }
            else if (stateAttackAnim == "attack3")
            {
                DemonTrailControl.m_pIns.ActiveWaveObject(3);
                DemonTrailControl.m_pIns.m_WeaponTrail_Right.ChangeTrailMaterial(DemonTrailControl.m_pIns.WeaponTrailMats[2]);
            }
        }

        if (TutorialManager.m_pIns.m_Enable == false && RoleLogic.m_pIns.m_RoleType == RoleType.ROBOT_HERO)
        {
            if (stateAttackAnim == "attack1")
            {
                RobotTrailControl.m_pIns.m_WeaponTrail_Right.ChangeTrailMaterial(RobotTrailControl.m_pIns.WeaponTrailMats[0]);
                RobotTrailControl.m_pIns.ActiveHand(1);
            }
            else if (stateAttackAnim == "attack2")
            {
                RobotTrailControl.m_pIns.m_WeaponTrail_Left.ChangeTrailMaterial(RobotTrailControl.m_pIns.WeaponTrailMats[0]);
                RobotTrailControl.m_pIns.ActiveHand(2);
            }
            else if (stateAttackAnim == "attack3")
            {
                RobotTrailControl.m_pIns.ActiveHand(3);
                RobotTrailControl.m_pIns.m_WeaponTrail_Left.ChangeTrailMaterial(RobotTrailControl.m_pIns.WeaponTrailMats[2]);
                RobotTrailControl.m_pIns.m_WeaponTrail_Right.ChangeTrailMaterial(RobotTrailControl.m_pIns.WeaponTrailMats[0]);
            }
            else
            {
                RobotTrailControl.m_pIns.DeActiveHand();
            }
        }

        if (TutorialManager.m_pIns.m_Enable == false && RoleLogic.m_pIns.m_RoleType == RoleType.MAN_MAGICIAN)
        {
            if (stateAttackAnim == "attack1")
            {
                Invoke("callbackMagicIce", 0.2f);
            }
            else if (stateAttackAnim == "attack2")
            {
                Invoke("callbackMagicFire", 0.5f);
            }
            else if (stateAttackAnim == "attack3")
            {
                Invoke("callbackMagicHoly", 0.5f);
            }
        }

        // The clip plays once at the unscaled attack speed; the state stays Attacking until
        // _event_Animation_End sets Running.
        m_animation[stateAttackAnim].speed = m_attackAnimationSpeed;
        m_animation[stateAttackAnim].wrapMode = WrapMode.Once;
        m_animation.Play(stateAttackAnim);
        m_characterState = CharacterState.Attacking;

        // The tutorial always uses WeaponTrailControl, whatever the hero type.
        if(TutorialManager.m_pIns.m_Enable)
        {
            WeaponTrailControl.m_pIns.StartRenderTrail();
        }else{
            switch(RoleLogic.m_pIns.m_RoleType)
            {
                case RoleType.MAN_HERO:
                    WeaponTrailControl.m_pIns.StartRenderTrail();
                    break;
                case RoleType.GIRL_HERO:
                    GirlWeaponTrailControl.m_pIns.StartRenderTrail();
                    break;
                case RoleType.GIRL_DANCER:
                    DancerTrailControl.m_pIns.StartRenderTrail();
                    break;
                case RoleType.MAN_MAGICIAN:
                    MagicianTrailControl.m_pIns.StartRenderTrail();
                    break;
                case RoleType.DEMON_HERO:
                    DemonTrailControl.m_pIns.StartRenderTrail();
                    break;
                case RoleType.ROBOT_HERO:
                    RobotTrailControl.m_pIns.StartRenderTrail();
                    break;
                default:
                    break;
            }
        }        
    }

    private void callbackMagicFire()
    {
        // The spawn point is read when the delayed call fires, so it is ahead of where the player
        // is then, not where the attack started.
        EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MAGICIAN_FIRE, m_MyTransform.position + m_MyTransform.forward * 8, Quaternion.identity);
    }
    private void callbackMagicIce()
    {
        EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MAGICIAN_ICE, m_MyTransform.position + m_MyTransform.forward * 10, Quaternion.identity);
    }
    private void callbackMagicHoly()
    {
        
        EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MAGICIAN_HOLY, m_MyTransform.position + m_MyTransform.forward * 8, Quaternion.identity);
        // The holy spell spawns two effects, 8 and 13 units ahead.
        EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MAGICIAN_HOLY, m_MyTransform.position + m_MyTransform.forward * 13, Quaternion.identity);
    }

    /// <summary>
    /// Hands the queued action back to TouchScreenInput and empties the slot so it replays only
    /// once.
    /// </summary>
    private void EnableLastCommand()
    {
        if (m_nextAction == ROLE_ACTION.ACTION_NONE)
        {
            return;
        }

        TouchScreenInput.m_pIns.SetLastCommand(m_nextAction);
        m_nextAction = ROLE_ACTION.ACTION_NONE;
    }
    /// <summary>
    /// Does nothing while jumping, so a clip ending in the air does not switch to running; landing
    /// in ApplyJumping handles that. Otherwise it hides effects, returns to the run clip and
    /// replays the queued action.
    /// </summary>
    public void _event_Animation_End()
    {
        if (m_characterState == CharacterState.Jumping)
        {
            return;
        }

        if (DemonTrailControl.m_pIns != null)
        {
            DemonTrailControl.m_pIns.UnActiveWaveObjects();
        }

        if (RobotTrailControl.m_pIns != null)
        {
            RobotTrailControl.m_pIns.DeActiveHand();
        }

        m_characterState = CharacterState.Running;
        PlayRunAnim();
        EnableLastCommand();
    }


	/// <summary>
	/// Only while Running and neither dashing nor dead: loops the hurt clip at run speed, attaches
	/// a blood effect and reports monster damage to RoleLogic.
	/// </summary>
	public void PlayHurtAnim(){
        if (m_characterState != CharacterState.Running || m_bDash || m_bDead)
        {
            return;
        }

		m_animation["hurt"].speed = m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["hurt"].wrapMode = WrapMode.Loop;
		m_animation.CrossFade("hurt");
		
        if (m_characterState == CharacterState.Attacking)
        {
            m_characterState = CharacterState.Running;
        }
		
        GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BLOOD);
        effect.transform.position = m_MyTransform.position;
        effect.transform.parent = m_MyTransform;

        RoleLogic.m_pIns.BeAttack(DEATH_TYPE.MONSTER);
	}
    
    public void PlayRunAnim()
    {
        // InitAnim also sets the state to Running, so this doubles as a state reset.
        InitAnim();
    }


    public CharacterState getCharacterState()
    {
        return m_characterState;
    }
	
    /// <summary>
    /// Clips already playing keep their speed until one of the methods that assign speeds runs.
    /// </summary>
    public void SetAnimSpeedRation(float ratio)
    {
        m_animSpeedRatio = ratio;
    }

    /// <summary>
    /// Sets m_bDead, which stops CallUpdate movement and DispatchCommand, and moves the player to
    /// Common.ROLE_DEAD_POS. It then hides the shadow, disables the speed manager and notifies the
    /// UI and RoleLogic.
    /// </summary>
    public void enterDeath(DEATH_TYPE inDeathType)
    {
        m_bIsJumping = false;
        m_bCommandJump = false;
        m_nextAction = ROLE_ACTION.ACTION_NONE;

        m_bDead = true;
        Vector3 nowPosition = m_MyTransform.position;
        nowPosition.y = -1000;
        m_MyTransform.position = Common.ROLE_DEAD_POS;


        Shadow.m_pIns.SetRenderEnable(false);
        SpeedManager.m_pIns.SetEnable(false);

        GameUIController.m_pIns.EnterDeath(inDeathType);
        RoleLogic.m_pIns.EnterDeath();
    }

    void UpdateIsDead()
    {
        // Dropping below y -5 counts as falling off the road, except while dashing or already
        // dead.
        if (m_MyTransform.position.y < -5f && m_bDead == false && m_bDash == false)
        {
            enterDeath(DEATH_TYPE.BURN);
            CameraFocus.m_pIns.FixCamera();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        print("OnTriggerEnter");
        // Enemy triggers go through PlayHurtAnim, so they are ignored unless the player is
        // running, not dashing and alive.
        if (other.gameObject.tag == "Enemy")
        {
            PlayHurtAnim();
        }
    }

    void OnControllerColliderHit(ControllerColliderHit clder)
    {
        // Unity calls this during Move. An off-road building kills unless dashing; road blocks
        // only damage, and each block damages once.
        if (clder.gameObject.layer == Common.OFF_ROAD_BUILDING_COLLIDER && m_bDash == false)
        {
            CameraFocus.m_pIns.StartShake();
            enterDeath(DEATH_TYPE.BLOCK);
        }
        if (clder.gameObject.layer != Common.ROAD_BLOCK_COLLIDER)
        {
            return;
        }

        if (m_bDead)
        {
            return;
        }

        // The block is expected to carry a RoadHelpCollider; its hit flag blocks repeat damage
        // from the same block.
        RoadHelpCollider blockRHC = (RoadHelpCollider)clder.collider.gameObject.GetComponent(typeof(RoadHelpCollider));

        if (blockRHC.GetBeHit())
        {
            return;
        }

        blockRHC.SetBeHit(true);

        // Disabling the collider lets the player pass through instead of being stopped.
        clder.collider.enabled = false;

        RoleLogic.m_pIns.BeAttack(DEATH_TYPE.BLOCK);
		

        //Animation Effect
        GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BLOOD);
        effect.transform.position = m_MyTransform.position;
        effect.transform.parent = m_MyTransform;

        
    }

}
