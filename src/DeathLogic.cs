/*
 * Drives a pursuer, reached through DeathControl.m_pIns, through a cycle of states. While it is
 * far away, a hunting distance counts down each second. It appears on the next road when the hero
 * turns, adjusts its speed to the hero's while appearing, then runs off and is dismissed. The
 * distance is shown as a progress value that is eased toward m_ObjProgress and pushed to
 * GameUIController, while damage accumulates against rising thresholds to pick hit, small or death
 * rewards. CallUpdate must be called from outside each frame and chooses the tutorial or normal
 * update.
 */
using UnityEngine;

public class DeathLogic : MonoBehaviour {
	
	// hurting money
	private int m_Damage = 0;
	// death reward
	private int SMALL_REWARD_NEED = 30;
	private int SMALL_REWARD_NEED_EX = 20;
	private int m_SmallRewardDamage = 0;
	/// <summary>
	/// Same rule for the death reward, rising by 50 each time: 110, 160, 210...
	/// </summary>
	private int DEATH_REWARD_NEED = 110;
	private int DEATH_REWARD_NEED_EX = 50;
	private int m_DeathRewardDamage = 0;
	// Hunting
	private int m_MaxDistance = 150;
	private int m_DistanceEx = 50;
	/// <summary>
	/// Current hunting distance, kept within 0..m_MaxDistance; reaching 10 or less while FAR_AWAY
	/// arms an appearance.
	/// </summary>
	private int m_Distance = 150;
	/// <summary>
	/// World distance from pursuer to hero, refreshed only while APPEARING or RUNNING_AWAY;
	/// ProcessBeAttackMsg reads whatever value was stored last.
	/// </summary>
	private float m_RealDistance = 100;
	// Appear Time
	private float m_TotalExistTime = 12; 
	private float m_CurrentExistTime = 0;
	
	// Appear
	public enum DEATH_APPEAR_STATUS
	{
		/// <summary>
		/// FAR_AWAY counts the distance down, NEED_APPEAR waits for a hero turn, APPEARING chases
		/// and RUNNING_AWAY flees until more than 40 units away.
		/// </summary>
		FAR_AWAY,
		NEED_APPEAR,
		APPEARING,
		RUNNING_AWAY
	};
	/// <summary>
	/// Between 4 and 8 units the pursuer matches the hero's speed; at 8 or more it drops to 0.8
	/// times that speed, and at 4 or less it rises to 1.2 times.
	/// </summary>
	private float APPEAR_MAX_DIS = 8;
	private float APPEAR_MIN_DIS = 4;
	/// <summary>
	/// Hits reported through ProcessBeAttackMsg count only within this range.
	/// </summary>
	private float APPEAR_CAN_ATTACK_DIS = 8;
	
	/// <summary>
	/// In normal mode, once the pursuer is more than 20 units from the hero it gives up and runs
	/// away.
	/// </summary>
	private float APPEAR_RUNAWAY_DIS = 20;
	private DEATH_APPEAR_STATUS m_AppearStatus = DEATH_APPEAR_STATUS.FAR_AWAY;
	private float SLOW_DOWN_EX = 0.8f;
	private float SPEED_UP_EX = 1.2f;
	
	/// <summary>
	/// Seconds accumulated toward the next countdown step; Set/ChangeHuntingDistance reset it to 0.
	/// </summary>
	private float m_HuntingTimeCounter = 0;
	
	// Progress
	private float m_ObjProgress = 1;
	private float m_CurrentProgress = 1;
	private float m_ProgressMoveSpeed = 0.3f;
	/// <summary>
	/// Units removed per second while FAR_AWAY; the falling bar uses the same rate, so it keeps
	/// pace with the countdown.
	/// </summary>
	private int DISTANCE_REDUCE_PER_SECOND = 5;
	// Run Away
	private float RUNGING_SPEED_UP_DIS = 40f;
	private float RUNNING_SPEED_EX = 2f;
	// Injuring
	public GameObject DeathModel;
	/// <summary>
	/// While the pursuer is injuring, a hit reward drops each time more than 0.2 s has passed,
	/// until the count passes 15.
	/// </summary>
	private float m_InjuringDropTimer = 0;
	private float INJURING_DROP_CD = 0.2f;
	private float MAX_INJURE_DROP_NUM = 15;
	private float m_CurrentDropCount = 0;
	
