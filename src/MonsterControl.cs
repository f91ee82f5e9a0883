/*
 * Runs one roadside monster through idle, attack and dead states, deciding from the hero's
 * position on the current road when it strikes and when it is killed. LateUpdate skips paused
 * frames and monsters not on the current road. It then tries the kill paths (dash contact, melee
 * swing, wave trails) before running the idle cooldown and attack motion. RoleDistance gives a
 * signed distance along the road, positive while the monster is still ahead of the hero. The
 * _event_ methods hurt the hero and return the monster to idle. A Fire monster's object named
 * "Fire" also uses FixedUpdate to flash the shared warning flag and then play a one-time arc into
 * its placed position.
 */
using UnityEngine;
public class MonsterControl : MonoBehaviour {
    public enum MonsterType
    {
        Skeleton = 0,
        Bet = 1,
        BigMouth = 2,
        Fire = 3
    }
    public enum MonsterState				//表怪物的状态
    {
        IDLE = 1,
        ATTACK = 2,
        DEAD = 3,
    }
    /// <summary>
    /// Selects the attack range in roleInAttackRange and how the attack clip is started in
    /// LateUpdate.
    /// </summary>
    public MonsterType m_monsterType;

    public MonsterState m_monsterState = MonsterState.IDLE;			//怪物状态，默认为站立
    /// <summary>
    /// The attack clip plays at twice normal speed; idle and die play at normal speed.
    /// </summary>
    private float m_attackAnimationSpeed = 2.0f;
    private float m_idleAnimationSpeed = 1f;
    private float m_dieAnimationSpeed = 1f;
    private Animation m_animation;
    /// <summary>
    /// Road this monster sits on, set through SetRoadtObject; LateUpdate, RoleDistance and
    /// FixedUpdate read its name, so it must be set before the first frame update.
    /// </summary>
    private GameObject m_roadObj;

    /// <summary>
    /// Taken from the root before a Bet is lifted, so it is the level the Bet's swoop descends
    /// toward.
    /// </summary>
    private float m_groundHeight;
    /// <summary>
    /// Grandparent transform, moved as a whole when a Bet swoops.
    /// </summary>
    private Transform m_Root;

	// the theta to move
	public float dx = 10.0f;
	// the distance of up and down aixs to move 
	public float dy = 5.0f;

	/// <summary>
	/// Fire timing: the three times below are multiplied by the hero's speed in FixedUpdate to turn
	/// them into trigger distances.
	/// </summary>
	public float m_FireMoveRate = 15f;
	public float m_FlagBeginFlashTime = 1.2f;
	public float m_FlagTimeToDisappear = 0.85f;
	public float m_FireTimeToAppear = 0.75f;
    private bool m_AppearIsPlay = false;
    

	/// <summary>
	/// Seconds between warning-flag renderer toggles, so a full on-off blink takes twice this.
	/// </summary>
	public float m_FlashCircle = 0.15f;
	public float m_BaseTime = 0.2f;

    /// <summary>
    /// Seconds of idle the monster must accumulate before it may attack again.
    /// </summary>
    public float m_SetCDTime = 1.5f;

