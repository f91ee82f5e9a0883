/*
 * Holds the PlayerPrefs save profile behind a lazily created single instance. Its Init writes a
 * full default profile only when the INIT_PROFILE key is missing. createProfile fills stats,
 * per-role levels, item counts, role ownership, in-game item flags, settings and misc counters
 * with values from Common. DeleteProfile rebuilds those defaults through Init, so settings are
 * reset along with progress.
 */
using UnityEngine;

public class ProfileManager
{
//-------------------------------BEGIN SINGLETON CLASS------------------------------------//
	private ProfileManager(){
	}

	private static ProfileManager m_pInstance = null;

	/// <summary>
	/// Creates the instance on the first call and returns that same instance afterwards; the
	/// private constructor blocks any other creation.
	/// </summary>
	public static ProfileManager GetSingleton(){
		if(m_pInstance == null){
			m_pInstance = new ProfileManager();
		}
		return m_pInstance;
	}
//--------------------------------END SINGLETON CLASS-------------------------------------//
	public void Init(){
		// The marker is written before the defaults, and an existing profile is never overwritten,
		// so calling Init on every launch keeps saved progress.
		if (!PlayerPrefs.HasKey ("INIT_PROFILE")) {	
			PlayerPrefs.SetInt ("INIT_PROFILE", Common.ProfileTrue);
			createProfile ();
		}
	}
	public void DeleteProfile(){
		// Wipes every PlayerPrefs key, then Init writes INIT_PROFILE and the defaults again.
		PlayerPrefs.DeleteAll ();
		Init ();
	}
	/// <summary>
	/// Sets each key unconditionally, overwriting any stored value. Stats and in-game item flags
	/// start at zero, each role's HP, attack and soul start at one, and only ROLE1 is marked as
	/// owned.
	/// </summary>
	private void createProfile()
	{
		//------------------------GAME STATS------------------------//
		UnityEngine.Debug.LogWarning("CreateProfile   ");
		PlayerPrefs.SetInt ("TOTAL_MONEY", Common.ProfileZero);
		PlayerPrefs.SetInt ("SINGLE_HIGHSCORE", Common.ProfileZero);
		PlayerPrefs.SetInt ("SINGLE_LONGEST_RUN", Common.ProfileZero);	
		PlayerPrefs.SetInt ("SINGLE_MOST_COINS", Common.ProfileZero);	
		PlayerPrefs.SetInt ("SINGLE_GHOST_KILL", Common.ProfileZero);	
		PlayerPrefs.SetInt ("TOTAL_GAMES", Common.ProfileZero);
		PlayerPrefs.SetInt ("TOTAL_DISTANCE", Common.ProfileZero);
		PlayerPrefs.SetInt ("TOTAL_COINS", Common.ProfileZero);
		PlayerPrefs.SetInt ("TOTAL_GHOST_KILL", Common.ProfileZero);

		//不同人物的初始数据
		PlayerPrefs.SetInt ("ROLE1_HP", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE1_ATTACK", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE1_SOUL", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE2_HP", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE2_ATTACK", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE2_SOUL", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE3_HP", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE3_ATTACK", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE3_SOUL", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE4_HP", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE4_ATTACK", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE4_SOUL", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE5_HP", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE5_ATTACK", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE5_SOUL", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE6_HP", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE6_ATTACK", Common.ProfileOne);
		PlayerPrefs.SetInt ("ROLE6_SOUL", Common.ProfileOne);

		//道具总数
		PlayerPrefs.SetInt ("ITEM_Magnet", Common.ProfileZero);
		PlayerPrefs.SetInt ("ITEM_Dash", Common.ProfileZero);
		PlayerPrefs.SetInt ("ITEM_MultiCoin", Common.ProfileZero);
		PlayerPrefs.SetInt ("ITEM_TreasureBox", Common.ProfileZero);
		// The slot machine is the only item count that starts at one instead of zero.
		PlayerPrefs.SetInt ("ITEM_SlotMachine", Common.ProfileOne);

		//是否拥有人物
		PlayerPrefs.SetInt ("ROLE1", Common.ProfileTrue);
		PlayerPrefs.SetInt ("ROLE2", Common.ProfileFalse); 
		PlayerPrefs.SetInt ("ROLE3", Common.ProfileFalse); 
		PlayerPrefs.SetInt ("ROLE4", Common.ProfileFalse); 
		PlayerPrefs.SetInt ("ROLE5", Common.ProfileFalse); 
		PlayerPrefs.SetInt ("ROLE6", Common.ProfileFalse); 
		
		PlayerPrefs.SetInt ("ACTIVE_ROLE", Common.ProfileZero); 
		//记录人物购买情况 manager里操作

		//游戏中使用的道具
		PlayerPrefs.SetInt ("ITEM_USE_DOUBLE_COINS", Common.ProfileZero);
		PlayerPrefs.SetInt ("ITEM_USE_DOUBLE_SOUL", Common.ProfileZero);
		PlayerPrefs.SetInt ("ITEM_USE_BOOST_AHEAD", Common.ProfileZero);
		
		//------------------------GAME SETTINGS---------------------//
		PlayerPrefs.SetFloat ("SETTING_SENSITIVITY", 0.5f);
		PlayerPrefs.SetInt ("SETTING_MUSIC", Common.ProfileTrue);
		PlayerPrefs.SetInt ("SETTING_SOUND", Common.ProfileTrue);
		PlayerPrefs.SetInt ("SETTING_TUTORIAL", Common.ProfileTrue);
		
		//------------------------GAME MISC-------------------------//
		PlayerPrefs.SetInt ("UniquePlayUser", Common.ProfileZero);
		PlayerPrefs.SetInt ("UniqueIAPUser", Common.ProfileZero);
	}
		
}
