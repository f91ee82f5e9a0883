/*
 * Runs a slot-machine bonus round with a spin counter, reels, flashing result words and rewards.
 * Reset folds the panel and sets SLOT_BEGINNING. BeginSpin starts the reels fast and sets
 * SLOT_SPIN. PullSlot picks the result, sends every reel to it and sets SLOT_SLOW. The notifying
 * reel calls EndSpin, which spends a spin, applies the reward or schedules Revive, and sets
 * SLOT_DISPLAY. When no spins are left, Finish shows the end word and GameOver follows. Update
 * picks which word to show from the state and flashes it while m_fTimer runs.
 */
using UnityEngine;

public class UI_SlotMachine : MonoBehaviour {
	public MACHINE_STATE m_State;
	public UI_Slot[] m_SlotArray;
	public SLOT_ITEM m_SpinResult = SLOT_ITEM.NOTHING;
	
	/// <summary>
	/// Results are shown by their SLOT_ITEM value, and Update also uses indexes 6 and 7. This array
	/// needs at least eight entries.
	/// </summary>
	public GameObject[] m_ResultWord;
	public SpriteText m_SpriteText;
	public SpriteText m_MoneyReward;
	
	public Animation m_PullRoot;
	public GameObject m_RewardPanel;


	public GameObject m_RewardTipOpen;
	
	private int m_SlotNum = 0;
	private float m_fTimer = 0;
	/// <summary>
	/// This counts down to the next blink and is refilled with 0.5 s after each toggle.
	/// </summary>
	private float m_fFlashTimer = 0;
	
	private PANEL_FOLD_STATE m_foldState = PANEL_FOLD_STATE.FOLD;
	public static UI_SlotMachine m_pIns = null;
	
	
	public static Vector3 FOLD_POS = new Vector3(0,0,-30);
	public static Vector3 UNFOLD_POS = new Vector3(0,190,-30);
	void Awake ()
	{
		m_pIns = this;
	}
	
	// Use this for initialization
	void Start () {
		m_SpriteText.Text = "" + m_SlotNum;
	}
	
	// Update is called once per frame
	void Update () {
		int Index = 0;
		if (m_State == MACHINE_STATE.SLOT_BEGINNING)
			Index = 6;
		else if (m_State == MACHINE_STATE.SLOT_STOP)
		{
			// In SLOT_STOP, every frame hides all words and the reward label and clears the
			// result, leaving only word 7 to be shown below.
			Index = 7;
			for(int i=0;i<m_ResultWord.Length;i++)
				m_ResultWord[i].renderer.enabled = false;
			m_MoneyReward.gameObject.renderer.enabled = false;
			m_SpinResult = SLOT_ITEM.NOTHING;
		}
		else if (m_SpinResult != SLOT_ITEM.NOTHING && m_State == MACHINE_STATE.SLOT_DISPLAY)
		{
			Index = (int) m_SpinResult;
		}
		else
			return;
		
		
		// Once m_fTimer has run out, the word stays lit. While it is positive the word blinks.
		// With the 3 s that EndSpin sets, it toggles about six times, half a second apart.
		if (m_fTimer <= 0)
		{
			m_ResultWord[Index].renderer.enabled = true;
			if(m_SpinResult == SLOT_ITEM.MONEY_LARGE || m_SpinResult == SLOT_ITEM.MONEY_SMALL || m_SpinResult == SLOT_ITEM.DASH)
			m_MoneyReward.gameObject.renderer.enabled = true;
		}
		else
		{
			m_fTimer -= Time.deltaTime;
			m_fFlashTimer -= Time.deltaTime;
			
			if(m_fFlashTimer <= 0)
			{
				m_ResultWord[Index].renderer.enabled = !m_ResultWord[Index].renderer.enabled;
				if(m_SpinResult == SLOT_ITEM.MONEY_LARGE || m_SpinResult == SLOT_ITEM.MONEY_SMALL || m_SpinResult == SLOT_ITEM.DASH)
					m_MoneyReward.gameObject.renderer.enabled = !m_MoneyReward.gameObject.renderer.enabled;
				m_fFlashTimer = 0.5f;
			}
		}
	}
	
	public void Reset()
	{
		m_SpinResult = SLOT_ITEM.NOTHING;
		for(int i=0;i<m_ResultWord.Length;i++)
			m_ResultWord[i].renderer.enabled = false;
		m_MoneyReward.gameObject.renderer.enabled = false;
		SetPanelState(PANEL_FOLD_STATE.FOLD);
		Common.Shuffle_INT.ForceShuffle("SlotMachine_Random_Result");
		SetState (MACHINE_STATE.SLOT_BEGINNING);
	}
	
	public void SetSpinNum(int num)
	{
		m_SlotNum = num;
		m_SpriteText.Text = "" + m_SlotNum;
	}
	