	/// <summary>
	/// Set in Awake; other classes reach this component through it.
	/// </summary>
	public static DeathLogic m_pIns = null;
	
	// Use this for initialization
	void Start () 
	{
		// LogicInfoInit calls GameUIController.m_pIns, so that instance must already be assigned
		// when Start runs.
		LogicInfoInit();
	}
	
	
	/// <summary>
	/// Puts damage counters, thresholds, distances and state back to their starting values and
	/// shows a full bar; the injuring drop counters and the pursuer's position are not touched.
	/// </summary>
	public void LogicInfoInit()
	{
		// hurting money
		m_Damage = 0;
		// death reward
		m_SmallRewardDamage = 0;
		m_DeathRewardDamage = 0;
		// hunting
		m_MaxDistance = 150;
		m_Distance = 150;
		SMALL_REWARD_NEED = 30;
		DEATH_REWARD_NEED = 110;
		// Death Appear
		m_RealDistance = 100;
		m_TotalExistTime = 12;
		m_CurrentExistTime = 0;
		m_AppearStatus = DEATH_APPEAR_STATUS.FAR_AWAY;
		m_ObjProgress = 1;
		m_CurrentProgress = 1;
		GameUIController.m_pIns.SetHurtingProgress(1);
		m_HuntingTimeCounter = 0;
	}
	
	public void UpdateHunting()
	{
		bool bUpdateUI = false;
		// A falling bar moves at 5 / m_MaxDistance per second, about 0.033 with a maximum of 150;
		// the step is clamped so it never passes the target.
		if( m_CurrentProgress - m_ObjProgress > 0.0001f ) 
		{
			float fDistanceMove = DISTANCE_REDUCE_PER_SECOND*Time.deltaTime/m_MaxDistance;
			if(m_CurrentProgress - fDistanceMove < m_ObjProgress  )
				m_CurrentProgress = m_ObjProgress;
			else
				m_CurrentProgress -= fDistanceMove;
			bUpdateUI = true;
		}
		else if( m_ObjProgress - m_CurrentProgress > 0.0001f )
		{
			// A rising bar, as after RunAway, moves at 0.3 per second, so going from 0.05 to 1
			// takes a little over 3 seconds.
			float fDistanceMove = m_ProgressMoveSpeed * Time.deltaTime;
			if( m_CurrentProgress + fDistanceMove > m_ObjProgress )
				m_CurrentProgress = m_ObjProgress;
			else
				m_CurrentProgress += fDistanceMove;
			bUpdateUI = true;
		}
		
		
		// The UI is only called on frames when the bar moved.
		if( bUpdateUI == true )
		{
			GameUIController.m_pIns.SetHurtingProgress(m_CurrentProgress);
		}
		
		if(m_AppearStatus == DEATH_APPEAR_STATUS.FAR_AWAY)
		{
			// Each full second removes 5 units, so from 150 the distance reaches 10 after 28
			// seconds and switches to NEED_APPEAR; ChangeHuntingDistance zeroes the counter, so
			// any leftover fraction of a second is dropped.
			m_HuntingTimeCounter += Time.deltaTime;
			if(m_HuntingTimeCounter >=1 )
			{
				m_HuntingTimeCounter --;
				ChangeHuntingDistance(-DISTANCE_REDUCE_PER_SECOND);
			}
		}
		else if(m_AppearStatus == DEATH_APPEAR_STATUS.APPEARING)
		{
			m_CurrentExistTime += Time.deltaTime;
			// The exist timer keeps running but is only acted on when the pursuer is not injuring,
			// so it is never sent away in the middle of an injury.
			if(DeathControl.m_pIns.m_characterState != CharacterState.Injuring)
			{
				if(m_CurrentExistTime > m_TotalExistTime)
				{
					m_CurrentExistTime = 0;
					RunAway();
				}
			}
			
			m_RealDistance = Vector3.Distance(DeathControl.m_pIns.transform.position,RoleControl.m_pIns.transform.position);
			
			// Dis too far
			if(m_RealDistance > APPEAR_RUNAWAY_DIS)
			{
				m_CurrentExistTime = 0;
				RunAway();
			}
			else if(m_RealDistance >= APPEAR_MAX_DIS)
			{
				// The checks run in order: at 25 units it runs away, at 9 it is slowed, at 3 it is
				// sped up, and at 6 it matches the hero.
				DeathControl.m_pIns.m_runSpeed = SLOW_DOWN_EX * RoleControl.m_pIns.m_runSpeed;
			}
			else if(m_RealDistance <= APPEAR_MIN_DIS)
			{
				DeathControl.m_pIns.m_runSpeed = SPEED_UP_EX * RoleControl.m_pIns.m_runSpeed;
			}
			else
			{
				DeathControl.m_pIns.m_runSpeed = RoleControl.m_pIns.m_runSpeed;
			}	
			
		}
		else if(m_AppearStatus == DEATH_APPEAR_STATUS.RUNNING_AWAY)
		{
			m_RealDistance = Vector3.Distance(DeathControl.m_pIns.transform.position,RoleControl.m_pIns.transform.position);
			
			if(m_RealDistance <= RUNGING_SPEED_UP_DIS)
			{
				DeathControl.m_pIns.m_runSpeed = RUNNING_SPEED_EX * RoleControl.m_pIns.m_runSpeed;
			}
			else
			{
				DeathControl.m_pIns.m_runSpeed = RoleControl.m_pIns.m_runSpeed;
				// Dismiss returns the state to FAR_AWAY, so the countdown restarts from the
				// distance RunAway set.
				Dismiss();
			}
			
		}
	}
	
