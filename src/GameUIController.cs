/*
 * Drives the game's menu and HUD layer as one MonoBehaviour, reached by other scripts through the
 * static m_pIns. It moves between named panels through UIPanelManager, keeps the coin total,
 * records, role unlocks, item counts and settings in PlayerPrefs, and runs the flow of each run. A
 * run goes from the start buttons through a fatigue check into _invoke_StartGame and RestartGame.
 * While unpaused, Update then ticks the countdown, buff, item and score timers. A death passes
 * through EnterDeath, the resurrect offer and RealDeath to the slot or finish panel and then the
 * challenge and fatigue rewards. BackPanel and the current panel's name together decide where the
 * gear button and Escape key lead, and each change to TotalMoney is followed by
 * UpdateMoneyDisplay.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIController : MonoBehaviour {	
	
	/// <summary>
	/// While true, Update skips the game timer, dash timer, item timer and score refresh. The
	/// countdown still runs only in this state.
	/// </summary>
	public bool m_PauseGame = false;
	public bool m_IsDebug = false;

	public UIPanelManager m_PanelManager;
	public UIProgressBar m_ProgressBar;
	public SpriteText[] m_ItemLevel;
	public SpriteText[] m_ItemPrice;
	public GameObject[] m_ItemLevelMax; 
	public SpriteText[] m_ItemEffectNum;
	public GameObject[] m_ItemName;
	public GameObject[] m_RoleLevel;
	public SpriteText[] m_RolePrice;
	public GameObject m_BtnDisable;
	
	public SpriteText m_ScoreText; 
	public SpriteText m_CoinNumText;
	public SpriteText m_StatsDistanceText;
	public SpriteText m_StatsCoinNumText;
	public SpriteText m_StatsTotalScore;
	public SpriteText m_StatsGhostKill;
	public SpriteText m_FinishDistanceText;
	public SpriteText m_FinishCoinNumText;
	public SpriteText m_FinishTotalScore;
	public SpriteText m_FinishGhostKill;
	
	public float m_Distance;
	public int m_CoinNum;
	public int m_GhostKill;

	public GameObject[] m_BtnHeroUnlock;
	public GameObject[] m_BtnHeroActive;
	public GameObject[] m_BtnHeroEquip;
	public GameObject[] m_BtnHeroMoney;

	public UISlider m_DeathHurtingBar;

	public GameObject m_ShowTips;
	public SpriteText m_TipDistance;

	// sprite animation (top right angle corner ui)
	public GameObject m_GearBack;
	public GameObject m_GearMenu;
	public GameObject m_GearPause;
	
	// count down tip
	public GameObject[] m_CountDownIcon;
	/// <summary>
	/// Seconds left in the resume countdown. CountDownStart sets it to 3 and Update lowers it each
	/// frame while m_NeedCountDown is set.
	/// </summary>
	private float m_CountDownTimer = 0.0f;
	private bool m_NeedCountDown = false;

	// need event record
	public bool m_SlotNeedDoubleCoins = false;
	public bool m_SlotNeedDoubleSoul = false;
	public bool m_SlotNeedDash = false;
	
	// event buff
	public bool m_BuffDoubleCoins = false;
	public bool m_BuffDoubleSoul = false;
	public bool m_BuffDash = false; 

	// buff icons:
	public GameObject m_BuffDoubleCoinsObj;
	public GameObject m_BuffDoubleSoulObj;
	public GameObject m_BuffDashObj;

	// data
	public int TotalMoney = 0;
	
	/// <summary>
	/// Best single-run values, loaded by InitRecordData and raised by ComputeScore when a run ends.
	/// </summary>
	private int m_SingleHighscore = 0;
	private int m_SingleLongestRun = 0;
	private int m_SingleMostCoins = 0;
	private int m_SingleGhostKill = 0;
	
	public SpriteText m_SingleHighscoreText;
	public SpriteText m_SingleLongestRunText;
	public SpriteText m_SingleMostCoinsText;
	public SpriteText m_SingleGhostKillText;

	/// <summary>
	/// Running totals across all runs; ComputeScore adds each finished run to them.
	/// </summary>
	private int m_TotalGames = 0;
	private int m_TotalDistance = 0;
	private int m_TotalCoins = 0;
	private int m_TotalGhostKill = 0;
	
	public SpriteText m_TotalGamesText;
	public SpriteText m_TotalDistanceText;
	public SpriteText m_TotalCoinsText;
	public SpriteText m_TotalGhostKillText;

	public SpriteText m_RecordMoney;
	
	/// <summary>
	/// Unlock flags for the six roles, indexed 1 to 6 here but 0 to 5 in UnlockRole, ActiveRole and
	/// IsUnlockRole.
	/// </summary>
	public bool UnlockRole1 = true;
	public bool UnlockRole2 = false;
	public bool UnlockRole3 = false;
	public bool UnlockRole4 = false;
	public bool UnlockRole5 = false;
	public bool UnlockRole6 = false;
		
	/// <summary>
	/// Zero-based index of the equipped role, saved under ACTIVE_ROLE.
	/// </summary>
	public int CurrentActiveRole; 
	
	public GameObject[] m_SkillMax;

	// Fatigue value reward tip
	public GameObject FatigueRewardTip;
	public SpriteText m_FatigueRewardNum;
	
	// Not enough coins tip
	public GameObject NotEnoughCoinsTip; 
	
	// Hero still locked Tip
	public GameObject NeedUnlockHeroTip;
	
	// Quit game tip
	public GameObject QuitGameTip;	
	
	//Challenge failure Tip
	public GameObject ChallengeFailureTip;
	
	//Challenge reward Tip
	public GameObject ChallengeRewardTip;
	
	//FatigueValueChallenge
	public GameObject m_ActiveBtn;
	public GameObject m_ActiveNowBtn;
	public GameObject m_HurryUp;
	public GameObject m_AlreadyGain;
	
	// Ressurect tip
	public GameObject ResurrectHeroTip; 
	public SpriteText ResurrectCostText;
	
	// sprite items:
	public SpriteText m_ShopMoney;
	public SpriteText m_IAPMoney;
	public SpriteText m_ResurrectMoney;	
	
	// item Count
	private int m_DoubleCoins = 0;
	private int m_DoubleSoul = 0;
	private int m_BoostAhead = 0;	
	public SpriteText m_DoubleCoinsText;
	public SpriteText m_DoubleSoulText;
	public SpriteText m_BoostAheadText;	
	public GameObject m_DoubleCoinsObj;
	public GameObject m_DoubleSoulObj;
	public GameObject m_BoostAheadObj;
	
	// can use item timer
	private bool m_NeedProcUseItem = false;
	private float m_UseItemShowTimer = 0.0f;
	private float m_UseItemHideTimer = 0.0f;
	/// <summary>
	/// With these values the items appear 3 seconds into a run and disappear 4 seconds after that,
	/// 7 seconds in.
	/// </summary>
	private float USE_ITEM_WAIT_INPUT_TIME = 4.0f;
	private float USE_ITEM_BEFORE_APPEAR_TIME = 3.0f;
	
	// reward coin tip
	public GameObject m_RewardCoinTip;
	
	// Setting data
	public UISlider m_SensitivityBar;
	public UIRadioBtn m_MusicOn;
	public UIRadioBtn m_MusicOff;
	public UIRadioBtn m_SoundOn;
	public UIRadioBtn m_SoundOff;
	public UIRadioBtn m_TutorialOn;
	public UIRadioBtn m_TutorialOff;
	public float m_SensitivityRate;

	// Death picture
	public GameObject m_DeathPicBurn;
	public GameObject m_DeathPicMonster;
	public GameObject m_DeathPicBlock;

	// Death picture Des
	public GameObject m_DeathPicBurnDes;
	public GameObject m_DeathPicMonsterDes;
	public GameObject m_DeathPicBlockDes;
		
	// Finish panel new record tip
	public GameObject m_FinishNewRecord;

	// Game panel new record tip
	public GameObject m_GameNewRecord;

	// blood:
	public GameObject[] m_Bloods;

	// soul full tip:
	public GameObject m_SoulFullTip;
	public GameObject m_SoulFullTipCircle;
	
	// zoom in effect transform
	public Transform DoorEffectRoot;

	// item can buy:
	public SpriteText m_ItemCanBuyText;
	public GameObject m_ItemCanBuyCircle;

	public SpriteText m_FinishItemCanBuyText;
	public GameObject m_FinishItemCanBuyCircle;
	
	// distance text:
	public SpriteText m_BoostDistanceText;
	
	//IAP_PurchaseMask
	public GameObject m_IAPMask;
	public GameObject m_FatigueIAPMask;
	/// <summary>
	/// True between IAP_Purchase and a success or failure callback. The gear button reads it to
	/// cancel a purchase in progress.
	/// </summary>
	private bool m_IAPPurchasing = false;
	
	//Tapjoy
	public GameObject m_TapjoyTip;
	public GameObject m_OfferWallRewards;
	public SpriteText m_OfferWallRewardsNum;
	public GameObject m_FirstTimeRewards;
	public SpriteText m_FirstTimeRewardsNum;
	
	// player name:
	public SpriteText m_PlayerNameText;
	/// <summary>
	/// Set once the player name has been shown or obtained, so Update shows the name tip only one
	/// time.
	/// </summary>
	private bool isShowedPlayerName = false; 
	public string m_PlayerName = string.Empty;
	public string m_WillChangedName = string.Empty;
	
	public GameObject m_ShowNameTip;
	public SpriteText m_PlayerNameTextAuto;
	public SpriteText m_PlayerNameTextModify;
	public GameObject m_LoadingPlayerNameObject;
	public GameObject m_LoadingInRankPanel;
	public SpriteText m_LoginProcessTipsText;
	public SpriteText m_RankTipsText;
	public GameObject m_ChangeNameButton;
	public GameObject m_RegistOK;
	
	public GameObject m_InsertNameObject;
	
	// high score view
	public PGHighscoreViewController m_HighScoreViewController;
	public GameObject m_SingleRunRankNormal_InitMenu;
	public GameObject m_SingleRunRankNewRecord_InitMenu;
	public GameObject m_SingleRunRankNormal_FinishPanel;
	public GameObject m_SingleRunRankNewRecord_FinishPanel;
	
	public GameObject m_ReEnterGameTip;
	/// <summary>
	/// Distance a run must pass, together with a new high score, to earn the fatigue reward. Awake
	/// sets it from the tip table.
	/// </summary>
	public float m_RewardDistance = 0.0f;
	//Task System
	
	public int m_IsChallengeStart = 0;
	
	// Timer
	private Timer m_GameTimer = new Timer();

	// panel to return to
	private string BackPanel;
	
	// dash timer
	private bool m_bNeedDashTimer = false;
	private float m_DashTriggerTimer = 0.0f;
	
	// score
	private int SCORE_AFFECT_DIS = 3;
	private int SCORE_AFFECT_COINS = 10;
	private int SCORE_AFFECT_GHOST = 50;
	/// <summary>
	/// Score of the previous frame, so the new-highscore sound plays only on the frame that first
	/// passes the record.
	/// </summary>
	private int m_lastScore = 0;
	
	/// <summary>
	/// Blocks a second tap on the fatigue reward close button during the 1 second before
	/// FatigueRewardTipReset runs.
	/// </summary>
	private bool CloseFatigueTipBtn = false;
	private int m_CurrentResurrectTime = 0;
	private int m_LastDistance = 0;
	/// <summary>
	/// False from a death until the run resumes or restarts, so the gear button and focus loss
	/// cannot pause over the death sequence.
	/// </summary>
	private bool m_CanTouchGearInGame = true;
	
	/// <summary>
	/// Instance set in Awake; other scripts reach this controller through it.
	/// </summary>
	public static GameUIController m_pIns = null;
	
	/// <summary>
	/// Shows the count of affordable purchases on both the menu badge and the finish panel badge. A
	/// count of zero hides both circles and clears both texts.
	/// </summary>
	void ShowItemCanBuy(int num)
	{
		if(num == 0)
		{
			this.m_ItemCanBuyCircle.renderer.enabled = false;
			this.m_ItemCanBuyText.Text = string.Empty;
			
			this.m_FinishItemCanBuyCircle.renderer.enabled = false;
			this.m_FinishItemCanBuyText.Text = string.Empty;
		}
		else
		{
			this.m_ItemCanBuyCircle.renderer.enabled = true;
		 	this.m_ItemCanBuyText.Text = string.Empty + num;
			
			this.m_FinishItemCanBuyCircle.renderer.enabled = true;
			this.m_FinishItemCanBuyText.Text = string.Empty + num;
		}
	}
	
	/// <summary>
	/// Counts how many purchases the current TotalMoney could pay for: upgrades of the five shop
	/// items, the three consumables, locked roles, and the skills of unlocked roles. The count is
	/// then sent to ShowItemCanBuy.
	/// </summary>
	public void UpdateItemCanBuyNum()
	{
		// Each check adds one per affordable purchase, so the badge shows how many buttons could
		// be bought, not how much money they would cost together.
		int haveNum = 0;
		
		// Items:
		for(int i = 0; i < 5; ++i)
		{			
			int level = PlayerPrefs.GetInt(Common.ITEM_KEY_NAME[i], Common.ProfileZero);
			
			// Item index 3 tops out at level 5 and the others at 10. A maxed item is skipped
			// because it has no next price.
			int maxLevel = (i != 3 ? 10 : 5);
			
			if(level == maxLevel)
			{
				continue;	
			}
			int price = Common.GetItemPrice((Item_Type)i, level);
			if(TotalMoney >= price)
			{
				haveNum++;	
			}
		}
		
		// Item Buy:
		if(TotalMoney >= Common.PriceDoubleCoins)
		{
			haveNum++;
		}
				
		if(TotalMoney >= Common.PriceDoubleSoul)
		{
			haveNum++;
		}
		
		if(TotalMoney >= Common.PriceBoostAhead)
		{
			haveNum++;
		}
		
		// Roles:
		for(int i = 1; i<= m_BtnHeroUnlock.Length; ++i)
		{
			// The switch maps the 1-based loop index onto the six unlock flags. An index above 6
			// leaves hasRole false and is then priced as a locked role.
			bool hasRole = false;
			
			switch(i)
			{
			case 1:
				if(UnlockRole1)
				{
					hasRole = true;
				}
				break;
			case 2: 
				if(UnlockRole2)
				{
					hasRole = true;
				}
				break;
			case 3: 
				if(UnlockRole3)
				{
					hasRole = true;
				}
				break;
			case 4: 
				if(UnlockRole4)
				{
					hasRole = true;
				}
				break;
			case 5: 
				if(UnlockRole5)
				{
					hasRole = true;
				}
				break;
			case 6: 
				if(UnlockRole6)
				{
					hasRole = true;
				}
				break;
			}
			
			// no role
			if(!hasRole)
			{
				// A locked role counts once if its unlock price, at zero-based index i - 1, is
				// affordable.
				int rolePrice = Common.HERO_UNLOCK_PRICE[i - 1];
				
				if(TotalMoney >= rolePrice)
				{
				 	haveNum++;
				}
			}
			else
			{
				// For an unlocked role, each of its three skills below SKILL_MAX counts when its
				// next price is affordable.
				for(int j = 0; j < 3; ++j)
				{
					string skillKey = "ROLE" + i + Common.SkillName[j];
					int skillLv = PlayerPrefs.GetInt(skillKey, Common.ProfileZero);
					
					// A skill stored at the Common.ProfileZero default only logs a warning and is
					// not counted.
					if(skillLv == Common.ProfileZero)
					{
						Debug.LogWarning("level == Common.ProfileZero"); 
					}
					else
					{
						if(skillLv >= Common.SKILL_MAX)
						{
							continue;
						}
						// The price table is indexed by zero-based role and by the current level
						// minus one, so a level-1 skill reads column 0.
						int price = Common.SKILL_PRICE[i - 1, skillLv - 1];
						
						if(TotalMoney >= price)
						{
							haveNum++;
						}
					}
				}	
			}
		}		
		
		ShowItemCanBuy(haveNum);
	}

	/// <summary>
	/// Runs before Start: registers the instance and sets up the screen, touch input and the
	/// profile that later loads read from.
	/// </summary>
	void Awake()
	{
		m_pIns = this;
      
        Screen.sleepTimeout  = 0;
		// Only one touch is handled at a time.
		Input.multiTouchEnabled = false;
               
        // The profile manager is initialised here so that the PlayerPrefs reads in Start find it
        // ready.
        ProfileManager.GetSingleton().Init();
		
		// Index 5 of m_DistanceTips is 2000, so the fatigue reward needs a run longer than 2000
		// meters. The field initialiser has already filled the array before Awake runs.
		m_RewardDistance = m_DistanceTips[5]; 
	}
	
	// count down icon control function
	void CountDownIconShowControl(int index)
	{
		// Indexes 1 to Length show only the icon at index - 1. Any other value, such as the -1
		// used by callers, hides every icon.
		if(index > m_CountDownIcon.Length || index <= 0)
		{
			for(int i = 0; i < m_CountDownIcon.Length; ++i)
			{
				m_CountDownIcon[i].active = false;
			}
			return;
		}
		
		for(int i = 0; i < m_CountDownIcon.Length; ++i)
		{
			if(index - 1 == i)
			{
				m_CountDownIcon[i].active = true;
			}
			else
			{
				m_CountDownIcon[i].active = false;
			}
		}
	}

	/// <summary>
	/// Builds the first screen from saved data. In debug mode the profile is wiped first, then shop
	/// items, player name, records, settings, skills, roles, badges and the challenge state are
	/// loaded in that order.
	/// </summary>
	void Start () 
	{
		// The fatigue reward tip starts hidden, so it appears only when FatigueRewardTipShow turns
		// it on.
		FatigueRewardTip.SetActiveRecursively(false);
		
		// In debug mode the saved profile is deleted before anything is read from it.
		if(m_IsDebug)
		{
			_invoke_DeleteProfile();
		}		
		
		// init shopItemDisplay
		for(int i = Common.ITEM_START; i <= Common.ITEM_END; ++i)
		{
			// The loop index is cast straight to Item_Type, so the item enum values run from
			// Common.ITEM_START to ITEM_END.
			Item_Type itemType = (Item_Type)i;
			DisplayShopItem(itemType);	
		}
		
		// All HP icons start hidden until UpdateHPDisplay runs.
		for(int i = 0; i < m_Bloods.Length; ++i)
		{
			m_Bloods[i].renderer.enabled = false;	
		}
		
		//=======playerName=========
		m_PlayerName = PlayerPrefs.GetString("PlayerName");
		
		// With no saved name and a reachable network, the login panel opens and automatic
		// registration starts after half a second. Otherwise the name buttons are enabled and the
		// main menu opens.
		if(m_PlayerName == string.Empty && Application.internetReachability != NetworkReachability.NotReachable)
		{
			BackPanel = "InitPanel";
			BringInPanel("LoginPanel");
			Invoke("AutoRegistNameStart", 0.5f);
		}
		else
		{
			ControlAutoregistButton(true);
			BringInPanel("InitPanel");
		}
		
		//=======playerName=========

		// init Record Data
		InitRecordData();
		// Item counts and settings are loaded after the records. InitSettingData also sets
		// TutorialManager's m_Enable, which later start and buff calls read.
		InitCanUseItem();
		InitSettingData();
		
		// init ShopTotalMoney
		for(int i = 1; i <= m_BtnHeroUnlock.Length; ++i)
		{
			// RoleType and RoleSkill are cast from 1-based loop indexes, so both enums start at 1.
			for(int j = 1; j <= 3; ++j)
			{
				DisplaySkillItem((RoleType)i, (RoleSkill)j);			
			}	
		}
		
		// update score panel
		UpdateGameNumberDisplay();
		
		// init shop role model:
		InitRoleInfo();
		
		// The hurting bar starts full at 100.
		m_DeathHurtingBar.Value = 100.0f;
		
		// countdown icon init
		CountDownIconShowControl(-1);
		
		// The badge is refreshed again now that role unlocks and skill levels are loaded.
		UpdateItemCanBuyNum();
		
		UpdateRankIcon(false);
		
		// Task System
		m_TaskFinishToday = PlayerPrefs.GetInt("TaskFinishToday", 0);
		// The daily flag is read before TaskState so that it shows the correct challenge buttons.
		TaskState();
	}
	
	/// <summary>
	/// Once per frame: nothing runs while an ad is showing. Otherwise the player name is shown
	/// once, the resume countdown ticks while paused, the run timers and score update while
	/// unpaused, and Escape acts like the gear button.
	/// </summary>
	void Update()
	{
		// Returning here also pauses the countdown and ignores the Escape key for as long as the
		// ad is up.
		if(PGAdvertise.sharedInstance != null && PGAdvertise.sharedInstance.IsShowing())
		{
			return;
		}

		// newest update => m_PlayerName is got from bind
		if(isShowedPlayerName == false && m_PlayerName.Length > 1)
		{
			// The name is shown only once, and only when it is longer than one character.
			isShowedPlayerName = true;
			ShowPlayerName();	
		}
		
		// updata count down timer
		if(m_PauseGame && m_NeedCountDown)
		{
			// The value before this frame's decrement lets each sound play only on the frame that
			// crosses a whole second. Example: with 2.01 before and 1.99 after, the sound plays
			// once as icon 2 appears.
			float m_CounterDownTimerTemp = m_CountDownTimer; 
			m_CountDownTimer -= Time.deltaTime;
			
			// The band from 3 down to 2 seconds only keeps icon 3 up, so no sound plays when the
			// countdown starts.
			if(m_CountDownTimer < 3.0f && m_CountDownTimer >= 2.0f)
			{
				CountDownIconShowControl(3);
			}
			else if(m_CountDownTimer < 2.0f && m_CountDownTimer >= 1.0f)
			{
				if(m_CounterDownTimerTemp >= 2.0f)
				{
					SoundController.m_pIns.PlaySoundByName("CountDown");
				}
				CountDownIconShowControl(2);
			}
			else if(m_CountDownTimer < 1.0f && m_CountDownTimer >= 0.0f)
			{
				if(m_CounterDownTimerTemp >= 1.0f)
				{
					SoundController.m_pIns.PlaySoundByName("CountDown");
				}
				CountDownIconShowControl(1);
			}
			else if(m_CountDownTimer < 0.0f)
			{
				// Going below zero ends the countdown, which unpauses the game and resumes the
				// role animation.
				CountDownEnd();
				RoleLogic.m_pIns.PlayHeroSound("Shout");
			}
		}
		
		// compute scores
		if(!m_PauseGame)
		{
			// The game timer, dash timer, item offer and score only advance while the game runs.
			m_GameTimer.TimerUpdate();
			ProcDashTimer();
			if(m_NeedProcUseItem)
			{
				ProcCanUseItemTimer();
			}
			// Passing false refreshes the HUD and stats texts without saving any records.
			ComputeScore(false);
		}
		
		
		//Game Update
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape goes through the same panel logic as the gear button.
			_invoke_Gear();
		}
		
	}
	
	/// <summary>
	/// When the app loses focus during a run, it pauses exactly as a gear tap on MainPanel would.
	/// The guard blocks this during the death sequence.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		if(!focus)
		{
			// With no current panel yet, nothing is paused.
			if(m_PanelManager.CurrentPanel == null)
			{
				return;
			}
			
			// pause game if "MainPanel"
			if("MainPanel" == m_PanelManager.CurrentPanel.name)
			{
				if(!m_CanTouchGearInGame)
				{
					return;
				}
				BackPanel = "MainPanel";
				BringInPanel("PausePanel");
				RoleControl.m_pIns.PauseAnim();
				PauseGame(true);
				
				// when click action, dont continue count down
				m_NeedCountDown = false;
				// The countdown is cancelled, so resuming has to go through _invoke_Resume, which
				// restarts it.
				ChangeGearIcon("Menu");
			}
		}
	}
	
	/// <summary>
	/// Runs each unpaused frame while m_NeedProcUseItem is set. It plays the appear animation once,
	/// at the frame the show timer passes 3 seconds, and plays the disappear animation after
	/// another 4 seconds.
	/// </summary>
	private void ProcCanUseItemTimer()
	{
		// The previous value makes the appear animations fire on a single frame, the one that
		// crosses the threshold.
		float lastTimer = m_UseItemShowTimer;
		m_UseItemShowTimer += Time.deltaTime;
		
		if(m_UseItemShowTimer > USE_ITEM_BEFORE_APPEAR_TIME)
		{
			if(lastTimer <= USE_ITEM_BEFORE_APPEAR_TIME)
			{
				// Only items that are owned and whose buff is not already active are offered.
				if(!m_BuffDash && m_BoostAhead > 0)
				{
					m_BoostAheadObj.animation.Play("ItemAppear");
				}
				
				if(!m_BuffDoubleCoins && m_DoubleCoins > 0)
				{
					m_DoubleCoinsObj.animation.Play("ItemAppear");
				}
				
				if(!m_BuffDoubleSoul && m_DoubleSoul > 0)
				{
					m_DoubleSoulObj.animation.Play("ItemAppear");
				}
			}

			
			// The hide timer starts counting only after the items have appeared.
			m_UseItemHideTimer += Time.deltaTime;	
			if(m_UseItemHideTimer > USE_ITEM_WAIT_INPUT_TIME)
			{
				// Clearing the flag stops further calls, so the disappear animations play once.
				m_NeedProcUseItem = false;
				
				if(!m_BuffDoubleCoins && m_DoubleCoins > 0)
				{
					m_DoubleCoinsObj.animation.Play("ItemDisappear");
				}				
				
				if(!m_BuffDoubleSoul && m_DoubleSoul > 0)
				{
					m_DoubleSoulObj.animation.Play("ItemDisappear");
				}			
				
				if(!m_BuffDash && m_BoostAhead > 0)
				{
					m_BoostAheadObj.animation.Play("ItemDisappear");
				}
			}
		}
	}
	
	/// <summary>
	/// Loads the three item counts and hides their in-run buttons, both renderer and collider,
	/// stopping any running animation. InitBuff calls it at the start of each run.
	/// </summary>
	public void InitCanUseItem()
	{
		m_DoubleCoins = PlayerPrefs.GetInt("ITEM_USE_DOUBLE_COINS", Common.ProfileZero);
		m_DoubleSoul = PlayerPrefs.GetInt("ITEM_USE_DOUBLE_SOUL", Common.ProfileZero); 
		m_BoostAhead = PlayerPrefs.GetInt("ITEM_USE_BOOST_AHEAD", Common.ProfileZero);
		
		m_DoubleCoinsText.Text = string.Empty + m_DoubleCoins;
		m_DoubleSoulText.Text = string.Empty + m_DoubleSoul;
		m_BoostAheadText.Text = string.Empty + m_BoostAhead;
		
		// The buttons stay hidden and untouchable until ProcCanUseItemTimer plays their appear
		// animation.
		m_DoubleCoinsObj.renderer.enabled = false;
		m_DoubleCoinsObj.collider.enabled = false;
		m_DoubleSoulObj.renderer.enabled = false;
		m_DoubleSoulObj.collider.enabled = false;
		m_BoostAheadObj.renderer.enabled = false;
		m_BoostAheadObj.collider.enabled = false;	
		
		m_DoubleCoinsObj.animation.Stop();
		m_DoubleSoulObj.animation.Stop();
		m_BoostAheadObj.animation.Stop();
	}
	
	/// <summary>
	/// Refreshes the item count texts and writes the counts to PlayerPrefs, so every buy, reward or
	/// use is saved at once.
	/// </summary>
	public void UpdateCanUseItemInfo()
	{
		m_DoubleCoinsText.Text = string.Empty + m_DoubleCoins;
		m_DoubleSoulText.Text = string.Empty + m_DoubleSoul;
		m_BoostAheadText.Text = string.Empty + m_BoostAhead;
		
		PlayerPrefs.SetInt("ITEM_USE_DOUBLE_COINS", m_DoubleCoins);
		PlayerPrefs.SetInt("ITEM_USE_DOUBLE_SOUL", m_DoubleSoul); 
		PlayerPrefs.SetInt("ITEM_USE_BOOST_AHEAD", m_BoostAhead);
	}
	
	//Data 
	
	public void InitRecordData()
	{
		// Reads the money, records, totals, role unlocks and active role from PlayerPrefs and
		// writes them into their texts. The role flags become true only when the stored value
		// equals Common.ProfileTrue.
		TotalMoney = PlayerPrefs.GetInt("TOTAL_MONEY", Common.ProfileZero);	
		UpdateMoneyDisplay();
		
		// highscore data:
		m_SingleHighscore = PlayerPrefs.GetInt("SINGLE_HIGHSCORE", Common.ProfileZero);	
		m_SingleLongestRun = PlayerPrefs.GetInt("SINGLE_LONGEST_RUN", Common.ProfileZero);
		m_SingleMostCoins = PlayerPrefs.GetInt("SINGLE_MOST_COINS", Common.ProfileZero);
		m_SingleGhostKill = PlayerPrefs.GetInt("SINGLE_GHOST_KILL", Common.ProfileZero);
		
		// total game data
		m_TotalGames = PlayerPrefs.GetInt("TOTAL_GAMES", Common.ProfileZero);
		m_TotalDistance = PlayerPrefs.GetInt("TOTAL_DISTANCE", Common.ProfileZero);
		m_TotalCoins = PlayerPrefs.GetInt("TOTAL_COINS", Common.ProfileZero);
		m_TotalGhostKill = PlayerPrefs.GetInt("TOTAL_GHOST_KILL", Common.ProfileZero);
		
		// A missing key defaults to ProfileFalse, so a role without a saved key loads as locked,
		// including role 1.
		if(PlayerPrefs.GetInt("ROLE1", Common.ProfileFalse) == Common.ProfileTrue)
		{
			UnlockRole1 = true;
		}
		else
		{
			UnlockRole1 = false;
		}
		
		if(PlayerPrefs.GetInt("ROLE2", Common.ProfileFalse) == Common.ProfileTrue)
		{
			UnlockRole2 = true;
		}
		else
		{
			UnlockRole2 = false;
		}
		
		if(PlayerPrefs.GetInt("ROLE3", Common.ProfileFalse) == Common.ProfileTrue)
		{
			UnlockRole3 = true;
		}
		else
		{
			UnlockRole3 = false;
		}
		
		if(PlayerPrefs.GetInt("ROLE4", Common.ProfileFalse) == Common.ProfileTrue)
		{
			UnlockRole4 = true;
		}
		else
		{
			UnlockRole4 = false;
		}
		
		if(PlayerPrefs.GetInt("ROLE5", Common.ProfileFalse) == Common.ProfileTrue)
		{
			UnlockRole5 = true;
		}
		else
		{
			UnlockRole5 = false;
		}
		
		if(PlayerPrefs.GetInt("ROLE6", Common.ProfileFalse) == Common.ProfileTrue)
		{
			UnlockRole6 = true;
		}
		else
		{
			UnlockRole6 = false;
		}
		
		// The equipped role defaults to Common.ProfileZero when none is saved.
		CurrentActiveRole = PlayerPrefs.GetInt("ACTIVE_ROLE", Common.ProfileZero);
		
		m_SingleHighscoreText.Text = string.Empty + m_SingleHighscore;
		m_SingleMostCoinsText.Text = string.Empty + m_SingleMostCoins;
		m_SingleLongestRunText.Text = string.Empty + m_SingleLongestRun;
		m_SingleGhostKillText.Text = string.Empty + m_SingleGhostKill;
		
		m_TotalGamesText.Text = string.Empty + m_TotalGames;
		m_TotalDistanceText.Text = string.Empty + m_TotalDistance;
		m_TotalCoinsText.Text = string.Empty + m_TotalCoins;
		m_TotalGhostKillText.Text = string.Empty + m_TotalGhostKill;
		
		// The badge is refreshed because TotalMoney and the unlocks have just changed.
		UpdateItemCanBuyNum();
	}
	
	// this function will update total money && highscore && total game
	public void SubmitRecordData()
	{
		// Writes money, records, totals, role unlocks and the active role back to PlayerPrefs;
		// ComputeScore and UnlockRole call it.
		PlayerPrefs.SetInt("TOTAL_MONEY", TotalMoney);
		PlayerPrefs.SetInt("SINGLE_HIGHSCORE", m_SingleHighscore);	
		PlayerPrefs.SetInt("SINGLE_LONGEST_RUN", m_SingleLongestRun);
		PlayerPrefs.SetInt("SINGLE_MOST_COINS", m_SingleMostCoins);
		PlayerPrefs.SetInt("SINGLE_GHOST_KILL", m_SingleGhostKill);
		
		PlayerPrefs.SetInt("TOTAL_GAMES", m_TotalGames);
		PlayerPrefs.SetInt("TOTAL_DISTANCE", m_TotalDistance);
		PlayerPrefs.SetInt("TOTAL_COINS", m_TotalCoins);
		PlayerPrefs.SetInt("TOTAL_GHOST_KILL", m_TotalGhostKill);		
				
		// Each flag is stored as ProfileTrue or ProfileFalse, the values InitRecordData compares
		// against.
		if(UnlockRole1)
		{
			PlayerPrefs.SetInt("ROLE1", Common.ProfileTrue);
		}
		else
		{
			PlayerPrefs.SetInt("ROLE1", Common.ProfileFalse);
		}
		
		if(UnlockRole2)
		{
			PlayerPrefs.SetInt("ROLE2", Common.ProfileTrue);
		}
		else
		{
			PlayerPrefs.SetInt("ROLE2", Common.ProfileFalse);
		}
				
		if(UnlockRole3)
		{
			PlayerPrefs.SetInt("ROLE3", Common.ProfileTrue);
		}
		else
		{
			PlayerPrefs.SetInt("ROLE3", Common.ProfileFalse);
		}
		
		if(UnlockRole4)
		{
			PlayerPrefs.SetInt("ROLE4", Common.ProfileTrue);
		}
		else
		{
			PlayerPrefs.SetInt("ROLE4", Common.ProfileFalse);
		}
			
		if(UnlockRole5)
		{
			PlayerPrefs.SetInt("ROLE5", Common.ProfileTrue);
		}
		else
		{
			PlayerPrefs.SetInt("ROLE5", Common.ProfileFalse);
		}
		
		if(UnlockRole6)
		{
			PlayerPrefs.SetInt("ROLE6", Common.ProfileTrue);
		}
		else
		{
			PlayerPrefs.SetInt("ROLE6", Common.ProfileFalse);
		}
		
		PlayerPrefs.SetInt("ACTIVE_ROLE", CurrentActiveRole);
	}

	// Pause
	public void PauseGame(bool bPause)
	{
		// Sets the flag that Update reads, and pauses or resumes the speed manager and run timer
		// to match; the monster manager is reset either way.
		m_PauseGame = bPause;
		if(m_PauseGame)
		{
			SpeedManager.m_pIns.Pause(true);
			m_GameTimer.TimerPause();
		}
		else
		{
			SpeedManager.m_pIns.Pause(false);
			m_GameTimer.TimerOn();
		}
		// Called in both directions, after the speed and timer changes.
		MonsterManager.m_pIns.PauseReset();
	}
	
	/// <summary>
	/// Sets the hurting bar value directly; callers pass values on the same scale as the 100 that
	/// Start sets.
	/// </summary>
	public void SetHurtingProgress(float inProgress)
	{
		m_DeathHurtingBar.Value = inProgress;	
	}
	
	/// <summary>
	/// Every panel change goes through here, so the gear rotation starts on each switch.
	/// </summary>
	public void BringInPanel(string name)
	{
		UI_RotateGear.m_pIns.StartRotate();	
		m_PanelManager.BringIn(name);
	}
	
	/// <summary>
	/// Shows the first num HP icons and hides the rest. Example: num 3 with five icons shows
	/// indexes 0 to 2; num 0 hides them all.
	/// </summary>
	public void UpdateHPDisplay(int num)
	{
		for(int i = 0; i < m_Bloods.Length; ++i)
		{
			if(i < num)
			{
				m_Bloods[i].renderer.enabled = true;	
			}
			else
			{
				m_Bloods[i].renderer.enabled = false;	
			}
		}
	}
	
	public void UpdateHPShopDisplay(int num)
	{
	}
	
	public void UpdateAttackDisplay(int num)
	{
	}
	
	public void UpdateSoulDisplay(int num)
	{
	}
	
	/// <summary>
	/// Sets the soul bar. At a ratio of 1 or more it plays and shows the soul-full tip and
	/// deactivates m_BtnDisable; below 1 it reverses all three.
	/// </summary>
	public void UpdateFeverRatio(float ratio)
	{
		m_ProgressBar.Value = ratio;
		
		if(ratio >= 1.0f)
		{
			m_SoulFullTip.animation.Play();
			this.m_SoulFullTipCircle.renderer.enabled = true;
			this.m_SoulFullTip.renderer.enabled = true;
			this.m_BtnDisable.active = false;
		}
		else
		{
			m_SoulFullTip.animation.Stop();	
			this.m_SoulFullTipCircle.renderer.enabled = false;
			this.m_SoulFullTip.renderer.enabled = false;
			
			this.m_BtnDisable.active = true;
		}
	}	

	public Transform m_PlayTransform;
	public Transform m_FatigueBtnIcon;
	/// <summary>
	/// Restores full scale on the play and fatigue buttons after their pressed 0.9 scale.
	/// </summary>
	private void PlayTransform()
	{
		this.m_PlayTransform.localScale = new Vector3(1.0f, 1.0f, 0.0f);
		this.m_FatigueBtnIcon.localScale = new Vector3(1.0f, 1.0f, 0.0f);
	}
	
	/// <summary>
	/// IsGameStarted and IsGameRestarted block menu buttons from the start click until
	/// ReStoreStartGame clears them 0.3 seconds after _invoke_StartGame. The HaveClicked flags mark
	/// that the fatigue point for this click is already spent.
	/// </summary>
	private bool IsGameStarted = false;
	private bool IsGameRestarted = false;
	private bool HaveClickedStartGame = false;
	private bool HaveClickedReStartGame = false;
	/// <summary>
	/// Start button handler. With the tutorial on, it just presses the buttons and starts after 0.3
	/// seconds. Otherwise the first click spends one fatigue point, plays its icon and starts the
	/// run 0.8 seconds later; a click while the flag is already set starts at once.
	/// </summary>
	public void _invoke_BeforeStartGame()
	{
		if(TutorialManager.m_pIns.m_Enable)
		{
			this.m_PlayTransform.localScale = new Vector3(0.9f, 0.9f, 0.0f);
			this.m_FatigueBtnIcon.localScale = new Vector3(0.9f, 0.9f, 0.0f);
			Invoke("PlayTransform", 0.2f);
			Invoke("_invoke_StartGame", 0.3f);
			return;
		}
		
		//FatigueValue
		if(!HaveClickedStartGame)
		{
			// With no fatigue left, the run is reset and the fatigue shop opens instead.
			if(!FatigueValueControl.m_pIns.SubOneFatigueValue())
			{
				RestartGame();
				_invoke_ShowFatigueValuePanel();
			}
			else
			{
				IsGameStarted = true;
				this.m_PlayTransform.localScale = new Vector3(0.9f, 0.9f, 0.0f);
				this.m_FatigueBtnIcon.localScale = new Vector3(0.9f, 0.9f, 0.0f);
				Invoke("PlayTransform", 0.3f);	
				// The spent-fatigue icon is placed over the start button before its animation
				// plays.
				FatigueValueControl.m_pIns.m_SubOneIcon.transform.localPosition = new Vector3(-43.5f, 839f, -3f);
				FatigueValueControl.m_pIns.m_SubOneIcon.active = true;
				FatigueValueControl.m_pIns.m_SubOneIcon.SendMessage("PlayAnimation");
				// _invoke_StartGame calls RestartGame, which clears this flag again.
				HaveClickedStartGame = true;
				Invoke("_invoke_StartGame",0.8f);
			}
		}
		else
		{
			// A second click while the delayed start is pending clears the flag and starts
			// immediately.
			HaveClickedStartGame = false;
			PlayTransform();
			_invoke_StartGame();
		}
	}
	/// <summary>
	/// Replay variant of the start flow: the same fatigue check, with the spent-point icon placed
	/// at the replay button and no button scaling.
	/// </summary>
	public void _invoke_BeforeReStartGame()
	{
		// With the tutorial on, the run starts at once without spending fatigue.
		if(TutorialManager.m_pIns.m_Enable)
		{
			_invoke_StartGame();
			return;
		}
		if(!HaveClickedReStartGame)
		{
			if(!FatigueValueControl.m_pIns.SubOneFatigueValue())
			{
				RestartGame();
				_invoke_ShowFatigueValuePanel();
			}
			else
			{
				IsGameRestarted = true;
				// Same sequence as the start button, but with the icon placed over the replay
				// button.
				FatigueValueControl.m_pIns.m_SubOneIcon.transform.localPosition = new Vector3(128f, 798f, -3f);
				FatigueValueControl.m_pIns.m_SubOneIcon.active = true;
				FatigueValueControl.m_pIns.m_SubOneIcon.SendMessage("PlayAnimation");
				HaveClickedReStartGame = true;
				Invoke("_invoke_StartGame",0.8f);
			}
		}
		else
		{
			HaveClickedReStartGame = false;
			_invoke_StartGame();
		}
	}
	
	/// <summary>
	/// Reopens the menu buttons that IsGameStarted and IsGameRestarted had blocked.
	/// </summary>
	void ReStoreStartGame()
	{
		IsGameStarted = false;
		IsGameRestarted = false;
	}
	/// <summary>
	/// Starts a run: resets state through RestartGame, starts input, the first road, the camera,
	/// the door-break effect, the music and sound, then applies pending buffs and starts the
	/// tutorial.
	/// </summary>
	public void _invoke_StartGame()
	{
		// Scheduled before the ad check, so the start guards are cleared even when an ad cuts the
		// start short.
		Invoke("ReStoreStartGame",0.3f);
		if(PGAdvertise.sharedInstance != null && PGAdvertise.sharedInstance.IsShowing())
		{
			return;
		}
		
		// The event is logged only when the stored value is exactly 0, after which it is set to
		// ProfileOne. With no key, the -1 default skips it.
		int UniquePlayUser = PlayerPrefs.GetInt("UniquePlayUser", -1);
		if(UniquePlayUser == 0)
		{
			FlurryManager.m_pIns.LogEvent("UniquePlayUser");
			PlayerPrefs.SetInt("UniquePlayUser", Common.ProfileOne);
		}
		
		// RestartGame must run first: it rebuilds the roads and role and clears buffs, which the
		// steps below and InitBuff depend on.
		RestartGame();
		TouchScreenInput.m_pIns.m_bStart = true;
		SceneStartObj.m_pIns.SetFirstRoadActive(true);
		CameraFocus.m_pIns.StartAnim_Begin();
		
		BringInPanel("MainPanel");
		// Reset(true) here, where RestartGame had passed false.
		SpeedManager.m_pIns.Reset(true);
		
		SceneStartObj.m_pIns.PlayAnimDoorBreak();
		EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_DOOR_BROKEN,
			DoorEffectRoot.position, DoorEffectRoot.rotation);
		MusicController.m_pIns.PlayMusicByIndex((int)Common.MUSIC_TYPE.INGAME_SOUND);
		SoundController.m_pIns.PlaySoundByName("Door_Broken");		
		
		// Buffs are applied after RestartGame has cleared the old ones.
		InitBuff();
		
		TutorialManager.m_pIns.StartTutorial();
	}

	/// <summary>
	/// Replay button; it follows the same fatigue check as a restart.
	/// </summary>
	public void _invoke_ReplayGame()
	{
		_invoke_BeforeReStartGame();		
	}
	
	/// <summary>
	/// Turns the buffs won for the next run into active buffs, arms the dash timer, and decides
	/// whether to offer the consumable items. Tutorial runs get none of this.
	/// </summary>
	public void InitBuff()
	{
		if(TutorialManager.m_pIns.m_Enable)
		{
			return;
		}
		
		// Slot buffs are copied and then cleared, so each one applies to a single run.
		m_BuffDoubleCoins = m_SlotNeedDoubleCoins;
		m_BuffDoubleSoul = m_SlotNeedDoubleSoul;
		m_BuffDash = m_SlotNeedDash;
		
		m_SlotNeedDoubleCoins = false;
		m_SlotNeedDoubleSoul = false; 
		m_SlotNeedDash = false;
		
		if(m_BuffDoubleCoins)
		{
			m_BuffDoubleCoinsObj.animation.Play("BuffStart");
		}
		if(m_BuffDoubleSoul)
		{
			m_BuffDoubleSoulObj.animation.Play("BuffStart");
		}
		if(m_BuffDash)
		{
			m_bNeedDashTimer = true;
			// A dash buff fires InvokeHeadBoost about 4 seconds into the run, through
			// ProcDashTimer.
			m_DashTriggerTimer = 4.0f;
		}
		
		// The item offer runs only if at least one consumable is owned.
		if(m_DoubleCoins == 0 && m_DoubleSoul == 0 && m_BoostAhead == 0)
		{
			m_NeedProcUseItem = false;	
		}
		else
		{
			m_NeedProcUseItem = true;
		}
		// Both offer timers restart, so items appear 3 seconds into every run.
		m_UseItemShowTimer = 0.0f;
		m_UseItemHideTimer = 0.0f;
		
		// Reloads the item counts and hides the item buttons until the appear animation.
		InitCanUseItem();
	}
	
	// clear when replay game
	public void ClearAllBuff()
	{
		// Turns off all three active buffs and hides their icons. The pending slot flags are left
		// alone, so a slot reward survives into the next run.
		m_BuffDoubleCoins = false;
		m_BuffDoubleSoul = false;
		m_BuffDash = false;
		
		m_BuffDoubleCoinsObj.animation.Stop();
		m_BuffDoubleSoulObj.animation.Stop();
		m_BuffDashObj.animation.Stop();
		
		m_BuffDoubleCoinsObj.renderer.enabled = false;
		m_BuffDoubleSoulObj.renderer.enabled = false;
		m_BuffDashObj.renderer.enabled = false;
	}
	
	/// <summary>
	/// Counts the dash delay down with unpaused frame time and fires the head boost once when it
	/// goes below zero.
	/// </summary>
	private void ProcDashTimer()
	{
		if(m_bNeedDashTimer)
		{
			m_DashTriggerTimer -= Time.deltaTime;
			if(m_DashTriggerTimer < 0.0f)
			{
				InvokeHeadBoost();
				// Disarming the timer makes the boost fire only once per arming.
				m_bNeedDashTimer = false;
				m_DashTriggerTimer = 0.0f;
			}
		}
	}
	
	/// <summary>
	/// Starts the head boost. Its length comes from the SLOTMACHINE table, in the ARGS_TIMER row at
	/// the column for the saved slot-machine item level minus one.
	/// </summary>
	public void InvokeHeadBoost()
	{
		m_BuffDashObj.animation.Play("BuffStart");
		
		// The default of ProfileOne makes a missing key read column 0.
		int powerNum = PlayerPrefs.GetInt("ITEM_SlotMachine", Common.ProfileOne);
		int numIndex = powerNum - 1;
		float distance = Common.SLOTMACHINE[(int)Args.ARGS_TIMER, numIndex];
		
		SpeedManager.m_pIns.HeadBoost(distance);
	}
	
	/// <summary>
	/// Called near the end of the head boost to play the buff icon's ending animation.
	/// </summary>
	public void HeadBoostNearEnd()
	{
		m_BuffDashObj.animation.Play("BuffEnd");
	}
	
	/// <summary>
	/// Stops and hides the dash buff icon after the boost has finished.
	/// </summary>
	public void HeadBoostEnd()
	{
		m_BuffDashObj.animation.Stop();
		m_BuffDashObj.renderer.enabled = false;	
	}
	
	/// <summary>
	/// Wipes the saved profile, reloads every saved value, and resets the hero and shop buttons to
	/// their initial state. Start calls it in debug mode.
	/// </summary>
	public void _invoke_DeleteProfile()
	{
		ProfileManager.GetSingleton().DeleteProfile();
		// The role logic reloads from the wiped profile before the panels are rebuilt from it.
		RoleLogic.m_pIns.LogicInfoInit();
		
		// the running game reads the fresh profile again, as Start does
		InitRecordData();
		InitCanUseItem();
		InitSettingData();
		// Every role button is put back to locked, with its price showing and no equip button,
		// before InitRoleInfo applies the loaded unlock flags.
		for(int i = 0; i < m_BtnHeroUnlock.Length; ++i)
		{
			m_BtnHeroUnlock[i].renderer.enabled = true;
			m_BtnHeroUnlock[i].collider.enabled = true;
			m_BtnHeroMoney[i].renderer.enabled = true;
			m_BtnHeroEquip[i].renderer.enabled = false;
			m_BtnHeroEquip[i].collider.enabled = false;
			for(int j = 1; j <= 3; ++j)
			{
				DisplaySkillItem((RoleType)(i + 1), (RoleSkill)j);
			}
		}
		InitRoleInfo();
		// Price and level texts are turned back on and the max-level markers off, then
		// DisplayShopItem shows the reset levels.
		for(int i = Common.ITEM_START; i <= Common.ITEM_END; ++i)
		{
			m_ItemPrice[i].renderer.enabled = true;
			foreach(Renderer r in m_ItemLevel[i].gameObject.GetComponentsInChildren<Renderer>()) r.enabled = true;
			foreach(Renderer r in m_ItemLevelMax[i].gameObject.GetComponentsInChildren<Renderer>()) r.enabled = false;
			DisplayShopItem((Item_Type)i);
		}
		
		// Log 
		Debug.Log("_invoke_DeleteProfile");
		
	}

	/// <summary>
	/// Returns to the game panel and revives the hero, which pauses and runs the 3-second
	/// countdown.
	/// </summary>
	public void _invoke_Revive()
	{
		BringInPanel("MainPanel");
		this.Revive();
	}

	/// <summary>
	/// Uses up the whole fever value and starts a dash whose length comes from the saved dash item
	/// level, default ProfileOne.
	/// </summary>
	public void _invoke_Invincible()
	{
		RoleLogic.m_pIns.SetFeverValue(0);
		int powerNum = PlayerPrefs.GetInt("ITEM_Dash", Common.ProfileOne);
		float distance = Common.ItemDashTime(powerNum);
		SpeedManager.m_pIns.StartDash(distance);
	}
	
	// submit data to final screen
	public void ComputeScore(bool SubmitToRecord)
	{
		// Computes the run's score and writes it to the HUD, stats and finish texts; with
		// SubmitToRecord it also banks the coins and updates the saved records. Update calls it
		// every unpaused frame with false, and RealDeath calls it once with true.
		int nMeter = (int)m_Distance;
		
		// update panel:
		m_StatsDistanceText.Text = string.Empty + nMeter;
		m_FinishDistanceText.Text = string.Empty + nMeter;
		m_StatsGhostKill.Text = string.Empty + m_GhostKill;
		m_FinishGhostKill.Text = string.Empty + m_GhostKill;
		
		// Score is meters times 3, plus coins times 10, plus ghost kills times 50. Example: 400
		// meters, 30 coins doubled to 60, and 2 kills give 1200 + 600 + 100 = 1900.
		int playerScore = 0;
		int realGetCoins = m_CoinNum;
		// The double-coins buff doubles the coins counted for score, display and banking;
		// m_CoinNum itself stays undoubled.
		if(m_BuffDoubleCoins)
		{
			realGetCoins = m_CoinNum * 2;
		}
		m_StatsCoinNumText.Text = string.Empty + realGetCoins;
		m_FinishCoinNumText.Text = string.Empty + realGetCoins;
		
		// get score:
		playerScore = nMeter * SCORE_AFFECT_DIS + realGetCoins * SCORE_AFFECT_COINS + m_GhostKill * SCORE_AFFECT_GHOST;
		m_StatsTotalScore.Text = string.Empty + playerScore;
		m_FinishTotalScore.Text = string.Empty + playerScore;
		m_ScoreText.Text = string.Empty + playerScore;
		
		// The record sound plays only during a run, only when a record already exists, and only on
		// the frame the score first passes it. Example: with a record of 1000, last 995 and now
		// 1003, it plays; on the next frame last is 1003 and it does not.
		if("MainPanel" == m_PanelManager.CurrentPanel.name && 
			m_SingleHighscore > 0 && 
			m_lastScore <= m_SingleHighscore &&
			playerScore > m_SingleHighscore)
		{
			SoundController.m_pIns.PlaySoundByName("Highscore");
			m_GameNewRecord.animation.Play();
			Debug.Log("highscore: last" + m_lastScore + "  this:" + playerScore);
		}
		// The score is kept for the next frame's crossing check.
		m_lastScore = playerScore;
		
		// if submit to record data:
		if(SubmitToRecord)
		{
			// update total money:
			TotalMoney += realGetCoins;
			// Coins are banked before the tutorial check, so tutorial runs still earn money but
			// change no records.
			UpdateMoneyDisplay();
			
			// can buy item 
			UpdateItemCanBuyNum();
			
			if(TutorialManager.m_pIns.m_Enable)
			{
				return;
			}
			
			// update highscore:
			m_FinishNewRecord.renderer.enabled = false;
			// The finish-panel record marker set here is read later by FatigueTipShow to decide on
			// the fatigue reward.
			if(playerScore > m_SingleHighscore)
			{
				m_SingleHighscore = playerScore;
				m_SingleHighscoreText.Text = string.Empty + m_SingleHighscore;
				
				m_FinishNewRecord.renderer.enabled = true;
				// The rank icons switch to their new-record variant on both menus.
				UpdateRankIcon(true);
				Debug.Log("Post SingleHighscore:" + m_SingleHighscore.ToString());
			}
			
			// update most coin:
			if(realGetCoins > m_SingleMostCoins)
			{
				m_SingleMostCoins = realGetCoins;
				m_SingleMostCoinsText.Text = string.Empty + m_SingleMostCoins;
			}
			
			// update longest run:
			if(nMeter > m_SingleLongestRun)
			{
				m_SingleLongestRun = nMeter;
				m_SingleLongestRunText.Text = string.Empty + m_SingleLongestRun;
			}
			
			// update ghost kill:
			if(m_GhostKill > m_SingleGhostKill)
			{
				m_SingleGhostKill = m_GhostKill;
				m_SingleGhostKillText.Text = string.Empty + m_SingleGhostKill;
			}			
			
			// update total game:
			m_TotalGames++;
			// Totals grow by this run's meters, doubled coins and kills, and the games count grows
			// by one.
			m_TotalDistance += nMeter;
			m_TotalCoins += realGetCoins;
			m_TotalGhostKill += m_GhostKill;
			
			m_TotalGamesText.Text = string.Empty + m_TotalGames;			
			m_TotalDistanceText.Text = string.Empty + m_TotalDistance;
			m_TotalCoinsText.Text = string.Empty + m_TotalCoins;
			m_TotalGhostKillText.Text = string.Empty + m_TotalGhostKill;
			
			// Records are saved before being posted, so the local copy is kept even if the post
			// fails.
			SubmitRecordData();
			
			// post data
			StartCoroutine(PGHighScoreBinding.sharedInstance.postPlayerScore(m_PlayerName, 
				m_SingleHighscore.ToString(), PGHighScoreBinding.sharedInstance.getModeID(HS_MODE.HS_MODE_SINGLERUN)));
			
			// The leaderboard gets the best single run and the total distance as two separate
			// modes.
			StartCoroutine(PGHighScoreBinding.sharedInstance.postPlayerScore(m_PlayerName, 
				m_TotalDistance.ToString(), PGHighScoreBinding.sharedInstance.getModeID(HS_MODE.HS_MODE_TOTALRUN)));
			Debug.Log("Post TotalDistance:" + m_TotalDistance.ToString());
		}
	}

	/// <summary>
	/// Close button of the fatigue reward tip. It plays the reward animation and grants the reward
	/// 1 second later; the flag ignores further taps until then.
	/// </summary>
	public void _Invoke_FatigueRewardTipClose()
	{
		if(CloseFatigueTipBtn)
		{
			return;
		}
		
		CloseFatigueTipBtn = true;
		FatigueValueControl.m_pIns.FatigueValueRewardAnimPlay();
		this.Invoke("FatigueRewardTipReset", 1.0f);
	}
	
	/// <summary>
	/// Grants 2 fatigue points for the new record, hides the tip and its rune icon, and lets the
	/// close button work again.
	/// </summary>
	private void FatigueRewardTipReset()
	{
		FatigueValueControl.m_pIns.m_RuneIcon.active = false;
		FatigueValueControl.m_pIns.FatigueValueRewardForNewRecord(2);
		FatigueRewardTip.SetActiveRecursively(false);
		CloseFatigueTipBtn = false;
	}
		
	/// <summary>
	/// Shows either the normal or the new-record rank icon, on both the main menu and the finish
	/// panel.
	/// </summary>
	public void UpdateRankIcon(bool isNewScore)
	{
		m_SingleRunRankNormal_InitMenu.active = !isNewScore;
		m_SingleRunRankNewRecord_InitMenu.active = isNewScore;
		m_SingleRunRankNormal_FinishPanel.active = !isNewScore;
		m_SingleRunRankNewRecord_FinishPanel.active = isNewScore;
	}
	
	/// <summary>
	/// Tutorial death: the hero revives and the tutorial is told that the hero died.
	/// </summary>
	public void TutorialRevive()
	{
		this.Revive();
		TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.HERO_DIE);
	}
	
	/// <summary>
	/// Handles a hero death: stops the run timer and the speed manager. In the tutorial the hero
	/// revives after 0.7 seconds; otherwise the death picture is set, the gear is locked, and the
	/// resurrect offer opens after 0.8 seconds.
	/// </summary>
	public void EnterDeath(DEATH_TYPE inDeathType)
	{
		// The timer stops first, so the resurrect price is based on the time alive.
		m_GameTimer.TimerPause();
		
		if(TutorialManager.m_pIns.m_Enable)
		{
			SpeedManager.m_pIns.SetEnable(false);
			Invoke("TutorialRevive", 0.7f);
		}
		else
		{
			UpdateDeathPic(inDeathType);
			// Locks pausing until the run resumes or restarts.
			m_CanTouchGearInGame = false;
			SpeedManager.m_pIns.SetEnable(false);
			Invoke("ShowResurrectTip", 0.8f);
		}
	}

	/// <summary>
	/// Shows the picture and description for the death type and hides the other two; a type not in
	/// the switch changes nothing.
	/// </summary>
	private void UpdateDeathPic(DEATH_TYPE inDeathType)
	{	
		switch(inDeathType)
		{
		case DEATH_TYPE.BURN:
			{
				m_DeathPicBurn.renderer.enabled = true;
				m_DeathPicBlock.renderer.enabled = false;
				m_DeathPicMonster.renderer.enabled = false;

				m_DeathPicBurnDes.renderer.enabled = true;
				m_DeathPicBlockDes.renderer.enabled = false;
				m_DeathPicMonsterDes.renderer.enabled = false;
				break;
			}
		case DEATH_TYPE.BLOCK:
			{
				m_DeathPicBurn.renderer.enabled = false;
				m_DeathPicBlock.renderer.enabled = true;
				m_DeathPicMonster.renderer.enabled = false;
				
				m_DeathPicBurnDes.renderer.enabled = false;
				m_DeathPicBlockDes.renderer.enabled = true;
				m_DeathPicMonsterDes.renderer.enabled = false;
				break;
			}
		case DEATH_TYPE.MONSTER:
			{
				m_DeathPicBurn.renderer.enabled = false;
				m_DeathPicBlock.renderer.enabled = false;
				m_DeathPicMonster.renderer.enabled = true;
				
				m_DeathPicBurnDes.renderer.enabled = false;
				m_DeathPicBlockDes.renderer.enabled = false;
				m_DeathPicMonsterDes.renderer.enabled = true;
				break;
			}
		}
	}
	
	/// <summary>
	/// The price grows with time alive as 10 times time times a multiplier of time / 25, clamped to
	/// between 0.5 and 7.
	/// </summary>
	private int GetResurrectPrice()
	{
		float time = m_GameTimer.GetTime();
		// Examples: 10 seconds gives 0.4, raised to 0.5, so the price is 50; 50 seconds gives 2,
		// so 1000; 200 seconds gives 8, capped at 7, so 14000.
		float mul = time / 25.0f;
		mul = Mathf.Clamp(mul, 0.5f, 7.0f);
		// The cast to int drops any fraction.
		int price = (int)(10.0f * time * mul);

		return price;
	}
	
	/// <summary>
	/// Pauses the game and opens the resurrect offer with the current price.
	/// </summary>
	public void ShowResurrectTip()
	{
		PauseGame(true);
		ResurrectCostText.Text = string.Empty + GetResurrectPrice();
		ResurrectHeroTip.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Ends the run for good: saves the score and records, plays the game-over music, then after 1
	/// second opens the slot machine if spins are left, or the finish panel otherwise.
	/// </summary>
	public void RealDeath()
	{
		ComputeScore(true);
		// The music is started by a tag search and a message rather than through
		// MusicController.m_pIns.
		GameObject m_MusicController = GameObject.FindWithTag("MusicController");
		m_MusicController.SendMessage("PlayMusicByIndex", (int)Common.MUSIC_TYPE.GAMEOVER);
		
		if(UI_SlotMachine.m_pIns.GetSpinNum() > 0)
		{
			Invoke("CallbackOpenSlotPanel", 1.0f);
		}
		else
		{
			Invoke("CallbackOpenFinishPanel", 1.0f);
		}
	}

	/// <summary>
	/// Opens the slot machine panel with its state reset, starts its spin 2.5 seconds later, and
	/// switches to the slot music.
	/// </summary>
	void CallbackOpenSlotPanel()
	{
		UI_SlotMachine.m_pIns.Reset();
		BringInPanel("SlotPanel");
		
		UI_SlotMachine.m_pIns.Invoke("BeginSpin", 2.5f);
		MusicController.m_pIns.PlayMusicByIndex((int)Common.MUSIC_TYPE.SLOT_MACHINE);
	}
	
	/// <summary>
	/// Opens the finish panel and runs the challenge and fatigue checks half a second later.
	/// </summary>
	void CallbackOpenFinishPanel()
	{
		BringInPanel("FinishPanel");
		Debug.Log("CallbackOpenFinishPanel");
		Invoke("FinishCompute", 0.5f);		
		ChangeGearIcon("Menu");
	}
	
	// =========Fatigue TwoStepReward ============
	public void FinishCompute()
	{
		// A started challenge first shows its own tip 0.5 seconds later; the fatigue reward
		// follows when that tip closes.
		if(m_IsChallengeStart == 1)
		{
			Invoke("ChallengeTip", 0.5f);
		}
		else
		{
			Debug.Log("FatigueTipShow");
			FatigueTipShow();
		}
	}
	//Fatigue Reward
	private void FatigueTipShow()
	{
		// The reward tip shows 0.5 seconds later only if this run set a new high score and went
		// past m_RewardDistance. Example: a record at 2500 meters qualifies, a record at 1800 does
		// not.
		if(this.m_FinishNewRecord.renderer.enabled && m_RewardDistance < m_Distance)	
		{
			// Both branches schedule the same tip; this one also clears the flag that a challenge
			// tip was shown.
			if(m_ChallengeTipIsShow)
			{
				this.Invoke("FatigueRewardTipShow", 0.5f);
				m_ChallengeTipIsShow = false;
			}
			else
			{
				this.Invoke("FatigueRewardTipShow", 0.5f);
			}
		}
	}
	private void FatigueRewardTipShow()
	{
		// The tip always shows 2, the amount FatigueRewardTipReset grants.
		m_FatigueRewardNum.Text = string.Empty + 2;
		FatigueRewardTip.SetActiveRecursively(true);
	}
	// Debug
	public void DebugEnterSlotMachine()
	{
		// Debug entry to the slot machine with 30 spins, spinning after 1.5 seconds.
		BringInPanel("SlotPanel");
		UI_SlotMachine.m_pIns.SetSpinNum(30);
		UI_SlotMachine.m_pIns.Reset();
		UI_SlotMachine.m_pIns.Invoke("BeginSpin", 1.5f);
	}
	// =========EndFatigue TwoStepReward ============
	
	void Revive()
	{
		// Resumes the hero after a death: restarts the run timer, revives the role, re-enables
		// speed, resets the camera, resumes audio and plays the revive effect.
		m_GameTimer.TimerOn();
		
		// sound
		SoundController.m_pIns.PlaySoundByName("Revive");
		
		// logic
		RoleControl.m_pIns.Revive();
		
		SpeedManager.m_pIns.SetEnable(true);
		CameraFocus.m_pIns.Reset();
		
		// audio manager: unpause
		AudioManager.m_pIns.SetPause(false);
		MusicController.m_pIns.PlayMusicByIndex((int)Common.MUSIC_TYPE.INGAME_SOUND);
		
		EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_REVIVE,
			RoleControl.m_pIns.transform.position, RoleControl.m_pIns.transform.rotation);
		
		// The game is paused again straight away, so it restarts only when the 3-second countdown
		// ends.
		PauseGame(true);
		
		ChangeGearIcon("Pause");
        CountDownStart();
		
		// Above the revive test speed, the speed drops by the revive reduction.
		if(SpeedManager.m_pIns.speed > SpeedManager.REVIVE_TEST_SPEED)
		{
			SpeedManager.m_pIns.ChangeSpeed(-SpeedManager.REVIVE_REDUCE_SPEED);
		}
	}
	
	// restart game function
	void RestartGame()
	{	
		// Puts everything back to the start of a run: counters, timers, roads, role, death logic,
		// speed, input, start scene, camera, audio, gear and buffs. Menu returns, restarts and
		// _invoke_StartGame call it.
		m_FinishNewRecord.renderer.enabled = false;
		
		// Clearing both flags means the next start or replay spends a fatigue point again.
		HaveClickedStartGame = false;
		HaveClickedReStartGame = false;
		
		ResurrectHeroTip.SetActiveRecursively(false);
		FatigueRewardTip.SetActiveRecursively(false);
		
		// The run timer restarts, which also resets the resurrect price.
		m_GameTimer.TimerRestart();
		
		// reset info
		m_Distance = 0.0f;
		m_CoinNum = 0;
		m_GhostKill = 0;
		m_CurrentResurrectTime = 0;
		m_bNeedDashTimer = false;
		m_DashTriggerTimer = 0.0f;

		// Unpausing happens before the world is rebuilt. Update keeps ComputeScore running, now on
		// zeroed counters.
		PauseGame(false);
		
		WarningFlag.m_pIns.DisableRender();
		CameraFocus.m_pIns.FixCamera();
		
		// clear all roads
		SceneBuilder.m_pIns.ClearAllRoads();
		
		// The tutorial uses its own hero; a normal run reloads the equipped role's data instead.
		if(TutorialManager.m_pIns.m_Enable)
		{
			TutorialManager.m_pIns.ResetAllTutorial();
			RoleLogic.m_pIns.ChangeTutorialHero();
		}
		else
		{
			RoleLogic.m_pIns.LogicInfoInit();
		}
		
		// The roads are cleared above and the first road is built only after the role logic is set
		// up.
		SceneBuilder.m_pIns.CreateFirstRoad();
		
		RoleControl.m_pIns.Reset();
		
		DeathLogic.m_pIns.LogicInfoInit();
		DeathControl.m_pIns.Reset();
		
		SpeedManager.m_pIns.Reset(false);
		TouchScreenInput.m_pIns.Reset();
		
		SceneStartObj.m_pIns.SetActive(true);
		SceneStartObj.m_pIns.SetFirstRoadActive(false);
		SceneStartObj.m_pIns.ResetAnimDoorBreak();
		
		CameraFocus.m_pIns.ResetToInit();
		
		AudioManager.m_pIns.SetPause(false);
		
		GameObject m_MusicController = GameObject.FindWithTag("MusicController");
		m_MusicController.SendMessage("PlayMusicByIndex", (int)Common.MUSIC_TYPE.READY);
		
		ChangeGearIcon("Pause");
		
		CountDownIconShowControl(-1);
		
		m_CanTouchGearInGame = true;
		
		// Only active buffs are cleared; pending slot buffs are kept for InitBuff.
		ClearAllBuff();
	}
	
	/// <summary>
	/// Refreshes the HUD coin text, doubled while the double-coins buff is active, and passes the
	/// whole meters on to the distance tips.
	/// </summary>
	public void UpdateGameNumberDisplay()
	{
		if(m_BuffDoubleCoins)
		{
       		m_CoinNumText.Text = string.Empty + m_CoinNum * 2;
		}else{
			m_CoinNumText.Text = string.Empty + m_CoinNum;
		}
		int curDis = (int)m_Distance;
		ProcDistanceTip(curDis);
	}
	
	/// <summary>
	/// Shows a distance tip for each threshold in m_DistanceTips that the run crossed since the
	/// last call. It skips thresholds already passed and stops at the first one not yet reached.
	/// </summary>
	public void ProcDistanceTip(int inDis)
	{
		// Once the last distance passes the final threshold of 1000000, the scan is skipped.
		if(m_LastDistance <= m_DistanceTips[m_DistanceTips.Length - 1])
		{
			for(int i = 0; i < m_DistanceTips.Length; ++i)
			{
				// Example: last 240 and now 260 skips nothing, shows 250, then stops at 500. A
				// last value equal to a threshold does not show it again.
				if(m_LastDistance > m_DistanceTips[i])
				{
					continue;	
				}
				
				// The table is in ascending order, so nothing past the first unreached threshold
				// can have been crossed.
				if(inDis < m_DistanceTips[i])
				{
					break;
				}
				
				if(m_LastDistance < m_DistanceTips[i] && inDis >= m_DistanceTips[i])
				{
					// show distance:
					ShowDistanceTips(m_DistanceTips[i]);
				}
			}
		}
		// The last distance is updated every call, including after a restart, so a new run starts
		// scanning from its own low distance.
		m_LastDistance = inDis;
	}
	
	// Not enough coins confirm: go to iap panel
	public void _invoke_NotEnoughCoins_Yes()
	{
		// Yes on the not-enough-coins tip opens the IAP panel. The return target is the game if
		// the tip came from a resurrect offer, and the shop otherwise.
		NotEnoughCoinsTip.SetActiveRecursively(false);
		if(m_PanelManager.CurrentPanel.name == "MainPanel")
		{
			BackPanel = "MainPanel";
		}
		else
		{
			BackPanel = "ShopPanel";
		}
		BringInPanel("IAPPanel");
		
		ChangeGearIcon("Back");
	}
	
	public void _invoke_NotEnoughCoins_No()
	{
		NotEnoughCoinsTip.SetActiveRecursively(false);
		// No during a run gives up the resurrect and ends the run; elsewhere it only closes the
		// tip.
		if(m_PanelManager.CurrentPanel.name == "MainPanel")
		{
			RealDeath();
		}
	}
	
	/// <summary>
	/// Writes TotalMoney to all four money texts and to PlayerPrefs, so every money change is saved
	/// the moment it is shown.
	/// </summary>
	public void UpdateMoneyDisplay()
	{
		m_ShopMoney.Text = string.Empty + TotalMoney;
		m_IAPMoney.Text = string.Empty + TotalMoney;
		m_RecordMoney.Text = string.Empty + TotalMoney;
		m_ResurrectMoney.Text = string.Empty + TotalMoney;
		
		PlayerPrefs.SetInt("TOTAL_MONEY", TotalMoney);

	}
	
	// upgrade item
	private void UpgradeItem(Item_Type item)
	{
		// Buys the next level of a shop item. Indexes outside 0 to ITEM_SLOTMACHINE_MAX are
		// ignored, as are items that cannot be upgraded. A short balance opens the
		// not-enough-coins tip.
		int value = (int)item;
		if(value < 0 || value >= Common.ITEM_SLOTMACHINE_MAX)
		{
			return;
		}
		
		// get item level
		int itemLevel = PlayerPrefs.GetInt(Common.ITEM_KEY_NAME[value], Common.ProfileMinusOne);
		// Here a missing level key defaults to ProfileMinusOne before the upgrade check.
		if(!Common.BItemCanUpgrade(item, itemLevel))
		{
			return;	
		}
		
		// The price is the one for the current level, the same one DisplayShopItem showed.
		int price = Common.GetItemPrice(item, itemLevel);
		
		if(TotalMoney < price)
		{
			NotEnoughCoinsTip.SetActiveRecursively(true);
			return;
		}
		
		// update TotalMoney
		TotalMoney -= price;
		UpdateMoneyDisplay();
		
		// save and display:
		itemLevel++;
		// The new level is saved before the display and badge refresh, which both read it back
		// from PlayerPrefs.
		PlayerPrefs.SetInt(Common.ITEM_KEY_NAME[value], itemLevel);
		DisplayShopItem(item);	
		UpdateItemCanBuyNum();
		
		// Maps the item to a name for the analytics event; any other item type is logged as
		// "error".
		string useItemName = string.Empty;
		switch(item)
		{
		case Item_Type.Item_Dash:
			useItemName = "Dash";
			break;
		case Item_Type.Item_Magnet:
			useItemName = "Magnet";
			break;
		case Item_Type.Item_Multi:
			useItemName = "MultiCoin";
			break;
		case Item_Type.Item_Spin:
			useItemName = "SlotMachine";
			break;
		case Item_Type.Item_Treasure:
			useItemName = "TreasureBox";
			break;
		default:
			useItemName = "error";
			break;
		}
		
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("PowersUp", useItemName);
		parameters.Add("Level", "" + itemLevel);
		FlurryManager.m_pIns.LogEventWithParameters("ShopUpgradePowersUp", parameters);
	}
		
	// displayShopItem	
	private void DisplayShopItem(Item_Type item)
	{
		// Refreshes one shop item. A maxed item shows its max marker and hides its price and
		// level; otherwise it shows the level and the next price. The effect value, name icon and
		// boost distance text follow.
		int value = (int)item;
		if(value < 0 || value >= Common.ITEM_SLOTMACHINE_MAX)
		{
			return;
		}
		
		// A missing level key defaults to Common.ProfileZero here.
		int itemLevel = PlayerPrefs.GetInt(Common.ITEM_KEY_NAME[value], Common.ProfileZero);
		int realprice = Common.GetItemPrice(item, itemLevel);
		if(Common.BItemMaxLevel(item, itemLevel))
		{
			Renderer[] texts;
			texts = m_ItemLevelMax[value].gameObject.GetComponentsInChildren<Renderer>();
			for(int i = 0; i < texts.Length; ++i)
			{
				texts[i].enabled = true;
			}
			
			this.m_ItemPrice[value].renderer.enabled = false;	
		
			texts = this.m_ItemLevel[value].gameObject.GetComponentsInChildren<Renderer>();
			for(int i = 0; i < texts.Length; ++i)
			{
				texts[i].enabled = false;
			}
		}
		else
		{
			// After this increment, the level text still shows the stored level, but the effect
			// value and name lookups below receive stored level + 1. The max branch passes the
			// stored level.
			itemLevel++;
			m_ItemLevel[value].Text = string.Empty + (itemLevel - 1);
			m_ItemPrice[value].Text = string.Empty + realprice;
		}
		
		// Common.INT_MINUS_ONE from either lookup leaves that text or icon unchanged.
		int effectNum = Common.GetItemEffectNum(item, itemLevel);
		if(Common.INT_MINUS_ONE != effectNum)
		{
			m_ItemEffectNum[value].Text = string.Empty + effectNum;
		}
		
		int nameIndex = Common.GetItemNameIndex(item, itemLevel);
		if(Common.INT_MINUS_ONE != nameIndex)
		{
			for(int i = 0; i < m_ItemName.Length; ++i)
			{
				if(i == nameIndex)
				{
					m_ItemName[i].renderer.enabled = true;
				}
				else
				{
					m_ItemName[i].renderer.enabled = false;
				}
			}
		}
		
		// update distance text:
		int powerNum = PlayerPrefs.GetInt("ITEM_SlotMachine", Common.ProfileOne);
		// The boost distance text is refreshed for every item shown, from the same table and slot
		// level that InvokeHeadBoost uses.
		int numIndex = powerNum - 1;
		float distance = Common.SLOTMACHINE[(int)Args.ARGS_TIMER, numIndex];
		
		m_BoostDistanceText.Text = string.Empty + distance;
	}
	
	// buttons:
	public void _invoke_Option()
	{
		// Like the other menu buttons, it does nothing while a start is pending or an ad is
		// showing.
		if(IsGameStarted)
		{
			return;
		}
		if(PGAdvertise.sharedInstance != null && PGAdvertise.sharedInstance.IsShowing())
		{
			return;
		}
		
		// Outside the tutorial, the tutorial toggle is redrawn as off 0.1 seconds after the panel
		// opens.
		if(!TutorialManager.m_pIns.m_Enable)
		{
			Invoke("CallSetState", 0.1f);
		}
			
		BringInPanel("OptionPanel");
		ChangeGearIcon("Menu");
	}
	
	/// <summary>
	/// Opens the records panel under the same guards as the other menu buttons.
	/// </summary>
	public void _invoke_Record()
	{
		if(IsGameStarted)
		{
			return;
		}
		if(PGAdvertise.sharedInstance != null && PGAdvertise.sharedInstance.IsShowing())
		{
			return;
		}
		
		BringInPanel("RecordPanel");
		ChangeGearIcon("Menu");
	}
	
	public void _invoke_MainToShop()
	{
		if(IsGameStarted)
		{
			return;
		}
		if(PGAdvertise.sharedInstance != null && PGAdvertise.sharedInstance.IsShowing())
		{
			return;
		}
		
		// Going back from the shop returns to the main menu and resets the run there.
		BackPanel = "InitPanel";
		BringInPanel("ShopPanel");
		ChangeGearIcon("Menu");
	}
	/// <summary>
	/// Resume button on the pause panel: returns to the game and starts the 3-second countdown,
	/// which unpauses at its end. It is ignored while a replay is pending.
	/// </summary>
	public void _invoke_Resume()
	{
		if(IsGameRestarted)
		{
			return;
		}
		BackPanel = "PausePanel";
		
		BringInPanel("MainPanel");
		
		ChangeGearIcon("Pause");
		CountDownStart();
	}
	
	/// <summary>
	/// Arms the countdown at 3 seconds and shows icon 3 at once; Update handles the rest.
	/// </summary>
	public void CountDownStart()
	{
		m_CountDownTimer = 3.0f;
		m_NeedCountDown = true;
		CountDownIconShowControl(3);
	}
	/// <summary>
	/// Ends the countdown: hides the icons, unpauses, resumes the role animation and lets the gear
	/// pause again.
	/// </summary>
	public void CountDownEnd()
	{
		m_CountDownTimer = 0.0f;
		m_NeedCountDown = false;
		CountDownIconShowControl(-1);
		PauseGame(false);
		RoleControl.m_pIns.ContinueAnim();
		m_CanTouchGearInGame = true;
	}
	
	/// <summary>
	/// Gear button and Escape key: picks an action from the current panel's name. In a run it
	/// pauses. From the pause panel it quits to the menu after the end-of-run checks. Other panels
	/// go back to BackPanel or a fixed panel, and the main menu asks to quit.
	/// </summary>
	public void _invoke_Gear()
	{
		// Ignored during the short window after a start or replay click.
		if(IsGameStarted || IsGameRestarted)
		{
			return;
		}
		
		if(PGAdvertise.sharedInstance != null && PGAdvertise.sharedInstance.IsShowing())
		{
			return;
		}
		
		if("MainPanel" == m_PanelManager.CurrentPanel.name)
		{
			// During the death sequence, pausing is blocked.
			if(!m_CanTouchGearInGame)
			{
				return;
			}
			BackPanel = "MainPanel";
			BringInPanel("PausePanel");
			RoleControl.m_pIns.PauseAnim();
			PauseGame(true);
			
			// when click action, dont continue count down
			m_NeedCountDown = false;
			ChangeGearIcon("Menu");
		}
		else if("PausePanel" == m_PanelManager.CurrentPanel.name)
		{
			// Quitting from pause runs the challenge and fatigue checks on the run so far, unless
			// in the tutorial, then resets the run. No score is saved on this path.
			BackPanel = "PausePanel";
			BringInPanel("InitPanel");
			
			if(!TutorialManager.m_pIns.m_Enable)
			{
				FinishCompute();
			}
			// The run is reset after the checks, since they read m_Distance.
			RestartGame();
			
			ChangeGearIcon("Back");
		}
		else if("FinishPanel" == m_PanelManager.CurrentPanel.name)
		{
			// From the finish panel it returns to the main menu and resets the run.
			BackPanel = "FinishPanel";
			
			BringInPanel("InitPanel");
			RestartGame();
			
			ChangeGearIcon("Back");
		}
		else if("ShopPanel" == m_PanelManager.CurrentPanel.name)
		{
			// With no return target set, the shop ignores the button.
			if(BackPanel == null)
			{
				return;
			}
			
			if("IAPPanel" == BackPanel)
			{
				// back to MainMenu
				BringInPanel("InitPanel");
				ChangeGearIcon("Back");
			}
			else if("FinishPanel" == BackPanel)
			{
				ChangeGearIcon("Menu");
				BringInPanel(BackPanel);
			}
			else if("InitPanel" == BackPanel)
			{
				// When the shop was opened from the menu, the run is reset before returning.
				RestartGame();
				ChangeGearIcon("Back");
				BringInPanel(BackPanel);
			}
			else
			{
				ChangeGearIcon("Back");
				BringInPanel(BackPanel);
			}
		}
		else if("LoginPanel" == m_PanelManager.CurrentPanel.name) 
		{
			// Leaving the login panel skips registration and goes to the main menu.
			BringInPanel("InitPanel");
		}
		else if("InitPanel" == m_PanelManager.CurrentPanel.name)
		{
			// On the main menu, the button only asks whether to quit.
			QuitGameTip.SetActiveRecursively(true);
			return;
		}
		else if("OptionPanel" == m_PanelManager.CurrentPanel.name)
		{
			// Sensitivity is saved only here, when the options panel is left through this button.
			SaveSensitivity();
			
			BackPanel = "OptionPanel";
			BringInPanel("InitPanel");
			
			ChangeGearIcon("Back");
		}
		else if("RecordPanel" == m_PanelManager.CurrentPanel.name)
		{
			BackPanel = "RecordPanel";
			BringInPanel("InitPanel");
			
			ChangeGearIcon("Back");
		}
		else if("IAPPanel" == m_PanelManager.CurrentPanel.name)
		{
			// The first press cancels a purchase in progress, the next closes the re-enter tip,
			// and only then does the panel close.
			if(m_IAPPurchasing)
			{
				callback_IAPPurchaseFailed(0);	
			}
			else if(m_ReEnterGameTip.active)
			{
				m_ReEnterGameTip.SetActiveRecursively(false);	
			}
			else if(BackPanel == "MainPanel")
			{
				// Back into a run that died: the resurrect offer opens again if the money now
				// covers the price, and the run ends otherwise.
				BringInPanel("MainPanel");
				ChangeGearIcon("Pause");
				
				// The check is strict, so money exactly equal to the price ends the run.
				if(TotalMoney > GetResurrectPrice())
				{
					Invoke("ShowResurrectTip", 0.8f);
				}
				else
				{
					Invoke("RealDeath", 0.8f);
				}
			}
			else if(BackPanel == "InitPanel")
			{
				BringInPanel("InitPanel");
				ChangeGearIcon("Back");
			}	
			else if(BackPanel == "ShopPanel")
			{
				// Back to the shop, whose own return target is then set to the main menu.
				BackPanel = "InitPanel";
				BringInPanel("ShopPanel");
				ChangeGearIcon("Menu");
			}
		}
		else if("CreditPanel" == m_PanelManager.CurrentPanel.name)
		{
			BackPanel = "CreditPanel";
			BringInPanel("OptionPanel");
			ChangeGearIcon("Menu");
		}
		else if("RankPanel" == m_PanelManager.CurrentPanel.name)
		{
			// The rank panel returns to whichever panel opened it.
			BringInPanel(BackPanel);
		}
		else if("FatigueValuePanel" == m_PanelManager.CurrentPanel.name)
		{
			// The fatigue shop cancels a purchase in progress first; a return target other than
			// the menu or shop leaves the panel open.
			if(m_IAPPurchasing)
			{
				callback_IAPPurchaseFailed(0);	
			}
			else if(BackPanel == "InitPanel")
			{
				BringInPanel("InitPanel");
				ChangeGearIcon("Back");
			}	
			else if(BackPanel == "ShopPanel")
			{
				BackPanel = "InitPanel";
				BringInPanel("ShopPanel");
				ChangeGearIcon("Menu");
			}
		}
		else
		{
			// Panels not named above only log their name.
			Debug.Log("m_PanelManager.CurrentPanel.name:" + m_PanelManager.CurrentPanel.name);
			return;
		}
	}
	// gear image change
	public void ChangeGearIcon(string inName)
	{
		// Shows exactly one of the three gear icons; any name other than "Pause" or "Menu" shows
		// the back icon.
		if(inName == "Pause")
		{
			m_GearBack.active = false;
			m_GearMenu.active = false;
			m_GearPause.active = true;
		}
		else if(inName == "Menu")
		{
			m_GearBack.active = false;
			m_GearMenu.active = true;
			m_GearPause.active = false;
		}
		else
		{
			m_GearBack.active = true;
			m_GearMenu.active = false;
			m_GearPause.active = false;	
		}
	}
	
	public void _invoke_GameToShop()
	{
		if(IsGameRestarted)
		{
			return;
		}
		// Opens the shop from the finish panel, so the shop's gear button returns there.
		BackPanel = "FinishPanel";
		BringInPanel("ShopPanel");
		
		ChangeGearIcon("Back");
	}
	
	// hero and skill solution:
	public void UpgradeSkill(RoleType role, RoleSkill skill)
	{
		// Buys the next level of one skill for one role. A locked role opens the unlock tip; a
		// maxed skill is ignored; a short balance opens the not-enough-coins tip.
		string roleItemStr = string.Empty;		
		// The chain both checks the role's unlock flag and picks its name for the analytics event;
		// a role not listed passes with an empty name.
		if(role == RoleType.MAN_HERO)
		{
			roleItemStr = "Man";
			if(!UnlockRole1)
			{
				NeedUnlockHeroTip.SetActiveRecursively(true);
				return;
			}
		}
		else if(role == RoleType.GIRL_HERO)
		{
			roleItemStr = "Girl";
			if(!UnlockRole2)
			{
				NeedUnlockHeroTip.SetActiveRecursively(true);
				return;
			}
		}
		else if(role == RoleType.GIRL_DANCER)
		{
			roleItemStr = "Dancer";
			if(!UnlockRole3)
			{
				NeedUnlockHeroTip.SetActiveRecursively(true);
				return;
			}
		}
		else if(role == RoleType.MAN_MAGICIAN)
		{
			roleItemStr = "Magician";
			if(!UnlockRole4)
			{
				NeedUnlockHeroTip.SetActiveRecursively(true);
				return;
			}
		}
		else if(role == RoleType.DEMON_HERO)
		{
			roleItemStr = "Demon";
			if(!UnlockRole5)
			{
				NeedUnlockHeroTip.SetActiveRecursively(true);
				return;
			}
		}
		else if(role == RoleType.ROBOT_HERO)
		{
			roleItemStr = "Robot";
			if(!UnlockRole6)
			{
				NeedUnlockHeroTip.SetActiveRecursively(true);
				return;
			}
		}

		// get current level
		int roleItem = (int)role;
		// RoleSkill starts at 1, so minus one gives the index into Common.SkillName.
		int skillItem = (int)skill - 1;
		string skillKey = "ROLE" + roleItem + Common.SkillName[skillItem];
		
		// A missing level key reads as ProfileOne, so a new skill starts at level 1 with the first
		// price.
		int skillLv = PlayerPrefs.GetInt(skillKey, Common.ProfileOne);
		if(skillLv >= Common.SKILL_MAX)
		{
			return;
		}		
		// The price is for the current level: level 1 reads column 0.
		int realprice = Common.SKILL_PRICE[roleItem - 1, skillLv - 1];

		if(TotalMoney < realprice)
		{
			// back to iap or show confirm box
			NotEnoughCoinsTip.SetActiveRecursively(true);
			return;
		}
		// Money is deducted and saved before the level rises; the level is then saved under the
		// same key it was read from.
		TotalMoney -= realprice;
		UpdateMoneyDisplay();
		
		// update level
		skillLv++;
		PlayerPrefs.SetInt(skillKey, skillLv);
		
		// update display;
		DisplaySkillItem(role, skill);
		// The role logic reloads so the new skill level applies.
		RoleLogic.m_pIns.LogicInfoInit();
		
		UpdateItemCanBuyNum();
		
		Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("Hero", roleItemStr);
        parameters.Add("Skill", Common.SkillName[skillItem]);
        parameters.Add("Level", "" + skillLv);
        FlurryManager.m_pIns.LogEventWithParameters("ShopUpgradeHero", parameters);
	}
	
	// displaySkillItem
	public void DisplaySkillItem(RoleType role, RoleSkill skill)
	{
		// Shows one skill's level icons, price and max marker. It reads the level as UpgradeSkill
		// does, defaulting to ProfileOne.
		int roleItem = (int)role;
		int skillItem = (int)skill - 1;
		
		string skillKey = "ROLE" + roleItem + Common.SkillName[skillItem];
		int skillLv = PlayerPrefs.GetInt(skillKey, Common.ProfileOne);
		
		// The price is read even for a maxed skill; it is shown only below SKILL_MAX.
		int realprice = Common.SKILL_PRICE[roleItem - 1, skillLv - 1];
		
		// start index of this role's skill level icons in m_RoleLevel
		int roleStart = (roleItem - 1) * Common.ROLE_SKILL_POINT + skillItem * Common.SKILL_MAX;
		
		for(int i = roleStart; i < roleStart + Common.SKILL_MAX; i++)
		{
			// The first skillLv icons in the role's block light up and the rest stay dark.
			// Example: level 2 lights icons roleStart and roleStart + 1.
			if(i < skillLv + roleStart)
			{
				m_RoleLevel[i].renderer.enabled = true;
			}
			else
			{
				m_RoleLevel[i].renderer.enabled = false;
			}
		}			
		
		// second , displaymoney
		if(skillLv < Common.SKILL_MAX)
		{
			// Price slots use a stride of SKILL_MAX per role, while the max markers below use a
			// stride of 3.
			int m_RolePriceIndex = (roleItem - 1) * Common.SKILL_MAX + skillItem;
			m_RolePrice[m_RolePriceIndex].Text = string.Empty + realprice;
			
			m_SkillMax[(roleItem - 1) * 3 + skillItem].renderer.enabled = false;
		}
		else
		{
			int m_RolePriceIndex = (roleItem - 1) * Common.SKILL_MAX + skillItem;
			m_RolePrice[m_RolePriceIndex].Text = string.Empty;
			
			m_SkillMax[(roleItem - 1) * 3 + skillItem].renderer.enabled = true;
		}		
	}
	
	// item upgrade
	public void _invoke_item_upgrade1()
	{
		// Shop buttons one to five map to these item types, so the button order differs from the
		// item enum order.
		UpgradeItem(Item_Type.Item_Magnet);
	}
	
	public void _invoke_item_upgrade2()
	{
		UpgradeItem(Item_Type.Item_Dash);
	}
	
	public void _invoke_item_upgrade3()
	{
		UpgradeItem(Item_Type.Item_Treasure);
	}
	
	public void _invoke_item_upgrade4()
	{
		UpgradeItem(Item_Type.Item_Multi);
	}
	
	public void _invoke_item_upgrade5()
	{
		UpgradeItem(Item_Type.Item_Spin);
	}
	 
	// hero upgrade start:
	public void _invoke_role1_skill1()
	{
		// Each of the eighteen handlers below passes one fixed role and skill pair to
		// UpgradeSkill.
		UpgradeSkill(RoleType.MAN_HERO, RoleSkill.ROLE_LIFE);
	}
	public void _invoke_role1_skill2()
	{
		UpgradeSkill(RoleType.MAN_HERO, RoleSkill.ROLE_POWER);
	}
	public void _invoke_role1_skill3()
	{
		UpgradeSkill(RoleType.MAN_HERO, RoleSkill.ROLE_SOUL);
	}
	
	public void _invoke_role2_skill1()
	{
		UpgradeSkill(RoleType.GIRL_HERO, RoleSkill.ROLE_LIFE);
	}
	public void _invoke_role2_skill2()
	{
		UpgradeSkill(RoleType.GIRL_HERO, RoleSkill.ROLE_POWER);
	}
	public void _invoke_role2_skill3()
	{
		UpgradeSkill(RoleType.GIRL_HERO, RoleSkill.ROLE_SOUL);
	}	
	
	public void _invoke_role3_skill1()
	{
		UpgradeSkill(RoleType.GIRL_DANCER, RoleSkill.ROLE_LIFE);
	}
	public void _invoke_role3_skill2()
	{
		UpgradeSkill(RoleType.GIRL_DANCER, RoleSkill.ROLE_POWER);
	}
	public void _invoke_role3_skill3()
	{
		UpgradeSkill(RoleType.GIRL_DANCER, RoleSkill.ROLE_SOUL);
	}	
	
	public void _invoke_role4_skill1()
	{
		UpgradeSkill(RoleType.MAN_MAGICIAN, RoleSkill.ROLE_LIFE);
	}
	public void _invoke_role4_skill2()
	{
		UpgradeSkill(RoleType.MAN_MAGICIAN, RoleSkill.ROLE_POWER);
	}
	public void _invoke_role4_skill3()
	{
		UpgradeSkill(RoleType.MAN_MAGICIAN, RoleSkill.ROLE_SOUL);
	}	
	
	public void _invoke_role5_skill1()
	{
		UpgradeSkill(RoleType.DEMON_HERO, RoleSkill.ROLE_LIFE);
	}
	public void _invoke_role5_skill2()
	{
		UpgradeSkill(RoleType.DEMON_HERO, RoleSkill.ROLE_POWER);
	}
	public void _invoke_role5_skill3()
	{
		UpgradeSkill(RoleType.DEMON_HERO, RoleSkill.ROLE_SOUL);
	}	
	
	public void _invoke_role6_skill1()
	{
		UpgradeSkill(RoleType.ROBOT_HERO, RoleSkill.ROLE_LIFE);
	}
	public void _invoke_role6_skill2()
	{
		UpgradeSkill(RoleType.ROBOT_HERO, RoleSkill.ROLE_POWER);
	}
	public void _invoke_role6_skill3()
	{
		UpgradeSkill(RoleType.ROBOT_HERO, RoleSkill.ROLE_SOUL);
	}	
	// hero upgrade over:
	
	// Unlock Role && hold on role
	public void UnlockRole(int index) 
	{
		// Buys a role by zero-based index 0 to 5. isUnlocked becomes true only when the role is
		// still locked, so an owned role only logs a warning.
		bool isUnlocked = false;
		switch(index) 
		{
		case 0: 
			if(UnlockRole1 == false) 
			{
				isUnlocked = true;
			} 
			else 
			{
				isUnlocked = false;
			}
			break;
		case 1: 
			if(UnlockRole2 == false) 
			{
				isUnlocked = true;
			} 
			else 
			{
				isUnlocked = false;
			}
			break;
		case 2: 
			if(UnlockRole3 == false) 
			{
				isUnlocked = true;
			} 
			else 
			{
				isUnlocked = false;
			}
			break;
		case 3: 
			if(UnlockRole4 == false) 
			{
				isUnlocked = true;
			} 
			else 
			{
				isUnlocked = false;
			}
			break;
		case 4: 
			if(UnlockRole5 == false) 
			{
				isUnlocked = true;
			} 
			else 
			{
				isUnlocked = false;
			}
			break;	
		case 5: 
			if(UnlockRole6 == false) 
			{
				isUnlocked = true;
			} 
			else 
			{
				isUnlocked = false;
			}
			break;		
		}
		
		// An index outside 0 to 5 also lands here, since the switch leaves isUnlocked false.
		if(!isUnlocked) 
		{
			Debug.LogWarning("UnlockRole error: Already Unlock, index:" + index);
			return;
		}
		
		// The unlock price table is indexed by the same zero-based index.
		int realprice = Common.HERO_UNLOCK_PRICE[index];
		if(TotalMoney < realprice) 
		{
			NotEnoughCoinsTip.SetActiveRecursively(true);
			return;
		}
		// Money is deducted and saved before the flag is set.
		TotalMoney -= realprice;
		UpdateMoneyDisplay();
				
		// update unlock role
		if(index < m_BtnHeroActive.Length) 
		{
			// The flag and buttons change only when the index fits the active-button array.
			string roleString = string.Empty;
			switch(index) 
			{
			case 0: 
				UnlockRole1 = true;
				roleString = "Man";
				break;
			case 1: 
				UnlockRole2 = true;
				roleString = "Girl";
				break;
			case 2: 
				UnlockRole3 = true;
				roleString = "Dancer";
				break;
			case 3: 
				UnlockRole4 = true;
				roleString = "Magician";
				break;
			case 4: 
				UnlockRole5 = true;
				roleString = "Demon";
				break;
			case 5: 
				UnlockRole6 = true;
				roleString = "Robot";
				break;
			}
			
			// The unlock button and price are hidden and the equip-able button shown, and
			// ActiveRole then swaps in the equipped state.
			m_BtnHeroUnlock[index].renderer.enabled = false;
			m_BtnHeroUnlock[index].collider.enabled = false;
			m_BtnHeroMoney[index].renderer.enabled = false;
			
			m_BtnHeroActive[index].renderer.enabled = true;
			m_BtnHeroActive[index].collider.enabled = true;

			SoundController.m_pIns.PlaySoundByName("UnlockHero");
			// A newly bought role is equipped at once.
			ActiveRole(index);

			UpdateItemCanBuyNum();
			
            Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("Hero", roleString);
            FlurryManager.m_pIns.LogEventWithParameters("ShopUnlockHero", parameters);
		}
		// Saves the new unlock flag and the active role along with all other records.
		SubmitRecordData();
	}
	
	// equip the selected role
	public void ActiveRole(int index) 
	{
		// Equips the role at the given index: its button turns to equipped, the index is saved and
		// the hero model changes. Every other unlocked role gets back its equip-able button;
		// locked roles are left untouched.
		for(int i = 0; i < m_BtnHeroUnlock.Length; ++i) 
		{
			if(i == index) 
			{
				m_BtnHeroActive[i].renderer.enabled = false;
				m_BtnHeroActive[i].collider.enabled = false;
				m_BtnHeroEquip[i].renderer.enabled = true;
				m_BtnHeroEquip[i].collider.enabled = true;
				
				// CurrentActiveRole is saved straight away, so the choice survives even without
				// SubmitRecordData.
				CurrentActiveRole = i;
				PlayerPrefs.SetInt("ACTIVE_ROLE", CurrentActiveRole);
				
				string roleString = string.Empty;
				
				switch(index) 
				{
				case 0:
					RoleLogic.m_pIns.ChangeHero(RoleType.MAN_HERO);
					roleString = "Man";
					break;
				case 1:
					RoleLogic.m_pIns.ChangeHero(RoleType.GIRL_HERO);
					roleString = "Girl";
					break;
				case 2:
					RoleLogic.m_pIns.ChangeHero(RoleType.GIRL_DANCER);
					roleString = "Dancer";
					break;
				case 3:
					RoleLogic.m_pIns.ChangeHero(RoleType.MAN_MAGICIAN);
					roleString = "Magician";
					break;
				case 4:
					RoleLogic.m_pIns.ChangeHero(RoleType.DEMON_HERO);
					roleString = "Demon";
					break;
				case 5:
					RoleLogic.m_pIns.ChangeHero(RoleType.ROBOT_HERO);
					roleString = "Robot";
					break;	
				default:
					Debug.LogError("ActiveRole error type index:" + index);
					break;
				}
				
				Dictionary<string, string> parameters = new Dictionary<string, string>();
				parameters.Add("Hero", roleString);
				FlurryManager.m_pIns.LogEventWithParameters("UserEquipHero", parameters);
			}
			else 
			{
				// IsUnlockRole decides which of the other roles get their equip-able button back.
				if(IsUnlockRole(i) == false) 
				{
					continue;
				}
				
				m_BtnHeroActive[i].renderer.enabled = true;
				m_BtnHeroActive[i].collider.enabled = true;
				m_BtnHeroEquip[i].renderer.enabled = false;
				m_BtnHeroEquip[i].collider.enabled = false;
			}
		}
	}

	public bool IsUnlockRole(int index)
	{
		switch(index) 
		{
		// Index 0 counts as unlocked whatever UnlockRole1 holds; indexes 1 to 5 read their flags
		// and any other index returns false.
		case 0:
			return true;
		case 1: 
			return UnlockRole2;
		case 2: 
			return UnlockRole3;
		case 3: 
			return UnlockRole4;
		case 4: 
			return UnlockRole5;
		case 5: 
			return UnlockRole6;
		}
		return false;
	}
	
	public void InitRoleInfo() 
	{
		// hero 1	
		if(UnlockRole1) 
		{
			// For each role, an unlocked one hides its unlock button and price and shows its
			// equip-able button; a locked one only hides the equip-able button.
			m_BtnHeroUnlock[0].renderer.enabled = false;
			m_BtnHeroUnlock[0].collider.enabled = false;		
			m_BtnHeroMoney[0].renderer.enabled = false;
			
			m_BtnHeroActive[0].renderer.enabled = true;
			m_BtnHeroActive[0].collider.enabled = true;
		}
		else 
		{
			m_BtnHeroActive[0].renderer.enabled = false;
			m_BtnHeroActive[0].collider.enabled = false;
		}
		
		// hero 2	
		if(UnlockRole2) 
		{
			m_BtnHeroUnlock[1].renderer.enabled = false;
			m_BtnHeroUnlock[1].collider.enabled = false;	
			m_BtnHeroMoney[1].renderer.enabled = false;
			
			m_BtnHeroActive[1].renderer.enabled = true;
			m_BtnHeroActive[1].collider.enabled = true;
		}
		else 
		{
			m_BtnHeroActive[1].renderer.enabled = false;
			m_BtnHeroActive[1].collider.enabled = false;
		}
		
		// hero 3	
		if(UnlockRole3) 
		{
			m_BtnHeroUnlock[2].renderer.enabled = false;
			m_BtnHeroUnlock[2].collider.enabled = false;		
			m_BtnHeroMoney[2].renderer.enabled = false;
			
			m_BtnHeroActive[2].renderer.enabled = true;
			m_BtnHeroActive[2].collider.enabled = true;
		}
		else 
		{
			m_BtnHeroActive[2].renderer.enabled = false;
			m_BtnHeroActive[2].collider.enabled = false;
		}
		
		// hero 4	
		if(UnlockRole4) 
		{
			m_BtnHeroUnlock[3].renderer.enabled = false;
			m_BtnHeroUnlock[3].collider.enabled = false;		
			m_BtnHeroMoney[3].renderer.enabled = false;
			
			m_BtnHeroActive[3].renderer.enabled = true;
			m_BtnHeroActive[3].collider.enabled = true;
		}
		else 
		{
			m_BtnHeroActive[3].renderer.enabled = false;
			m_BtnHeroActive[3].collider.enabled = false;
		}
		
		// hero 5	
		if(UnlockRole5) 
		{
			m_BtnHeroUnlock[4].renderer.enabled = false;
			m_BtnHeroUnlock[4].collider.enabled = false;		
			m_BtnHeroMoney[4].renderer.enabled = false;
			
			m_BtnHeroActive[4].renderer.enabled = true;
			m_BtnHeroActive[4].collider.enabled = true;
		}
		else 
		{
			m_BtnHeroActive[4].renderer.enabled = false;
			m_BtnHeroActive[4].collider.enabled = false;
		}
		
		// hero 6	
		if(UnlockRole6) 
		{
			m_BtnHeroUnlock[5].renderer.enabled = false;
			m_BtnHeroUnlock[5].collider.enabled = false;		
			m_BtnHeroMoney[5].renderer.enabled = false;
			
			m_BtnHeroActive[5].renderer.enabled = true;
			m_BtnHeroActive[5].collider.enabled = true;
		}
		else 
		{
			m_BtnHeroActive[5].renderer.enabled = false;
			m_BtnHeroActive[5].collider.enabled = false;
		}
		
		// The equipped role is applied last, so its button changes from equip-able to equipped.
		ActiveRole(CurrentActiveRole);
	}
	
	// hero unlock && active button
	public void _invoke_role1_unlock()
	{
		// Unlock and equip handlers for the six roles, passing zero-based indexes.
		UnlockRole(0);	
	}
	public void _invoke_role1_active()
	{
		ActiveRole(0);	
	}
	
	public void _invoke_role2_unlock()
	{
		Debug.Log("_invoke_role2_unlock");
		UnlockRole(1);	
	}
	public void _invoke_role2_active()
	{
		ActiveRole(1);	
	}
	
	public void _invoke_role3_unlock()
	{
		UnlockRole(2);	
	}
	public void _invoke_role3_active()
	{
		ActiveRole(2);	
	}
	
	public void _invoke_role4_unlock()
	{
		UnlockRole(3);	
	}
	public void _invoke_role4_active()
	{
		ActiveRole(3);	
	}
	
	public void _invoke_role5_unlock()
	{
		UnlockRole(4);	
	}
	public void _invoke_role5_active()
	{
		ActiveRole(4);	
	}
	
	public void _invoke_role6_unlock()
	{
		UnlockRole(5);	
	}
	public void _invoke_role6_active()
	{
		ActiveRole(5);	
	}
	
	/// <summary>
	/// Distance tip thresholds in meters, in ascending order; ProcDistanceTip depends on that
	/// order, and Awake reads index 5.
	/// </summary>
	private int[] m_DistanceTips = {250, 500, 750, 1000, 1500, 
									2000, 2500, 3000, 4000, 5000,
									7500, 10000, 15000, 20000, 25000,
									30000, 35000, 40000, 45000, 50000,
									55000, 60000, 65000, 70000, 75000,
									80000, 85000, 90000, 95000, 100000,
									110000,120000,130000,140000,150000,
									160000,170000,180000,190000,200000,
									250000,300000,350000,400000,450000,
									500000,750000,1000000};	
	/// <summary>
	/// Shows a distance milestone: writes the number, plays the tip animation and plays its sound.
	/// </summary>
	public void ShowDistanceTips(int inMeter)
	{
		m_TipDistance.Text = string.Empty + inMeter;
		m_ShowTips.animation.Play();
		SoundController.m_pIns.PlaySoundByName("ShowDistanceTip");
	}
	/// <summary>
	/// Clears the distance tip text and stops its animation.
	/// </summary>
	public void InitDistanceTips()
	{
		m_TipDistance.Text = string.Empty;
		m_ShowTips.animation.Stop();
	}

	//======item shop IAP icon==========
	private int FatigueValueLv1 = 10;
	/// <summary>
	/// Fatigue points and coins granted by each purchase pack; callback_IAPPurchaseSuccess adds
	/// them and the analytics texts repeat them.
	/// </summary>
	private int FatigueValueLv2 = 50;
	private int FatigueValueLv3 = 200;
	private int IAP_COINS_LV1 = 2500;
	private int IAP_COINS_LV2 = 25000;
	private int IAP_COINS_LV3 = 75000;
	private int IAP_COINS_LV4 = 200000;
	/// <summary>
	/// Buttons for the four coin packs; packs 1 to 4 use indexes 1 to 4.
	/// </summary>
	public void _invoke_BuyIAPCoins_Lv1()
	{
		IAP_Purchase(1);
	}

	public void _invoke_BuyIAPCoins_Lv2()
	{
		IAP_Purchase(2);
	}
	
	public void _invoke_BuyIAPCoins_Lv3()
	{
		IAP_Purchase(3);
	}
	
	public void _invoke_BuyIAPCoins_Lv4()
	{
		IAP_Purchase(4);
	}
	
	//IAP_Purchase
	public void IAP_Purchase(int PurchaseIndex)
	{
		// Starts a store purchase. Indexes 1 to 4 buy coin packs and show the coin panel's mask; 5
		// to 7 buy fatigue packs and show the fatigue mask. The masks stay up until a success or
		// failure callback clears them.
		m_IAPPurchasing = true;
		//Flurry
		string iAP = string.Empty;
		
		// An unknown index buys nothing but shows both masks; only the user-cancel failure, index
		// 0, clears both.
		switch(PurchaseIndex)
		{
			case 1:
				IABAndroid.purchaseProduct("getcoins001");
				iAP = "2500";
				m_IAPMask.active = true;
				break;
			case 2:
				IABAndroid.purchaseProduct("getcoins002");
				iAP = "25000";
				m_IAPMask.active = true;
				break;
			case 3:
				IABAndroid.purchaseProduct("getcoins003");
				iAP = "75000";
				m_IAPMask.active = true;
				break;
			case 4:
				IABAndroid.purchaseProduct("getcoins004");
				iAP = "200000";
				m_IAPMask.active = true;
				break;
			case 5:
				IABAndroid.purchaseProduct("getfatigues001");
				iAP = ""+FatigueValueLv1;
			    m_FatigueIAPMask.active = true;	
				break;
			case 6:
				IABAndroid.purchaseProduct("getfatigues002");
				iAP = ""+FatigueValueLv2;
				m_FatigueIAPMask.active = true;
				break;
			case 7:
				IABAndroid.purchaseProduct("getfatigues003");
				iAP = ""+FatigueValueLv3;
				m_FatigueIAPMask.active = true;
				break;
			default:
				iAP = "error";
				m_IAPMask.active = true;
				m_FatigueIAPMask.active = true;
				break;
		}
		// The click is logged before any result arrives.
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("IAP", iAP);
        FlurryManager.m_pIns.LogEventWithParameters("PurchaseClickIAP",parameters);
		
	}
	/// <summary>
	/// Store success callback: clears the purchasing flag and mask, and adds the pack's coins or
	/// fatigue points.
	/// </summary>
	public void callback_IAPPurchaseSuccess(int PurchaseIndex)
	{
		m_IAPPurchasing = false;
		
		string iAP = string.Empty;
		
		// An index outside 1 to 7 grants nothing, but the saves, sounds and log below still run.
		switch(PurchaseIndex)
		{
			case 1:
				TotalMoney += IAP_COINS_LV1;
				iAP = "2500";
				m_IAPMask.active = false;
				break;
			case 2:
				TotalMoney += IAP_COINS_LV2;
				iAP = "25000";
				m_IAPMask.active = false;
				break;
			case 3:
				TotalMoney += IAP_COINS_LV3;
				iAP = "75000";
				m_IAPMask.active = false;
				break;
			case 4:
				TotalMoney += IAP_COINS_LV4;
				iAP = "200000";
				m_IAPMask.active = false;
				break;
			case 5:
				// Fatigue packs raise the fatigue controller's count directly; it is saved below.
				FatigueValueControl.m_pIns.m_LifeCurrentNum += FatigueValueLv1;
				iAP = ""+FatigueValueLv1;
				m_FatigueIAPMask.active = false;
				break;
			case 6:
				FatigueValueControl.m_pIns.m_LifeCurrentNum += FatigueValueLv2;
				iAP = ""+FatigueValueLv2;
				m_FatigueIAPMask.active = false;
				break;
			case 7:
				FatigueValueControl.m_pIns.m_LifeCurrentNum += FatigueValueLv3;
				iAP = ""+FatigueValueLv3;
				m_FatigueIAPMask.active = false;
				break;
		}
		
		// Money and fatigue are both saved and redrawn whichever kind of pack was bought.
		UpdateMoneyDisplay();
		this.UpdateItemCanBuyNum();
		PlayerPrefs.SetInt("FATIGUEVALUE", FatigueValueControl.m_pIns.m_LifeCurrentNum);
		FatigueValueControl.m_pIns.GameLifeShow();
		SoundController.m_pIns.PlaySoundByName("BuyMoney");
		
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("IAP", iAP);
        FlurryManager.m_pIns.LogEventWithParameters("PurchaseFinishIAP",parameters);
	}
	/// <summary>
	/// Parameterless entry points for failure results, each passing a fixed index.
	/// </summary>
	public void callback_IAPPurchaseFailed0()
	{
		callback_IAPPurchaseFailed(0);
	}
	public void callback_IAPPurchaseFailed1()
	{
		callback_IAPPurchaseFailed(1);
	}
	public void callback_IAPPurchaseFailed2()
	{
		callback_IAPPurchaseFailed(2);
	}
	public void callback_IAPPurchaseFailed3()
	{
		callback_IAPPurchaseFailed(3);
	}
	public void callback_IAPPurchaseFailed4()
	{
		callback_IAPPurchaseFailed(4);
	}
	public void callback_IAPPurchaseFailed5()
	{
		callback_IAPPurchaseFailed(5);
	}
	public void callback_IAPPurchaseFailed6()
	{
		callback_IAPPurchaseFailed(6);
	}
	public void callback_IAPPurchaseFailed7()
	{
		callback_IAPPurchaseFailed(7);
	}
	/// <summary>
	/// Store failure callback: clears the purchasing flag, plays the failure sound, hides the mask
	/// for the given index and logs the failure.
	/// </summary>
	public void callback_IAPPurchaseFailed(int PurchaseIndex)
	{
		m_IAPPurchasing = false;
		SoundController.m_pIns.PlaySoundByName("SlotFaild");
		string iAP = string.Empty;
		switch(PurchaseIndex)
		{
			// Index 0 stands for a user cancel and hides both masks; the gear button sends it
			// while a purchase is in progress.
			case 0:
				iAP = "User Cancel";
				m_IAPMask.active = false;
				m_FatigueIAPMask.active = false;
				break;
			case 1:
				iAP = "2500";
				m_IAPMask.active = false;
				break;
			case 2:
				iAP = "25000";
				m_IAPMask.active = false;
				break;
			case 3:
				iAP = "75000";
				m_IAPMask.active = false;
				break;
			case 4:
				iAP = "200000";
				m_IAPMask.active = false;
				break;
			case 5:
				iAP = ""+FatigueValueLv1;
				m_FatigueIAPMask.active = false;
				break;
			case 6:
				iAP = ""+FatigueValueLv2;
				m_FatigueIAPMask.active = false;
				break;
			case 7:
				iAP = ""+FatigueValueLv3;
				m_FatigueIAPMask.active = false;
				break;
		}
				
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("IAP", iAP);
        FlurryManager.m_pIns.LogEventWithParameters("PurchaseFailedIAP",parameters);
	}
	// good Fatigue value
	public void _invoke_ShowFatigueValuePanel()
	{
		// Opens the fatigue shop and stores the current panel as its return target; blocked while
		// a start is pending.
		if(IsGameStarted)
		{
			return;
		}
		BackPanel = m_PanelManager.CurrentPanel.name;
		BringInPanel("FatigueValuePanel");	
	}
	/// <summary>
	/// Buttons for the three fatigue packs, indexes 5 to 7.
	/// </summary>
	public void _invoke_BuyFatigueValue_Lv1()
	{
		IAP_Purchase(5);
	}
	public void _invoke_BuyFatigueValue_Lv2()
	{
		IAP_Purchase(6);
	}
	public void _invoke_BuyFatigueValue_Lv3()
	{
		IAP_Purchase(7);
	}
	
	// item buy:
	public void _invoke_item_DoubleCoins()
	{
		// Buys one double-coins item if the money covers its price, then saves the count and
		// refreshes the badge.
		if(TotalMoney < Common.PriceDoubleCoins)
		{
			// back to iap or show confirm box
			NotEnoughCoinsTip.SetActiveRecursively(true);
			return;
		}
		
		// update TotalMoney
		TotalMoney -= Common.PriceDoubleCoins;
		// The count rises after the money is saved, and UpdateCanUseItemInfo saves it.
		UpdateMoneyDisplay();

		// save and display:
		m_DoubleCoins++;
		
		UpdateCanUseItemInfo();
		UpdateItemCanBuyNum();
        Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("Item", "DoubleCoin");
        FlurryManager.m_pIns.LogEventWithParameters("ShopBuyItem",parameters);
		
	}
	
	/// <summary>
	/// Same flow for the double-soul item.
	/// </summary>
	public void _invoke_item_DoubleSoul()
	{
		if(TotalMoney < Common.PriceDoubleSoul)
		{
			// back to iap or show confirm box
			NotEnoughCoinsTip.SetActiveRecursively(true);
			return;
		}
		
		// update TotalMoney
		TotalMoney -= Common.PriceDoubleSoul;
		UpdateMoneyDisplay();

		// save and display:
		m_DoubleSoul++;
		
		UpdateCanUseItemInfo();
		UpdateItemCanBuyNum();
        Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("Item", "DoubleSoul");
        FlurryManager.m_pIns.LogEventWithParameters("ShopBuyItem",parameters);
	}	
	
	/// <summary>
	/// Same flow for the boost-ahead item.
	/// </summary>
	public void _invoke_item_BoostAhead()
	{
		if(TotalMoney < Common.PriceBoostAhead)
		{
			// back to iap or show confirm box
			NotEnoughCoinsTip.SetActiveRecursively(true);
			return;
		}
		
		// update TotalMoney
		TotalMoney -= Common.PriceBoostAhead;
		UpdateMoneyDisplay();

		// save and display:
		m_BoostAhead++;
		
		UpdateCanUseItemInfo();
		UpdateItemCanBuyNum();
		
		
        Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add("Item", "BoostAhead");
        FlurryManager.m_pIns.LogEventWithParameters("ShopBuyItem",parameters);
	}		
	
	// add item:
	public void AddItem(Item_Type inItemType, int inNumber)
	{
		// Adds items given as rewards; types other than the three consumables are ignored.
		switch(inItemType)
		{
			case Item_Type.Item_DoubleCoins:
			{
				m_DoubleCoins += inNumber;
				UpdateCanUseItemInfo();
				break;
			}
			case Item_Type.Item_DoubleSoul:
			{
				m_DoubleSoul += inNumber;
				UpdateCanUseItemInfo();
				break;
			}
			case Item_Type.Item_BoostAhead:
			{
				m_BoostAhead += inNumber;
				UpdateCanUseItemInfo();
				break;
			}
		}
	}
	
	// use item:
	public void _invoke_UseDoubleCoins()
	{
		// Uses a double-coins item during a run: starts the buff, hides its button, and lowers the
		// count. The buff applies even when the count is already zero, which only logs a warning.
		m_BuffDoubleCoins = true;
		m_BuffDoubleCoinsObj.animation.Play();
		
		m_DoubleCoinsObj.animation.Play("ItemDisappear");
		
		if(m_DoubleCoins > 0)	
		{
			m_DoubleCoins--;
		}
		else
		{
			Debug.LogWarning("_invoke_UseDoubleCoins, no Double coins");
		}
		
		UpdateCanUseItemInfo();
		SoundController.m_pIns.PlaySoundByName("BuyItem");
	}
	
	/// <summary>
	/// Same use flow for double soul.
	/// </summary>
	public void _invoke_UseDoubleSoul()
	{
		m_BuffDoubleSoul = true;
		m_BuffDoubleSoulObj.animation.Play();
		
		m_DoubleSoulObj.animation.Play("ItemDisappear");
		
		if(m_DoubleSoul > 0)	
		{
			m_DoubleSoul--;
		}
		else
		{
			Debug.LogWarning("_invoke_UseDoubleSoul, no Double soul");
		}
		
		UpdateCanUseItemInfo();
		SoundController.m_pIns.PlaySoundByName("BuyItem");
	}
	
	/// <summary>
	/// Uses a boost-ahead item: the head boost fires through ProcDashTimer half a second later
	/// instead of the 4 seconds used for a slot buff.
	/// </summary>
	public void _invoke_UseBoostAhead()
	{
		m_BuffDash = true;

		m_bNeedDashTimer = true;
		m_DashTriggerTimer = 0.5f;
		
		m_BoostAheadObj.animation.Play("ItemDisappear");
		
		if(m_BoostAhead > 0)	
		{
			m_BoostAhead--;
		}
		else
		{
			Debug.LogWarning("_invoke_UseBoostAhead, no BoostAhead");
		}
		
		UpdateCanUseItemInfo();
		SoundController.m_pIns.PlaySoundByName("BuyItem");
	}
	
	// Quit game function start
	public void _invoke_Quit_No()
	{
		// Closes the quit prompt.
		QuitGameTip.SetActiveRecursively(false);
	}
	/// <summary>
	/// Ends the analytics session first, then quits 0.3 seconds later.
	/// </summary>
	public void _invoke_Quit_Yes()
	{
		FlurryManager.m_pIns.LogOnEndSession();
        Invoke("QuitGame", 0.3f);
	}
	
	private void QuitGame()
	{
		Application.Quit();
	}
	// Quit game function end
	
	public void _invoke_HeroStillLocked_Yes()
	{
		// Closes the locked-role tip.
		NeedUnlockHeroTip.SetActiveRecursively(false);
	}
	
	// Resurrect
	public void _invoke_Resurrect_Yes()
	{
		// Resurrects when the money is strictly above the price: pays, counts the resurrect,
		// revives and closes the offer. Otherwise the offer changes into the not-enough-coins tip.
		if(TotalMoney > GetResurrectPrice())
		{
			TotalMoney -= GetResurrectPrice();
			UpdateMoneyDisplay();
			m_CurrentResurrectTime++;
			
			// revive
			Revive();
			
			UpdateItemCanBuyNum();
			ResurrectHeroTip.SetActiveRecursively(false);
		}
		else
		{
			// show IAP tips
			ResurrectHeroTip.SetActiveRecursively(false);
			NotEnoughCoinsTip.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Declining saves the run through RealDeath and then unpauses.
	/// </summary>
	public void _invoke_Resurrect_No()
	{
		ResurrectHeroTip.SetActiveRecursively(false);
		RealDeath();
		PauseGame(false);
	}
		
	// Setting panel functions 
	public void InitSettingData()
	{
		// init sensitivity data:
		m_SensitivityRate = PlayerPrefs.GetFloat("SETTING_SENSITIVITY", 0.5f);
		// Loads sensitivity, default 0.5, plus the music, sound and tutorial switches, default
		// ProfileTrue. It applies them to the audio manager and tutorial manager and sets the
		// paired buttons.
		m_SensitivityBar.Value = m_SensitivityRate;
		
		// init music enable
		int musicEnabled = PlayerPrefs.GetInt("SETTING_MUSIC", Common.ProfileTrue);
		AudioManager.m_pIns.UpdateMusicVolume(musicEnabled);
		// Only a stored 1 counts as on; any other value sets the off state.
		if(musicEnabled == 1)
		{
			m_MusicOn.SetState((int)BUTTON_STATE.NORMAL);
			m_MusicOff.SetState((int)BUTTON_STATE.ACTIVE);
		}
		else
		{
			m_MusicOn.SetState((int)BUTTON_STATE.ACTIVE);
			m_MusicOff.SetState((int)BUTTON_STATE.NORMAL);
		}
		
		// init sound enable
		int soundEnabled = PlayerPrefs.GetInt("SETTING_SOUND", Common.ProfileTrue);
		AudioManager.m_pIns.UpdateSoundVolume(soundEnabled);
		if(soundEnabled == 1) 
		{
			m_SoundOn.SetState((int)BUTTON_STATE.NORMAL);
			m_SoundOff.SetState((int)BUTTON_STATE.ACTIVE);	
		}
		else 
		{
			m_SoundOn.SetState((int)BUTTON_STATE.ACTIVE);
			m_SoundOff.SetState((int)BUTTON_STATE.NORMAL);	
		}
		
		// init turtorial enable
		int tutorialEnabled = PlayerPrefs.GetInt("SETTING_TUTORIAL", Common.ProfileTrue);
		if(tutorialEnabled == 1) 
		{
			m_TutorialOn.SetState((int)BUTTON_STATE.NORMAL);
			m_TutorialOff.SetState((int)BUTTON_STATE.ACTIVE);	
			
			// Sets the tutorial flag that start, death, buff and score logic read.
			TutorialManager.m_pIns.m_Enable = true;
		}
		else 
		{
			m_TutorialOn.SetState((int)BUTTON_STATE.ACTIVE);
			m_TutorialOff.SetState((int)BUTTON_STATE.NORMAL);	
			
			TutorialManager.m_pIns.m_Enable = false;
		}
	}
	/// <summary>
	/// Copies the slider into the sensitivity rate; it is saved only when the gear button leaves
	/// the options panel.
	/// </summary>
	public void _invoke_Sensitivity()
	{
		// update ProgressBar:
		m_SensitivityRate = m_SensitivityBar.Value; 
	}
	
	private void SaveSensitivity()
	{
		PlayerPrefs.SetFloat("SETTING_SENSITIVITY", m_SensitivityRate);		
	}
	
	/// <summary>
	/// Music and sound toggles save 1 or 0 and apply the volume at once.
	/// </summary>
	public void _invoke_EnableMusic()
	{
		print("_invoke_EnableMusic: ");
		PlayerPrefs.SetInt("SETTING_MUSIC", 1);
		AudioManager.m_pIns.UpdateMusicVolume(1);
	}
	
	public void _invoke_DisableMusic()
	{
		print("_invoke_DisableMusic: ");
		PlayerPrefs.SetInt("SETTING_MUSIC", 0);
		AudioManager.m_pIns.UpdateMusicVolume(0);
	}
	
	public void _invoke_EnableSound()
	{
		PlayerPrefs.SetInt("SETTING_SOUND", 1);
		AudioManager.m_pIns.UpdateSoundVolume(1);
	}
	
	public void _invoke_DisableSound()
	{
		PlayerPrefs.SetInt("SETTING_SOUND", 0);
		AudioManager.m_pIns.UpdateSoundVolume(0);
	}
	
	/// <summary>
	/// Turning the tutorial on reloads the role model so that it applies.
	/// </summary>
	public void _invoke_EnableTutorial()
	{
		PlayerPrefs.SetInt("SETTING_TUTORIAL", 1);
		TutorialManager.m_pIns.m_Enable = true;
		
		m_TutorialOn.SetState((int)BUTTON_STATE.NORMAL);
		m_TutorialOff.SetState((int)BUTTON_STATE.ACTIVE);
		
		RoleLogic.m_pIns.InitRoleModel();
	}
	
	/// <summary>
	/// Turning the tutorial off points the role logic back at the equipped role, as "ROLE" plus the
	/// index + 1, before reloading the model.
	/// </summary>
	public void _invoke_DisableTutorial()
	{
		PlayerPrefs.SetInt("SETTING_TUTORIAL", 0);
		TutorialManager.m_pIns.m_Enable = false;
		
		m_TutorialOn.SetState((int)BUTTON_STATE.ACTIVE);
		m_TutorialOff.SetState((int)BUTTON_STATE.NORMAL);
		
		RoleLogic.m_pIns.m_ID = "ROLE" + (CurrentActiveRole + 1);
		RoleLogic.m_pIns.InitRoleModel();
		
	}
	/// <summary>
	/// Reloads the role model.
	/// </summary>
	private void CallInitRoleModle()
	{
		RoleLogic.m_pIns.InitRoleModel();
	}
	
	/// <summary>
	/// Turns the tutorial off without a button press; the buttons are redrawn 0.2 seconds later and
	/// the model is not reloaded here.
	/// </summary>
	public void _invoke_DisableTutorialNotManually()
	{
		PlayerPrefs.SetInt("SETTING_TUTORIAL", 0);
		TutorialManager.m_pIns.m_Enable = false;
		
		Invoke("CallSetState", 0.2f);
		
		RoleLogic.m_pIns.m_ID = "ROLE" + (CurrentActiveRole + 1);
	}
	/// <summary>
	/// Draws the tutorial toggle in its off state.
	/// </summary>
	private void CallSetState()
	{
		m_TutorialOn.SetState((int)BUTTON_STATE.ACTIVE);
		m_TutorialOff.SetState((int)BUTTON_STATE.NORMAL);
	}

	/// <summary>
	/// Shows a coin reward: writes the amount into the tip's SpriteText, plays its animation and
	/// sound.
	/// </summary>
	public void ShowRewardCoinTip(int Coins)
	{
		SpriteText textRewardCoins = (SpriteText)m_RewardCoinTip.GetComponent("SpriteText");
		textRewardCoins.Text = string.Empty + Coins;
		m_RewardCoinTip.animation.Play();
		
		SoundController.m_pIns.PlaySoundByName("RewardCoins");
	}

	/// <summary>
	/// Opens the credits panel; its gear button returns to the options panel.
	/// </summary>
	public void _invoke_Credit()
	{
		BackPanel = "OptionPanel";
		BringInPanel("CreditPanel");
		
		ChangeGearIcon("Back");
	}

	/// <summary>
	/// Opens the IAP panel from the main menu under the usual menu guards.
	/// </summary>
	public void _invoke_InitOpenIAP()
	{
		if(IsGameStarted)
		{
			return;
		}
		if(PGAdvertise.sharedInstance != null && PGAdvertise.sharedInstance.IsShowing())
		{
			return;
		}
		
		BackPanel = "InitPanel";
		BringInPanel("IAPPanel");
		
		ChangeGearIcon("Menu");
	}

	/// <summary>
	/// Opens the offer wall and shows a tip asking the player to come back.
	/// </summary>
	public void _invoke_GetFreeCoins()
	{
		Debug.Log("Show Tapjoy Offerwall");
		TapjoyPlugin.ShowOffers();
		m_ReEnterGameTip.SetActiveRecursively(true);
	}
	/// <summary>
	/// Offer wall reward callback: adds the coins and shows the reward tip. The first reward ever
	/// adds a bonus of 2000 and moves the texts to make room for it; later rewards hide the bonus
	/// line.
	/// </summary>
	public void TapjoyRewardCoins(int coins)
	{
		SoundController.m_pIns.PlaySoundByName("RewardCoins");
		Debug.Log("TapjoyRewardCoins:" + coins);
		TotalMoney += coins;
		m_TapjoyTip.SetActiveRecursively(true);
		m_OfferWallRewardsNum.Text = ("" + coins);
		
		// The key defaults to 1, so the bonus applies until it is stored as 0 below.
		int FirstTimeReward = PlayerPrefs.GetInt("FirstTimeReward",1);
		if(FirstTimeReward == 1)
		{
			m_OfferWallRewards.transform.localPosition = new Vector3( 
				m_OfferWallRewards.transform.localPosition.x,
				1,
				m_OfferWallRewards.transform.localPosition.z);
			
			m_OfferWallRewardsNum.transform.localPosition = new Vector3( 
				m_OfferWallRewardsNum.transform.localPosition.x,
				3,
				m_OfferWallRewardsNum.transform.localPosition.z);
				
			m_FirstTimeRewardsNum.Text = "2000";
			TotalMoney += 2000;
			PlayerPrefs.SetInt("FirstTimeReward", 0);
		}
		else
		{
			m_OfferWallRewards.transform.localPosition = new Vector3( 
				m_OfferWallRewards.transform.localPosition.x,
				-8,
				m_OfferWallRewards.transform.localPosition.z);
			
			m_OfferWallRewardsNum.transform.localPosition = new Vector3( 
				m_OfferWallRewardsNum.transform.localPosition.x,
				-6,
				m_OfferWallRewardsNum.transform.localPosition.z);
				
			m_FirstTimeRewards.active = false;
			m_FirstTimeRewardsNum.active = false;
		}
		// Money is saved once, after both the reward and any bonus.
		UpdateMoneyDisplay();
	}
	/// <summary>
	/// Closes the offer wall reward tip.
	/// </summary>
	public void TapjoyRewardClose()
	{
		m_TapjoyTip.SetActiveRecursively(false);
	}

	/// <summary>
	/// Closes the re-enter tip.
	/// </summary>
	public void Invoke_ReEnterGameClose()
	{
		m_ReEnterGameTip.SetActiveRecursively(false);
	}
	//
	public void _invoke_ShowHighScorePanel()
	{
		// Opens the rank panel: resets the rank icons, starts loading scores for the player's best
		// run and total distance, and stores the current panel as the return target.
		if(IsGameStarted || IsGameRestarted)
		{
			return;
		}
		UpdateRankIcon(false);
		StartCoroutine(m_HighScoreViewController.LoadAllScoreInfo(m_PlayerName, m_SingleHighscore, m_TotalDistance, HS_MODE.HS_MODE_SINGLERUN));
		
	  	BackPanel = m_PanelManager.CurrentPanel.name; 
		BringInPanel("RankPanel");
	}
	
	/// <summary>
	/// Switches the name UI between loading, with the spinners shown, and ready, with the change,
	/// OK and name-entry controls shown.
	/// </summary>
	private void ControlAutoregistButton(bool isActive)
	{
		m_LoadingPlayerNameObject.active = !isActive;
		m_LoadingInRankPanel.active = !isActive;
		m_ChangeNameButton.active = isActive;
		m_RegistOK.active = isActive;
		
		m_InsertNameObject.SetActiveRecursively(isActive);
	}

	/// <summary>
	/// Shows the registering state and starts the automatic name request; a callback below reports
	/// the result.
	/// </summary>
	public void AutoRegistNameStart()
	{
		m_LoginProcessTipsText.Text = "Registering...";
		ControlAutoregistButton(false);
	
		StartCoroutine(PGHighScoreBinding.sharedInstance.autoCreatePlayerName());
	}
	
	/// <summary>
	/// Writes the player name into its text and plays the name tip.
	/// </summary>
	public void ShowPlayerName()
	{
		Debug.Log("ShowPlayerName:" + m_PlayerName);
		m_PlayerNameText.Text = m_PlayerName;
		m_ShowNameTip.animation.Play();
	}
	
	/// <summary>
	/// Sends a rename request only when the new name differs and both names are longer than one
	/// character. The loading state is shown in every case.
	/// </summary>
	public void ChangePlayerName(string newPlayerName)
	{
		if(m_PlayerName != newPlayerName && 
			m_PlayerName.Length > 1 && 
			newPlayerName.Length > 1)
		{
			m_WillChangedName = newPlayerName;
			StartCoroutine(PGHighScoreBinding.sharedInstance.modifyPlayerName(m_PlayerName, newPlayerName));
		}
		ControlAutoregistButton(false);
		m_LoginProcessTipsText.Text = "Changing your new name";	
	}

	/// <summary>
	/// Automatic registration callback: a name longer than one character is saved and shown, and
	/// marked as shown so that Update does not show it again.
	/// </summary>
	public void AutoAddPlayerSuccess(string name)
	{
		Debug.Log("AutoCreatePlayerResult:" + name);
		if(name.Length > 1)
		{
			PlayerPrefs.SetString("PlayerName", name);
			m_PlayerName = name;
			m_PlayerNameTextAuto.Text = name;
			
			isShowedPlayerName = true;
		}
		// The name controls become usable again whether or not a name was accepted.
		ControlAutoregistButton(true);
		m_LoginProcessTipsText.Text = "Auto-registered name";
	}

	/// <summary>
	/// Rename success callback: stores and shows the requested name in both name texts.
	/// </summary>
	public void ModifyPlayerNameSuccess(string errorcode)
	{
		Debug.Log("ModifyPlayerNameSuccess:" + m_WillChangedName);
		if(this.name.Length > 1)
		{
			PlayerPrefs.SetString("PlayerName", m_WillChangedName);
			m_PlayerName = m_WillChangedName;
			m_PlayerNameTextAuto.Text = m_WillChangedName;
			m_PlayerNameTextModify.Text = m_WillChangedName;
			
			isShowedPlayerName = true;
		}
		ControlAutoregistButton(true);
		m_LoginProcessTipsText.Text = "Changed successful";
		m_RankTipsText.Text = "Changed successful";
	}
	
	/// <summary>
	/// Name request failure callback: shows failure texts. On the login panel it returns to the
	/// menu after 3 seconds through the gear logic; elsewhere it hides the rank panel's spinner.
	/// </summary>
	public void AddPlayerFailed(string name)
	{
		Debug.Log("AddPlayerFailed:" + name + ", m_PanelManager.CurrentPanel.name=" + m_PanelManager.CurrentPanel.name);
		this.ControlAutoregistButton(false);
		m_LoadingPlayerNameObject.active = false;
		
		m_LoginProcessTipsText.Text = "Create Name Failed.";
		m_RankTipsText.Text = "Modify Name Failed.";
		if("LoginPanel" == m_PanelManager.CurrentPanel.name)
		{
			Invoke("_invoke_Gear", 3.0f);
		}
		else if(m_LoadingInRankPanel != null)
		{
			m_LoadingInRankPanel.active = false;	
		}
	}

	/// <summary>
	/// Name taken callback: brings the controls back and shows the message in both places.
	/// </summary>
	public void AddPlayerAlreadyExists(string name)
	{
		Debug.Log("AddPlayerAlreadyExists:" + name);
		ControlAutoregistButton(true);
		
		m_LoginProcessTipsText.Text = "Player Name Exists.";
		m_RankTipsText.Text = "Player Name Exists.";
	}
	
	/// <summary>
	/// Set when a challenge tip is shown; FatigueTipShow clears it.
	/// </summary>
	bool m_ChallengeTipIsShow = false;
	/// <summary>
	/// Shows the challenge failure tip; closing it leads to the fatigue check.
	/// </summary>
	public void ChallengeFailureTipShow()
	{
		m_ChallengeTipIsShow = true;
		ChallengeFailureTip.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Closing the failure tip moves straight on to the fatigue reward check.
	/// </summary>
	public void CloseChallengeFailureTip()
	{
		ChallengeFailureTip.SetActiveRecursively(false);
		FatigueTipShow();
	}
	
	/// <summary>
	/// Shows the challenge reward tip; the reward itself is given when the tip is closed.
	/// </summary>
	public void ChallengeRewardTipShow()
	{
		m_ChallengeTipIsShow = true;
		ChallengeRewardTip.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Blocks a second tap on the reward close button during its 1-second delay.
	/// </summary>
	bool CloseChallengeRewardBtn = false;
	
	public void CloseChallengeRewardTip()
	{
		if(CloseChallengeRewardBtn)
		{
			return;
		}
	
		CloseChallengeRewardBtn = true;
		TaskSystem.m_pIns.TaskRewardAnimPlay();
		// The reward is granted 1 second later, after the reward animation.
		this.Invoke("ChallengeRewardTipReset", 1.0f);	
	}
	
	/// <summary>
	/// Grants the task reward in fatigue points, hides the tip and rune icon, re-enables the button
	/// and continues to the fatigue check.
	/// </summary>
	private void ChallengeRewardTipReset()
	{
		TaskSystem.m_pIns.m_RuneIcon.active = false;
		FatigueValueControl.m_pIns.FatigueValueRewardForChallenge(TaskSystem.m_pIns.m_TaskRewardNum);
		ChallengeRewardTip.SetActiveRecursively(false);
		CloseChallengeRewardBtn = false;
		FatigueTipShow();
	}
	/// <summary>
	/// Daily flag, saved as TaskFinishToday; 1 means today's challenge reward has been taken.
	/// </summary>
	private int m_TaskFinishToday = 0;
	/// <summary>
	/// End-of-run challenge check. With no reward yet today, a distance at least the task distance
	/// and less than TIMESPAWN_TASKTIME hours since the task's last time, it shows the reward and
	/// marks the day done. Otherwise a started challenge fails.
	/// </summary>
	public void ChallengeTip()
	{
		Debug.Log("ChallengeTip");
		
		m_TaskFinishToday = PlayerPrefs.GetInt("TaskFinishToday", 0);
		// The distance check runs even when no challenge was started, so a long enough run can
		// still earn the reward.
		if(m_TaskFinishToday == 0 && m_Distance >= TaskSystem.m_pIns.m_TaskDistance)
		{
			if(TaskSystem.m_pIns.m_TimeNow.Subtract(TaskSystem.m_pIns.m_TimeLast).TotalHours < Common.TIMESPAWN_TASKTIME)
			{
				TaskSystem.m_pIns.m_FinishPanelTaskRewardNumText.Text = TaskSystem.m_pIns.m_TaskRewardNum.ToString();
				this.ChallengeRewardTipShow();
				m_TaskFinishToday = 1;
				PlayerPrefs.SetInt("TaskFinishToday", 1);
			}
		}
		// Failure needs both no reward today and a started challenge.
		if(m_TaskFinishToday == 0 && m_IsChallengeStart == 1)
		{
			this.ChallengeFailureTipShow();
		}
		// The challenge always returns to idle after the check.
		m_IsChallengeStart =0;
		//Task State
		this.TaskState();
	}
	/// <summary>
	/// Start challenge button: with no network the state becomes -1 and the no-network text shows;
	/// otherwise the challenge starts as 1.
	/// </summary>
	public void _Invoke_StartTaskSystem()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			m_IsChallengeStart = -1;
			//Task State
			this.TaskState();
			return;
		}
		m_IsChallengeStart = 1;
		//Task State
		this.TaskState();
	}
	/// <summary>
	/// Shows the challenge buttons for the current state. The checks go in order: no network, then
	/// already done today, then started, then idle.
	/// </summary>
	public void TaskState()
	{
		// The daily flag is reread from PlayerPrefs every time, so it includes a reward saved by
		// ChallengeTip.
		m_TaskFinishToday = PlayerPrefs.GetInt("TaskFinishToday", 0);
		// A state outside -1, 0 and 1, with the day not done, leaves the buttons as they were.
		if(m_IsChallengeStart == -1)
		{
			m_ActiveBtn.active = false;
			m_ActiveNowBtn.active = false;
			m_AlreadyGain.active = false;
			m_HurryUp.active = true;
			TaskSystem.m_pIns.m_NoNetText.Text = "Network is unavailable";
		}
		else if(m_TaskFinishToday == 1)
		{
			m_ActiveBtn.active = false;
			m_ActiveNowBtn.active = false;
			m_AlreadyGain.active = true;
			m_HurryUp.active = false;
			TaskSystem.m_pIns.m_NoNetText.Text = string.Empty;
		}
		else if(m_IsChallengeStart == 1)
		{
			m_ActiveBtn.active = false;
			m_ActiveNowBtn.active = true;
			m_AlreadyGain.active = false;
			m_HurryUp.active = true;
			TaskSystem.m_pIns.m_NoNetText.Text = string.Empty;
		}
		else if(m_IsChallengeStart == 0)
		{
			m_ActiveBtn.active = true;
			m_ActiveNowBtn.active = false;
			m_AlreadyGain.active = false;
			m_HurryUp.active = true;
			TaskSystem.m_pIns.m_NoNetText.Text = string.Empty;
		}
	}
}