    /// <summary>
    /// Placed position of a Fire monster, captured before Start offsets it; the appear arc ends
    /// here.
    /// </summary>
    private Vector3 temppos;
	// the length DOWN x aixs and ABOVE y aixs;
	private float x;
	private float y;
	/// <summary>
	/// Accumulates frame time between flag toggles and is zeroed after each toggle.
	/// </summary>
	private float m_WaitTime = 0f;
	/// <summary>
	/// Seconds the appear arc takes to cover dx.
	/// </summary>
	private float m_FireMoveTime;
	private float m_CDTime;
	/// <summary>
	/// Set once the arc finishes; after that FixedUpdate only keeps the flag hidden.
	/// </summary>
	private bool m_IsFlashed;
    private Transform m_MyTransform;
    /// <summary>
    /// Resets the cooldown to 1.5, which with the default m_SetCDTime lets the monster attack as
    /// soon as the game resumes.
    /// </summary>
    public void PauseReset()
    {
        m_CDTime = 1.5f;
    }
	/// <summary>
	/// Starts the idle loop, places Bet and Fire monsters at their starting offsets and primes the
	/// cooldown.
	/// </summary>
	void Start () {
	    m_MyTransform = this.transform;
		m_animation	 = (Animation)GetComponent(typeof(Animation));

		if(null == m_animation)
		{
			Debug.LogWarning("Missing the Animtion on the Monster");
		}

		m_animation["idle"].speed = m_idleAnimationSpeed;
		m_animation["idle"].wrapMode = WrapMode.Loop;
		m_animation.CrossFade ("idle");
        
        // get the Ground High
        m_Root = m_MyTransform.parent.parent;
        // The root is the grandparent transform; its current height is recorded as ground.
        m_groundHeight = m_Root.position.y;
        // init the postion
        if (m_monsterType == MonsterType.Bet)
        {
            // A Bet starts 3 units above ground and sinks back during its attack swoop.
            m_Root.position = new Vector3(m_Root.position.x, m_groundHeight + 3f, m_Root.position.z);
        }

        if (m_monsterType == MonsterType.Fire)
	    {
            // A Fire monster starts dx back along its right axis and dy below its placed spot;
            // with the defaults that is 10 units back and 5 units down.
            temppos = m_MyTransform.position;
			Vector3 temp = temppos - m_MyTransform.right * dx;
			m_MyTransform.position = new Vector3(temp.x, temp.y - dy, temp.z);
	        
	    }

		// x and y hold the monster's current offset from temppos, starting at the offset just
		// applied; m_FireMoveTime is the arc length over the rate, 10 / 15 ≈ 0.67 s with the
		// defaults.
		x = dx;
		y = -dy;

		// get the m_FireMoveTime which is a constant;
		m_FireMoveTime = dx / m_FireMoveRate;

	    // Starting the cooldown full means the first attack is not delayed.
	    m_CDTime = m_SetCDTime;
	}