	public void AddSpinNum(int num)
	{
		m_SlotNum += num;
		m_SpriteText.Text = "" + m_SlotNum;
	}
	
	public int GetSpinNum()
	{
		return m_SlotNum;
	}
	
	public void BeginSpin()
	{
		m_SpriteText.Text = "" + m_SlotNum;
		// When the count is used up the round ends here. The loss and reward branches of EndSpin
		// loop back to this check through Invoke.
		if (m_SlotNum <= 0)
		{
			Finish ();
			return;
		}
		
		for(int i=0;i<m_SlotArray.Length;i++)
		{
			m_SlotArray[i].SpinFast();
		}
		
		for(int i=0;i<m_ResultWord.Length;i++)
			m_ResultWord[i].renderer.enabled = false;
		m_MoneyReward.gameObject.renderer.enabled = false;
		
		SetState (MACHINE_STATE.SLOT_SPIN);
	}
	
	public void EndSpin()
	{
		// The count drops after every landing, including REVIVE, so it can fall to zero while a
		// win is still showing.
		m_SlotNum --;
		m_SpriteText.Text = "" + m_SlotNum;
		
		if (m_SpinResult == SLOT_ITEM.NOTHING)
		{
			// Invoke calls methods by name, so renaming BeginSpin, Revive or GameOver silently
			// breaks these delayed calls.
			Invoke("BeginSpin", 1);
			SoundController.m_pIns.PlaySoundByName("SlotFaild");
		}
		else if(m_SpinResult == SLOT_ITEM.REVIVE)
		{
			// No BeginSpin is scheduled here. After REVIVE, play goes on through GameUIController
			// instead of another spin.
			Invoke("Revive", 2.3f);
			m_fTimer = 3;
			SoundController.m_pIns.PlaySoundByName("SlotWin");
		}
		else
		{
			SlotReward(m_SpinResult);
			Invoke("BeginSpin", 2.3f);
			m_fTimer = 3;		
			if(m_SpinResult == SLOT_ITEM.MONEY_LARGE || m_SpinResult == SLOT_ITEM.MONEY_SMALL)
				SoundController.m_pIns.PlaySoundByName("SlotWinCoins");
			else
				SoundController.m_pIns.PlaySoundByName("SlotWin");
		}
		
		
		m_State = MACHINE_STATE.SLOT_DISPLAY;
		if (!(m_SpinResult == SLOT_ITEM.MONEY_LARGE || m_SpinResult == SLOT_ITEM.MONEY_SMALL || m_SpinResult == SLOT_ITEM.DASH))
		{
			m_MoneyReward.gameObject.renderer.enabled = false;
			return;
		}
		
		// The saved profile, defaulting to Common.ProfileOne, minus one gives the column of
		// Common.SLOTMACHINE. For example, profile 1 reads column 0. Row 2 is the large amount,
		// row 1 the small amount and row 0 dash, the same rows SlotReward uses.
		int profile = PlayerPrefs.GetInt("ITEM_SlotMachine",Common.ProfileOne);
		int level = profile - 1;
		if(m_SpinResult == SLOT_ITEM.MONEY_LARGE)
		{
			m_MoneyReward.Text = "" + Common.SLOTMACHINE[2,level];
			return;
		}
		if(m_SpinResult == SLOT_ITEM.MONEY_SMALL)
		{
			m_MoneyReward.Text = "" + Common.SLOTMACHINE[1,level];
			return;
		}
		if(m_SpinResult == SLOT_ITEM.DASH)
		{
			m_MoneyReward.Text = "" + Common.SLOTMACHINE[0,level];
			return;
		}
	}
	
	public void Finish()
	{
		m_State = MACHINE_STATE.SLOT_STOP;
		// The end word appears at once, and GameOver runs two seconds later.
		m_ResultWord[7].renderer.enabled = true;
		Invoke ("GameOver", 2);
	}
	
	public void GameOver()
	{
		GameUIController.m_pIns.BringInPanel ("FinishPanel");
		GameUIController.m_pIns.ChangeGearIcon ("Menu");
		GameUIController.m_pIns.FinishCompute ();
		MusicController.m_pIns.PlayMusicByIndex (4);
	}
	
	public void Revive()
	{
		GameUIController.m_pIns._invoke_Revive ();
	}
	
	public void DisplaySlotResult()
	{
		for(int i=0;i<m_ResultWord.Length;i++)
			m_ResultWord[i].renderer.enabled = false;
		
		if (m_SpinResult == SLOT_ITEM.NOTHING)
			return;
		
		int index = (int) m_SpinResult;
		m_ResultWord[index].renderer.enabled = true;
		m_fTimer = 2;
	}
	