	// -------------------- Tutorial ---------------------//
	public void StartTutorialHunting()
	{
		// Distance 35 gives a target of 35/150, about 0.233, when the maximum is 150; copying it
		// into m_CurrentProgress makes the bar jump there at once, and the countdown reaches 10
		// five seconds later.
		m_AppearStatus = DEATH_APPEAR_STATUS.FAR_AWAY;
		Debug.Log("StartTutorialHunting");
		TutorialManager.m_pIns.SetEnableDeathAppear(true);
		SetHuntingDistance(35);
		m_CurrentProgress = m_ObjProgress;
		GameUIController.m_pIns.SetHurtingProgress(m_CurrentProgress);
	}
	
	public void FnishTutorialHunting()
	{
		// Once disabled, CallUpdate returns early in tutorial mode, so hunting stops.
		TutorialManager.m_pIns.SetEnableDeathAppear(false);
	}
	
	/// <summary>
	/// Same as UpdateHunting, except that APPEARING has no time limit and no run away at long
	/// range, and a dismissal also tells the tutorial that the pursuer died.
	/// </summary>
	public void TutorialUpdateHunting()
	{
		bool bUpdateUI = false;
		if( m_CurrentProgress - m_ObjProgress > 0.0001f ) 
		{
			float fDistanceMove = DISTANCE_REDUCE_PER_SECOND*Time.deltaTime/m_MaxDistance;
			if(m_CurrentProgress - fDistanceMove < m_ObjProgress  )
				m_CurrentProgress = m_ObjProgress;
			else
				m_CurrentProgress -= fDistanceMove;
			bUpdateUI = true;
		}
		else if( m_ObjProgress - m_CurrentProgress > 0.0001f )
		{
			float fDistanceMove = m_ProgressMoveSpeed * Time.deltaTime;
			if( m_CurrentProgress + fDistanceMove > m_ObjProgress )
				m_CurrentProgress = m_ObjProgress;
			else
				m_CurrentProgress += fDistanceMove;
			bUpdateUI = true;
		}
		
		
		if( bUpdateUI == true )
		{
			GameUIController.m_pIns.SetHurtingProgress(m_CurrentProgress);
		}
		
		if(m_AppearStatus == DEATH_APPEAR_STATUS.FAR_AWAY)
		{
			m_HuntingTimeCounter += Time.deltaTime;
			if(m_HuntingTimeCounter >=1 )
			{
				m_HuntingTimeCounter --;
				ChangeHuntingDistance(-DISTANCE_REDUCE_PER_SECOND);
			}
		}
		else if(m_AppearStatus == DEATH_APPEAR_STATUS.APPEARING)
		{
			m_RealDistance = Vector3.Distance(DeathControl.m_pIns.transform.position,RoleControl.m_pIns.transform.position);
			
			// Dis too far
			if(m_RealDistance >= APPEAR_MAX_DIS)
			{
				DeathControl.m_pIns.m_runSpeed = SLOW_DOWN_EX * RoleControl.m_pIns.m_runSpeed;
			}
			else if(m_RealDistance <= APPEAR_MIN_DIS)
			{
				DeathControl.m_pIns.m_runSpeed = SPEED_UP_EX * RoleControl.m_pIns.m_runSpeed;
			}
			else
			{
				DeathControl.m_pIns.m_runSpeed = RoleControl.m_pIns.m_runSpeed;
			}	
			
		}
		else if(m_AppearStatus == DEATH_APPEAR_STATUS.RUNNING_AWAY)
		{
			m_RealDistance = Vector3.Distance(DeathControl.m_pIns.transform.position,RoleControl.m_pIns.transform.position);
			
			if(m_RealDistance <= RUNGING_SPEED_UP_DIS)
			{
				DeathControl.m_pIns.m_runSpeed = RUNNING_SPEED_EX * RoleControl.m_pIns.m_runSpeed;
			}
			else
			{
				DeathControl.m_pIns.m_runSpeed = RoleControl.m_pIns.m_runSpeed;
				Dismiss();
				TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.DEATH_DIE);
			}
			
		}
	}
	// ---------------------------------------------------//
	public void SetHuntingDistance(int inDistance)
	{
		
		// Clamps to 0..m_MaxDistance, arms an appearance at 10 or less, and recomputes the target;
		// for example, 200 with a maximum of 150 becomes 150, a target of 1.
		m_HuntingTimeCounter = 0;
		m_Distance = inDistance;
		if(m_Distance<0)
		{
			m_Distance = 0;
		}
			
		if(m_Distance > m_MaxDistance)
		{
			m_Distance = m_MaxDistance;
		}
		
		if(m_AppearStatus == DEATH_APPEAR_STATUS.FAR_AWAY)
		{
			// Only FAR_AWAY moves to NEED_APPEAR; in any other state a small distance changes
			// nothing.
			if(m_Distance <= 10)
				m_AppearStatus = DEATH_APPEAR_STATUS.NEED_APPEAR;
		}
		
		m_ObjProgress = (float)m_Distance / (float)m_MaxDistance;
	}
	
	public void ChangeHuntingDistance(int inDistance)
	{
		
		m_HuntingTimeCounter = 0;
		// Adds a signed delta, with the same clamping and arming rules as SetHuntingDistance.
		m_Distance += inDistance;
		if(m_Distance<0)
		{
			m_Distance = 0;
		}
			
		if(m_Distance > m_MaxDistance)
		{
			m_Distance = m_MaxDistance;
		}
		
		if(m_AppearStatus == DEATH_APPEAR_STATUS.FAR_AWAY)
		{
			if(m_Distance <= 10)
				m_AppearStatus = DEATH_APPEAR_STATUS.NEED_APPEAR;
		}
		
		m_ObjProgress = (float)m_Distance / (float)m_MaxDistance;
	}
	
	public void Appear(Transform AppearTrans)
	{
		// Switches music to track 3, spawns the pursuer at the given transform, and starts the
		// APPEARING chase.
		MusicController.m_pIns.PlayMusicByIndex(3);
		Debug.Log("Death Appear:"+AppearTrans.position);
		DeathControl.m_pIns.SpawnAtPosition(AppearTrans);
		m_AppearStatus = DEATH_APPEAR_STATUS.APPEARING;
	}
	
	public void Dismiss()
	{
		// Switches music back to track 2 and moves the pursuer off, so the countdown can begin
		// again.
		MusicController.m_pIns.PlayMusicByIndex(2);
		Debug.Log("Death Dismiss");
		
		DeathControl.m_pIns.MoveToFarAway();
		m_AppearStatus = DEATH_APPEAR_STATUS.FAR_AWAY;
	}
	
	public void HeroTurningMsg(ROLE_ACTION inTurnAction)
	{
		// Acts only while NEED_APPEAR; a left turn uses the next left road, and any other action
		// uses the next right road.
		if(m_AppearStatus == DEATH_APPEAR_STATUS.NEED_APPEAR)
		{
			Transform trans = null;
			if(inTurnAction == ROLE_ACTION.ACTION_TURN_LEFT)
			{
				trans = SceneBuilder.m_pIns.m_NextLeftRoad.m_Obj.transform;
			}
			else
			{
				trans = SceneBuilder.m_pIns.m_NextRightRoad.m_Obj.transform;
			}
			Appear(trans);
		}
	}
	
	public void RunAway()
	{
		// The state is set before ChangeHuntingDistance so its FAR_AWAY check cannot re-arm an
		// appearance. Adding the whole new maximum pushes the distance to the clamp: with a
		// maximum of 150 going to 200 and a distance of 10, 10 + 200 = 210, clamped to 200, for a
		// target of 1.
		m_AppearStatus = DEATH_APPEAR_STATUS.RUNNING_AWAY;
		m_MaxDistance += m_DistanceEx;
		ChangeHuntingDistance(m_MaxDistance);
	}
	
	public void ProcessBeAttackMsg(int inDamage)
	{
		// Damage counts only while APPEARING and within 8 units, using the last stored distance.
		if(m_AppearStatus == DEATH_APPEAR_STATUS.APPEARING)
		{
			if(m_RealDistance <= APPEAR_CAN_ATTACK_DIS)
			{
				Debug.Log("Attack m_RealDistance:"+m_RealDistance);
				BeAttack(inDamage);
			}
		}
	}
	
	void Awake()
	{
		m_pIns = this;	
	}
	public void CallUpdate()
	{
		// In tutorial mode nothing runs until death appearance has been enabled.
		if(TutorialManager.m_pIns.m_Enable)
		{
			if(!TutorialManager.m_pIns.GetEnableDeathAppear())
			{
				return;
			}
			TutorialUpdateHunting();
		}
		else
		{
			UpdateHunting();
			if(DeathControl.m_pIns.m_characterState == CharacterState.Injuring)
			{
				// The count must exceed 15, so 16 hit rewards (counts 0 to 15) drop before the run
				// animation plays and the count resets.
				if(m_CurrentDropCount > MAX_INJURE_DROP_NUM)
				{
					DeathControl.m_pIns.PlayRunAnim();
					m_CurrentDropCount = 0;
				}
				else
				{
					m_InjuringDropTimer += Time.deltaTime;
					
					if(m_InjuringDropTimer > INJURING_DROP_CD)
					{
						m_InjuringDropTimer = 0;
						DropRewards(REWARD_TYPE.HitReward);
						m_CurrentDropCount ++;
					}
				}
			}
			else
			{
				// Leaving the injuring state zeroes the count, so each injury starts a fresh
				// series of drops.
				m_CurrentDropCount = 0;	
			}
		}
	}
	
	public void InitRoleModel()
	{
		// Delegates to DeathControl so the pursuer's animation is refreshed.
		DeathControl.m_pIns.RefreshAnimation();
	}
	
	// ---------------- Hurting --------------------- //
	public void BeAttack(int inDamage)
	{
		// No state or range check happens here; DemonWaveControl calls this directly, bypassing
		// ProcessBeAttackMsg.
		ComputeDamage(inDamage);
	}
	
	// ------------------------------------------------------//
	// ---------------------- Computer 	----------------//
	// ------------------------------------------------------//
	public void ComputeDamage(int inDamage)
	{
		// Adds the damage to all three counters, then chooses one outcome; the death threshold is
		// checked first.
		m_Damage += inDamage;
		Debug.LogWarning("m_Damage:  "+m_Damage);
		m_DeathRewardDamage += inDamage;
		m_SmallRewardDamage += inDamage;
		
		// With hits of 2, a small reward comes at 30 and the next at 80 (threshold now 50), and
		// the death reward comes at 110; the death reward zeroes both counters.
		if( m_DeathRewardDamage >= DEATH_REWARD_NEED)
		{
			// Death animation and voice
			RoleLogic.m_pIns.PlayHeroSound("Cheer1");
			
			DropRewards(REWARD_TYPE.DeathReward);
			// RunAway happens here only when TutorialManager reports death appearance enabled.
			if(TutorialManager.m_pIns.GetEnableDeathAppear())
			{
				RunAway();
			}
			DeathControl.m_pIns.PlayInjureAnim();
			EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_DEATH_DIE,transform.position,transform.rotation);
			DEATH_REWARD_NEED += DEATH_REWARD_NEED_EX;
			m_DeathRewardDamage = 0;
			m_SmallRewardDamage = 0;
		}
		else if( m_SmallRewardDamage >= SMALL_REWARD_NEED)
		{
			RoleLogic.m_pIns.PlayHeroSound("Cheer2");
			
			// In the tutorial, a small reward is replaced by two hit rewards.
			if(TutorialManager.m_pIns.m_Enable)
			{
				DropRewards(REWARD_TYPE.HitReward);
				DropRewards(REWARD_TYPE.HitReward);
			}
			else
			{
				DropRewards(REWARD_TYPE.SmallReward);
			}
			
			DeathControl.m_pIns.PlayHurtAnim();	
			EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_DEATH_HURT,transform.position,transform.rotation);
			SMALL_REWARD_NEED += SMALL_REWARD_NEED_EX;
			m_SmallRewardDamage = 0;
		}
		else
		{
			// Below both thresholds, each hit drops one green coin.
			DeathControl.m_pIns.PlayHurtAnim();	
			DropRewards(REWARD_TYPE.HitReward);
		}
	}
	
    public enum REWARD_TYPE
	{
		HitReward,
		SmallReward,
		DeathReward
	};
	// ------------------------------------------------------//
	// ---------------------- Reward 	----------------//
	// ------------------------------------------------------//
	public void DropRewards(REWARD_TYPE type)
	{
		
		switch(type)
		{
		case REWARD_TYPE.HitReward:
		{
			// A pooled green coin is placed at this object and switched to Coin_Sorb by
			// SendMessage.
			GameObject obj = SceneManager.m_pIns.GetGameObj("CoinGreen");
			obj.active = true;
			obj.transform.position = transform.position;
			obj.transform.rotation = Quaternion.identity;
			obj.SendMessage("SetState",CoinState.Coin_Sorb);
			break;
		}
		
		case REWARD_TYPE.SmallReward:
		{
			// The integer Random.Range excludes its maximum, so 0, 1 and 2 each have a
			// one-in-three chance.
			int nTemp = Random.Range(0,3);
			if(nTemp == 0)
			{
				GameObject obj = SceneManager.m_pIns.GetGameObj("ItemSpin");
				// The spin item falls back to instantiating the prefab when the pool returns null,
				// then appears 3 units ahead.
				if (obj == null) obj = (GameObject)Instantiate(PrefabInterface.m_pIns.getItem((int)Item_Type.Item_Spin));
				obj.SetActiveRecursively(true);
				obj.transform.position = transform.position + transform.forward*3;
				obj.transform.rotation = transform.rotation;
			}
			else if(nTemp ==1)
			{
				// Five green coins: one at the centre and four 3 units up, down, right and left,
				// all 1 unit forward.
				GameObject obj = SceneManager.m_pIns.GetGameObj("CoinGreen");
				obj.active = true;
				obj.transform.position = transform.position + transform.up*3 + transform.forward*1;
				obj.transform.rotation = Quaternion.identity;
				obj.SendMessage("SetState",CoinState.Coin_Sorb);
				obj = SceneManager.m_pIns.GetGameObj("CoinGreen");
				obj.active = true;
				obj.transform.position = transform.position + transform.up*-3 + transform.forward*1;
				obj.transform.rotation = Quaternion.identity;
				obj.SendMessage("SetState",CoinState.Coin_Sorb);
				obj = SceneManager.m_pIns.GetGameObj("CoinGreen");
				obj.active = true;
				obj.transform.position = transform.position + transform.right*3 + transform.forward*1;
				obj.transform.rotation = Quaternion.identity;
				obj.SendMessage("SetState",CoinState.Coin_Sorb);
				obj = SceneManager.m_pIns.GetGameObj("CoinGreen");
				obj.active = true;
				obj.transform.position = transform.position + transform.right*-3 + transform.forward*1;
				obj.transform.rotation = Quaternion.identity;
				obj.SendMessage("SetState",CoinState.Coin_Sorb);
				obj = SceneManager.m_pIns.GetGameObj("CoinGreen");
				obj.active = true;
				obj.transform.position = transform.position+ transform.forward*1;
				obj.transform.rotation = Quaternion.identity;
				obj.SendMessage("SetState",CoinState.Coin_Sorb);
			}
			else
			{
				// Four blue coins at the four offset positions plus one red coin at the same left
				// offset as the fourth blue.
				GameObject obj = SceneManager.m_pIns.GetGameObj("CoinBlue");
				obj.active = true;
				obj.transform.position = transform.position + transform.up*3 + transform.forward*1;
				obj.transform.rotation = Quaternion.identity;
				obj.SendMessage("SetState",CoinState.Coin_Sorb);
				
				obj = SceneManager.m_pIns.GetGameObj("CoinBlue");
				obj.active = true;
				obj.transform.position = transform.position + transform.up*-3 + transform.forward*1;
				obj.transform.rotation = Quaternion.identity;
				obj.SendMessage("SetState",CoinState.Coin_Sorb);
				
				obj = SceneManager.m_pIns.GetGameObj("CoinBlue");
				obj.active = true;
				obj.transform.position = transform.position + transform.right*3 + transform.forward*1;
				obj.transform.rotation = Quaternion.identity;
				obj.SendMessage("SetState",CoinState.Coin_Sorb);
				
				obj = SceneManager.m_pIns.GetGameObj("CoinBlue");
				obj.active = true;
				obj.transform.position = transform.position + transform.right*-3 + transform.forward*1;
				obj.transform.rotation = Quaternion.identity;
				obj.SendMessage("SetState",CoinState.Coin_Sorb);
				
				obj = SceneManager.m_pIns.GetGameObj("CoinRed");
				obj.active = true;
				obj.transform.position = transform.position + transform.right*-3 + transform.forward*1;
				obj.transform.rotation = Quaternion.identity;
				obj.SendMessage("SetState",CoinState.Coin_Sorb);
			}
				
			break;
		}
			
		case REWARD_TYPE.DeathReward:
		{
			GameObject obj = SceneManager.m_pIns.GetGameObj("ItemTreasure");
			// The treasure item also falls back to the prefab, and is placed at this object's
			// position and rotation.
			if (obj == null) obj = (GameObject)Instantiate(PrefabInterface.m_pIns.getItem((int)Item_Type.Item_Treasure));
			obj.SetActiveRecursively(true);
			obj.transform.position = transform.position;
			obj.transform.rotation = transform.rotation;
			break;
		}
		default:
			// Logs the unknown type and places a green coin without setting its state.
			Debug.LogWarning("DropRewards error: type:"+type);
			GameObject Objtmp = SceneManager.m_pIns.GetGameObj("CoinGreen");
			Objtmp.active = true;
			Objtmp.transform.position = transform.position;
			Objtmp.transform.rotation = Quaternion.identity;
			break;
		}
		
		
	}

}