	/// <summary>
	/// Each check that ends in a return keeps later checks from running in the same frame, so a
	/// kill stops the monster from also attacking.
	/// </summary>
	void LateUpdate()
	{
	    if (GameUIController.m_pIns.m_PauseGame)
	    {
	        return;
	    }
        CreateRoadInfo theRoad = SceneBuilder.m_pIns.GetCurrentRoad();
        // Monsters on other roads do nothing until the hero reaches their road.
        if (m_roadObj.name != theRoad.m_Obj.name)
        {
           return;
        }

        // Rush to Very CLose Monsters
        if (RoleDistance() < 5f && m_monsterState != MonsterState.DEAD && RoleControl.m_pIns.m_bDash)
        {
            // A dashing hero kills any live monster closer than 5 units ahead; because the
            // distance is signed, monsters behind the hero also pass the check.
            BeAttack();
            return;
        }

	    // A melee kill needs the hero's current animation event to have its killing flag set and
	    // the monster within 7 units; it also adds fever.
	    if (RoleDistance() < 7f && CanbeAttack() && RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKilling)
	    {
	        BeAttack();
	        RoleLogic.m_pIns.AddFever();
	        return;
	    }
        
        // Add Demon Wave Kill Behind Monsters
        if (DemonTrailControl.m_pIns != null && RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKillingWithWave && CanbeAttack() && DemonTrailControl.m_pIns.CanAttackMonster(m_MyTransform.position))
        {
            // The wave paths use the trail's own area test instead of the distance, so they reach
            // monsters outside melee range; each trail instance may be null.
            BeAttack();
            RoleLogic.m_pIns.AddFever();
            return;
        }

        // Add Robot Wave Kill Behind Monsters
        if (RobotTrailControl.m_pIns != null && RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKillingWithWave && CanbeAttack() && RobotTrailControl.m_pIns.CanAttackMonster(m_MyTransform.position))
        {
            BeAttack();
            RoleLogic.m_pIns.AddFever();
            return;
        }

		// While idle the cooldown counts up each frame; once it is full and the hero is in range
		// the attack starts.
		if(m_monsterState == MonsterState.IDLE)
		{
			if(roleInAttackRange(m_monsterType) && m_CDTime >= m_SetCDTime)
			{
				// SET MONSTER ATTACK
				m_monsterState = MonsterState.ATTACK;
                // Skeleton and BigMouth play the clip once with a crossfade; Bet and Fire start it
                // directly with the clip's own wrap mode.
                m_animation["attack"].speed = m_attackAnimationSpeed;

                if (m_monsterType == MonsterType.Skeleton)
                {
                    m_animation["attack"].wrapMode = WrapMode.Once;
                    m_animation.CrossFade("attack");
                }
                else if (m_monsterType == MonsterType.Bet)
                {
                    m_animation.Play("attack");
                    // swoop down
                }
                else if (m_monsterType == MonsterType.BigMouth)
				{
					m_animation["attack"].wrapMode = WrapMode.Once;
					m_animation.CrossFade("attack");
				}
                else if (m_monsterType == MonsterType.Fire)
				{
					// be awake
					m_animation.Play("attack");
				}
				
				// The cooldown stays at zero through the attack and only counts up again after
				// _event_AttackEnd returns the monster to IDLE.
				m_CDTime = 0.0f;
			}
			else
			{
                //IDLE IS HERE
				m_CDTime += Time.deltaTime;
			}
		}
        else if(m_monsterState == MonsterState.ATTACK)
		{
            // A Bet flies forward at 6 units per second and descends at 3 units per second until
            // its root reaches the recorded ground height.
            if (m_monsterType == MonsterType.Bet)
            {
                 //swoop down 
                // Transform GameObject
                m_Root.position += m_MyTransform.forward * Time.deltaTime * 6f;
                if (m_Root.position.y > m_groundHeight)
                {
                    m_Root.position -= m_MyTransform.up * Time.deltaTime * 3f;
                }
            }
		}
        else if (m_monsterState == MonsterState.DEAD)
        {
        }
	}
	/// <summary>
	/// Calc Is in the attack range
	/// </summary>
    /// <returns></returns>
	bool roleInAttackRange(MonsterType inType)
	{
        // Range per type: Skeleton 13, Bet 30, BigMouth 10, Fire 8 units. The distance must be
        // above zero so the monster is ahead, and the hero must be alive. For example, a Skeleton
        // 12 units ahead attacks, one 14 units ahead or 1 unit behind does not. Any other type
        // returns false.
        if (inType == MonsterType.Skeleton)
        {
            if (RoleDistance() < 13f && RoleDistance() > 0f && !RoleControl.m_pIns.m_bDead)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (inType == MonsterType.Bet)
        {
            // Distance Check
            if (RoleDistance() < 30f && RoleDistance() > 0f && !RoleControl.m_pIns.m_bDead)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (inType == MonsterType.BigMouth)
        {
            // Distance Check
            if (RoleDistance() < 10f && RoleDistance() > 0f && !RoleControl.m_pIns.m_bDead)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (inType == MonsterType.Fire)
        {
            // Distance Check
            if (RoleDistance() < 8f && RoleDistance() > 0f && !RoleControl.m_pIns.m_bDead)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
	    return false;
	}


    public void SetRoadtObject(GameObject obj)
    {
        m_roadObj = obj;
    }

    /// <summary>
    /// Setting DEAD first makes CanbeAttack reject any further kill check.
    /// </summary>
    public void BeAttack()
    {
		m_monsterState = MonsterState.DEAD;
        
        m_animation["die"].speed = m_dieAnimationSpeed;
        m_animation["die"].wrapMode = WrapMode.ClampForever;
        m_animation.CrossFade("die");

		// The parent object carries its own Animation with a "fly" clip, and the hit effect is
		// placed at the parent's position.
		GameObject body = m_MyTransform.parent.gameObject;
		Animation animation = (Animation)body.GetComponent(typeof(Animation));
		animation.Play("fly");
        GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PICK);
        effect.transform.position = body.transform.position;
        SoundController.m_pIns.PlaySoundByName("Hit");
        GameUIController.m_pIns.m_GhostKill += 1;
        // Only the monster registered as the flag's handle hides it, so a kill does not hide a
        // flag another monster is flashing.
        if (IsHandleWarningFlag())
        {
            WarningFlag.m_pIns.DisableRender();
        }
    }

    /// <summary>
    /// Returns positive infinity when the monster's road is not the current road, so every "less
    /// than" range check fails.
    /// </summary>
    public float RoleDistance()
    {
        if (m_roadObj.name != SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name)
        {
            return float.PositiveInfinity;
        }
        // Both positions are taken in the road's local space so the road's rotation does not
        // matter; only the z axis along the road is compared. Hero at local z 20 and monster at 32
        // gives 12.
        Transform theRoadTransform = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
        Vector3 heroLocalPos = theRoadTransform.InverseTransformPoint(RoleControl.m_pIns.transform.position);
        Vector3 monsterLocalPos = theRoadTransform.InverseTransformPoint(m_MyTransform.position);
        return monsterLocalPos.z - heroLocalPos.z;
    }

    /// <summary>
    /// Same result as RoleDistance, and also logs both z values and writes them to
    /// TouchScreenInput.debugText.
    /// </summary>
    public float DebugRoleDistance()
    {
        if (m_roadObj.name != SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name)
        {
            return float.PositiveInfinity;
        }
        Transform theRoadTransform = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
        Vector3 heroLocalPos = theRoadTransform.InverseTransformPoint(RoleControl.m_pIns.transform.position);
        Vector3 monsterLocalPos = theRoadTransform.InverseTransformPoint(m_MyTransform.position);
        Debug.Log("rolePos  " + heroLocalPos.z + "MonPos  " + monsterLocalPos.z);
        TouchScreenInput.debugText = "" + heroLocalPos.z + "  " + monsterLocalPos.z;
        return monsterLocalPos.z - heroLocalPos.z;
        
    }
    /// <summary>
    /// True in IDLE and ATTACK, false only once DEAD.
    /// </summary>
    public bool CanbeAttack()
    {
        if (m_monsterState == MonsterState.DEAD)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    void _event_Attack_Damage()
    {
		if (m_monsterState == MonsterState.DEAD) {
			return;
		}
        Debug.Log("RoleDistance = " + RoleDistance());
        Debug.Log("RoleControl.m_pIns.m_bDead = " + RoleControl.m_pIns.m_bDead);
        // Unlike the attack trigger, the hit counts on either side of the hero, anywhere between
        // 13 units behind and 13 units ahead.
        if (RoleDistance() < 13f && RoleDistance() > -13f && !RoleControl.m_pIns.m_bDead)
		{
			Debug.LogWarning ("Monster Hit Hero, Monster Name: " + m_MyTransform.parent.parent.gameObject.name);
			RoleControl.m_pIns.PlayHurtAnim();
		}
    }

    void _event_AttackEnd()
    {
		if (m_monsterState == MonsterState.DEAD) {
			return;
		}
        // Returning to IDLE lets LateUpdate count the cooldown up again.
        m_monsterState = MonsterState.IDLE;

		m_animation["idle"].speed = m_idleAnimationSpeed;
		m_animation["idle"].wrapMode = WrapMode.Loop;
		m_animation.Play ("idle");
		Debug.Log ("ATTACK  END  " + Time.deltaTime+ m_MyTransform.parent.parent.gameObject.name);
    }
    /// <summary>
    /// Returns -1 when the object is not named "Fire" or is off the current road. Otherwise it
    /// returns the full straight-line distance in road space, which is never negative, so -1 cannot
    /// be mistaken for a real distance.
    /// </summary>
    public float RoleFireDistance()
    {
        if ("Fire" != gameObject.name)
        {
            return -1f;
        }
        if (m_roadObj.name != SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name)
        {
            return -1f;
        }
        Transform theRoadTransform = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
        Vector3 heroLocalPos = theRoadTransform.InverseTransformPoint(RoleControl.m_pIns.transform.position);
        Vector3 monsterLocalPos = theRoadTransform.InverseTransformPoint(m_MyTransform.position);


        return Vector3.Distance(heroLocalPos, monsterLocalPos);
    }
    /// <summary>
    /// The warning flag is a single shared instance; only the monster stored as its handle may
    /// toggle or hide it.
    /// </summary>
    bool IsHandleWarningFlag()
    {
        if (WarningFlag.m_pIns != null && WarningFlag.m_pIns.m_Handle == gameObject)
        {
            return true;
        }
        return false;
    }
    void FixedUpdate()
    {
        // The flash-and-appear sequence is keyed on the object name "Fire" rather than
        // m_monsterType, and runs only for live monsters on the current road.
        if (CanbeAttack() && "Fire" == gameObject.name && m_roadObj.name == SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name)
        {
            if (!m_IsFlashed)//最多闪烁一次
            {
                // Fire info flash
                float roleFireDistance = RoleFireDistance();
                // The thresholds below are checked in order, appear first. Hero speed 10 and the
                // defaults (move time ≈ 0.67 s) give: appear at 16.2 units or less, hide below
                // 17.2, flash from 17.2 to 20.7. With those values the hide-only band is 16.2 to
                // 17.2.
                float roleSpeed = RoleControl.m_pIns.getRoleSpeed();
                //出现
                if (roleFireDistance != -1f && roleFireDistance <= roleSpeed * (m_FireTimeToAppear + m_FireMoveTime + m_BaseTime) && !m_AppearIsPlay)
                {
                    //怪物出现，警示标志消失
                    if (IsHandleWarningFlag())
                    {
                        WarningFlag.m_pIns.DisableRender();
                    }
                    // First half of the arc: x drops from dx to dx/2 in half the move time while y
                    // climbs by 2·dy, from -dy to +dy, so the monster rises above its placed spot.
                    if (x > dx / 2f)
                    {
                        x = x - dx * Time.deltaTime / m_FireMoveTime;
                        y = y + 4 * dy * Time.deltaTime / m_FireMoveTime;
                        Vector3 temp = temppos - x * m_MyTransform.right;
                        m_MyTransform.position = new Vector3(temp.x, temp.y + y, temp.z);
                    }

                    // Second half: x drops from dx/2 toward 0 while y falls by dy, from +dy to 0,
                    // landing the monster at temppos.
                    if (x <= dx / 2f && x >= 0)
                    {
                        x = x - dx * Time.deltaTime / m_FireMoveTime;
                        y = y - 2 * dy * Time.deltaTime / m_FireMoveTime;
                        Vector3 temp = temppos - x * m_MyTransform.right;
                        m_MyTransform.position = new Vector3(temp.x, temp.y + y, temp.z);


                    }
                    // Within 0.5 of the end the monster snaps to temppos, the arc is marked done,
                    // and x and y are reset.
                    if (Mathf.Abs(x) < 0.5f)
                    {
                        m_MyTransform.position = temppos;
                        m_AppearIsPlay = true;
                        m_IsFlashed = true;
                        x = dx;
                        y = -dy;
                    }
                }

                //消失
                else if (roleFireDistance != -1f && roleFireDistance < roleSpeed * (m_FlagTimeToDisappear + m_FireMoveTime + m_BaseTime)
                    && m_monsterState != MonsterState.DEAD)
                {
                    //怪物消失，警示标志隐藏
                    if (IsHandleWarningFlag())
                    {
                        // In the hide band the flag is hidden and the monster stays at its offset
                        // start.
                        WarningFlag.m_pIns.DisableRender();
                    }

                }

                //闪烁
                else if (roleFireDistance != -1f
                    && roleFireDistance >= roleSpeed * (m_FlagTimeToDisappear + m_FireMoveTime + m_BaseTime)
                    && roleFireDistance <= roleSpeed * (m_FlagBeginFlashTime + m_FireMoveTime + m_BaseTime)
                    && m_monsterState != MonsterState.DEAD)
                {
                    // Toggling once per m_FlashCircle seconds makes the flag blink while the hero
                    // is in the flash band.
                    m_WaitTime += Time.deltaTime;
                    if (m_WaitTime > m_FlashCircle)
                    {
                        //闪烁警示标志使角色所在道路上第一次出现的怪物处于闪烁状态
                        if (WarningFlag.m_pIns != null && WarningFlag.m_pIns.m_Handle == null)
                        {                 
                            // The first monster to reach its flash band while the flag has no
                            // handle claims it; later monsters cannot toggle it until the handle
                            // is cleared.
                            WarningFlag.m_pIns.m_Handle = gameObject;
                        }
                        if (IsHandleWarningFlag())
                        {
                            WarningFlag.m_pIns.renderer.enabled = !WarningFlag.m_pIns.renderer.enabled;
                        }

                        m_WaitTime = 0f;
                    }
                }
            }
            else
            {
                //怪物已出现，则警示标志消失
                if (IsHandleWarningFlag())
                {
                    // After the arc has played, the flag is kept hidden on every fixed step while
                    // this monster holds it.
                    WarningFlag.m_pIns.DisableRender();
                }
            }
        }
    }
}