	public void PullSlot()
	{
		// A pull acts only in SLOT_SPIN. Setting SLOT_SLOW afterwards makes a second pull during
		// the same spin do nothing.
		if (m_State == MACHINE_STATE.SLOT_STOP)
			return;
		
		if (m_State == MACHINE_STATE.SLOT_SPIN)
		{
			m_PullRoot["Pull"].speed = 1.5f;
			m_PullRoot.Play ();
			
			m_SpinResult = SlotRandomResult();
			if (m_SpinResult == SLOT_ITEM.NOTHING) //We need Lose result.
			{
				// For a loss, each reel gets its own item from a bag holding two of each item from
				// 0 to 5.
				Common.Shuffle_INT.CreateShuffleBag ("SlotMachine_Random_Result_Lose", new int[12]{0,0,1,1,2,2,3,3,4,4,5,5});
				for (int i=0; i<m_SlotArray.Length; i++) {
					SLOT_ITEM item = (SLOT_ITEM)Common.Shuffle_INT.GetShuffle ("SlotMachine_Random_Result_Lose");
					m_SlotArray [i].StopAtItem (item);
				}
				Common.Shuffle_INT.ForceShuffle ("SlotMachine_Random_Result_Lose");
			}
			else //We need get right result.
			{
				for (int i=0; i<m_SlotArray.Length; i++) {
					// For a win, every reel lands on the same item, so the row matches the result.
					m_SlotArray [i].StopAtItem (m_SpinResult);
				}
			}
			m_State = MACHINE_STATE.SLOT_SLOW;
		}
	}
	
	public void SlotReward(SLOT_ITEM RewardItem)
	{
		Debug.Log ("Slot Result  " + RewardItem);
		int profile = PlayerPrefs.GetInt("ITEM_SlotMachine",Common.ProfileOne);
		int level = profile - 1;
		// DASH and the two doubles only set flags on GameUIController. The money results add to
		// TotalMoney from Common.SLOTMACHINE at the profile column. Anything else, such as REVIVE,
		// has no effect here.
		switch(RewardItem)
		{
		case SLOT_ITEM.DASH:
			GameUIController.m_pIns.m_SlotNeedDash = true;
			return;
		case SLOT_ITEM.DOUBLE_COIN:
			GameUIController.m_pIns.m_SlotNeedDoubleCoins = true;
			return;
		case SLOT_ITEM.DOUBLE_SOUL:
			GameUIController.m_pIns.m_SlotNeedDoubleSoul = true;
			return;
		case SLOT_ITEM.MONEY_SMALL:
			GameUIController.m_pIns.TotalMoney += Common.SLOTMACHINE [1,level];
			GameUIController.m_pIns.UpdateMoneyDisplay ();
			return;
		case SLOT_ITEM.MONEY_LARGE:
			GameUIController.m_pIns.TotalMoney += Common.SLOTMACHINE [2,level];
			GameUIController.m_pIns.UpdateMoneyDisplay ();
			return;
		default:
			return;				
		}
	}
	
	public void SetState(MACHINE_STATE state)
	{
		m_State = state;
	}
	
	private SLOT_ITEM SlotRandomResult()
	{
		// The bag holds 0 and 3 twice, 1, 2, 4 and 5 once, and 6 seven times. These counts set the
		// mix of results drawn.
		int[] itemArray = new int[15] { 0, 0, 1, 2, 3, 3, 4, 5, 6, 6, 6, 6, 6, 6, 6 };
		Common.Shuffle_INT.CreateShuffleBag ("SlotMachine_Random_Result", itemArray);
		int shuffle = Common.Shuffle_INT.GetShuffle ("SlotMachine_Random_Result");
		return (SLOT_ITEM)shuffle;
	}
	
	public void UpdatePanel()
	{
		if (m_foldState == PANEL_FOLD_STATE.FOLD)
			SetPanelState(PANEL_FOLD_STATE.UNFOLD);
		else
			SetPanelState(PANEL_FOLD_STATE.FOLD);
	}
	
	/// <summary>
	/// When folded, the panel sits at y 0 and the open tip is shown and clickable. When unfolded,
	/// the panel rises to y 190 and the tip is hidden and has no collider.
	/// </summary>
	private void SetPanelState(PANEL_FOLD_STATE state)
	{
		m_foldState = state;

		if (m_foldState == PANEL_FOLD_STATE.FOLD)
		{
			m_RewardPanel.transform.localPosition = FOLD_POS;
			m_RewardTipOpen.renderer.enabled = true;
			m_RewardTipOpen.collider.enabled = true;
		}
		else
		{
			m_RewardPanel.transform.localPosition = UNFOLD_POS;
			m_RewardTipOpen.renderer.enabled = false;
			m_RewardTipOpen.collider.enabled = false;
		}
		
	}
}
