/*
 * Tracks the player's fatigue points, saved in PlayerPrefs under "FATIGUEVALUE", and regains
 * points as server time passes. Start loads the count and the last regain time, then GetWebTime
 * fetches the server time as JSON. From then on Update moves that clock forward by one second per
 * real second, compares it with m_TimeLast, grants points and draws the countdown.
 * OnApplicationFocus saves an estimated server time when focus is lost and fetches the time again
 * on return. Spending and rewards go through public methods that save the count and refresh the
 * texts and the six icons.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// 体力控制
/// </summary>
public class FatigueValueControl : MonoBehaviour 
{
	public SpriteText m_TimeCountDownText;					// 刷新倒计时文本
	public SpriteText m_LifeCurrentText;					// 体力显示文本
	public SpriteText m_FinishPanelLifeCurrentText;			// 体力显示文本(游戏完成面板)
	public SpriteText m_PausePanelLifeCurrentText;			// 体力显示文本(暂停面板)
	public SpriteText m_FatiguePanelHeadText;				// 体力面板头部文本
	public int        m_LifeCurrentNum;						// 体力数量
	
	public DateTime   m_StartServerTime;					// 获取服务器时间开始时间
	public DateTime   m_StartLocalTime;						// 获取本地时间开始时间
	public DateTime   m_EnterBackStageLocalTime;			// 进入后台时系统时间
	public DateTime   m_ReenterGameServerTime;				// 返回游戏时，从网络中获取服务器时间
	private DateTime  m_TimeNow;							//  新记录（现在）
	private DateTime  m_TimeLast;							//  上次记录
	private TimeSpan  m_TimeSpan;							//  时间戳
	public bool       m_IsGetNetTimeOver;					// 是否获取网络时间结束
	private float     timeUnity;
	public GameObject[] m_TimesIcon;						// 体力数量Icon
	public GameObject m_SubOneIcon;							// 减1点Icon
	public GameObject m_RuneIcon;							// 符文奖励Icon
	
	/// <summary>
	/// Set in Awake so other scripts can reach this component; if several instances exist, the last
	/// one to wake is kept.
	/// </summary>
	public static FatigueValueControl m_pIns = null;	// 唯一实例

	void Awake ()
	{
		m_pIns = this;
	}

	/// <summary>
	/// 获取当前游戏生命值
	/// </summary>
	void GetGameLife()
	{
		// With no saved value, the player starts at Common.LIFE_MAX.
		m_LifeCurrentNum = PlayerPrefs.GetInt ("FATIGUEVALUE",Common.LIFE_MAX);
		
		GameLifeShow ();
	}
	/// <summary>
	/// 获取上次记录时间
	/// </summary>
	void GetLastTime()
	{
		String lastTime;
		string presentTime = System.DateTime.Now.AddSeconds (-3).ToString();

		// The default "01/01/0001" marks that no time was ever saved; in that case the current
		// local time minus three seconds is saved and used.
		lastTime = PlayerPrefs.GetString ("LastTime", "01/01/0001");
		if(lastTime == "01/01/0001")
		{
			lastTime = presentTime;
			PlayerPrefs.SetString ("LastTime", presentTime);
		}

		// Parsed with the current culture, the same culture SetLastTime uses when it saves the
		// value.
		m_TimeLast = Convert.ToDateTime(lastTime);
	}

	public void Start ()
	{
		// Marks the baseline as unset, so the first GetCurrentDateTime call records both the
		// server time and the local time.
		m_StartServerTime = Convert.ToDateTime ("01/01/0001");

		GetGameLife (); // 获取当前游戏生命值
		
		// m_TimeLast is only loaded when below the maximum; at the maximum, Update resets it every
		// frame through SetLastTime.
		if(m_LifeCurrentNum < Common.LIFE_MAX)
		{			
			GetLastTime ();  //  获取最后记录
		}
		else
		{
			m_TimeCountDownText.Text = string.Empty;
		}

		StartCoroutine("GetWebTime");
	}

	IEnumerator GetWebTime(){
		WWW www = new WWW(Common.TIME_SERVER_URL);
		while (!www.isDone)
		{
			yield return www;
		}
		// On failure, m_IsGetNetTimeOver stays false, so Update only refreshes the icons and the
		// countdown stays blank.
		if(www.error == null)
		{	
			m_TimeNow = GetCurrentDateTime(www);
			m_IsGetNetTimeOver = true;
		}
		else
		{
			m_TimeCountDownText.Text = string.Empty;
			m_IsGetNetTimeOver = false;
		}
		
		// Anchors Update's one-second ticks to the moment the fetch finished.
		timeUnity = Time.time;
	}

	/// <summary>
	/// 获取当前时间
	/// </summary>
	/// <returns></returns>
	public DateTime GetCurrentDateTime(WWW www)
	{
		string dateTimeString = GetCurrentDateTimeString (www);

		// 当m_StartServerTime未赋值，将网络时间赋给它，同时记录本地时间，作为对比实现时间同步
		if (m_StartServerTime == Convert.ToDateTime ("01/01/0001")) 
		{
			m_StartServerTime = StringToDateTime(dateTimeString);

			m_StartLocalTime = System.DateTime.Now;
		}

		// Every fetch stores the server time here; OnApplicationFocus measures the time spent in
		// the background against it.
		m_ReenterGameServerTime = StringToDateTime(dateTimeString);

		return 	StringToDateTime(dateTimeString);
	}
	//  获取当前时间
	public string  GetCurrentDateTimeString(WWW www){
		
		JSONObject j = new JSONObject (www.text);
		
		string Year = string.Empty;
		string Month = string.Empty;
		string Day = string.Empty;
		string Hour = string.Empty;
		string Min = string.Empty;
		string Sec = string.Empty;
		
		string DateTimeString = string.Empty;
		
		// Each list entry overwrites only the fields it carries, and the string is rebuilt after
		// every entry, so the last entry decides the result; an empty list returns an empty
		// string.
		for(int i=0;i<j.list.Count;i++){
			JSONObject outer = (JSONObject)j.list[i];
			if(outer.HasField("Year"))
			{
				Year = outer.GetField("Year").ToString();
				// ToString on a JSON string keeps its quotes, which would break the date parse.
				Year = Year.Replace("\"",string.Empty);
			}
			if(outer.HasField("Month"))
			{
				Month = outer.GetField("Month").ToString();
				Month = Month.Replace("\"",string.Empty);
			}
			if(outer.HasField("Day"))
			{
				Day = outer.GetField("Day").ToString();
				Day = Day.Replace("\"",string.Empty);
			}
			if(outer.HasField("Hour"))
			{
				Hour = outer.GetField("Hour").ToString();
				Hour = Hour.Replace("\"",string.Empty);
			}
			if(outer.HasField("Min"))
			{
				Min = outer.GetField("Min").ToString();
				Min = Min.Replace("\"",string.Empty);
			}
			if(outer.HasField("Sec"))
			{
				Sec = outer.GetField("Sec").ToString();
				Sec = Sec.Replace("\"",string.Empty);
			}
			
			// Built in month/day/year order, which StringToDateTime reads with the invariant
			// culture.
			DateTimeString = Month + "/" + Day + "/" + Year + " " + Hour 
				+ ":" + Min + ":" + Sec;
		}
		
		return DateTimeString;
	}

	/// <summary>
	///  成了一个日期时间对象, 用来比较 
	/// </summary>
	/// <param name="dateTimeString">日期时间字符串</param>
	/// <returns></returns>
	public DateTime StringToDateTime(String dateTimeString)
	{
		// The invariant culture reads the month first, matching the format built in
		// GetCurrentDateTimeString.
		DateTime result = Convert.ToDateTime(dateTimeString, System.Globalization.CultureInfo.InvariantCulture);

		return result;
	}

	void OnApplicationFocus(bool focus)
	{
		if(!focus || m_LifeCurrentNum < Common.LIFE_MAX)
		{
			// On losing focus, the server time is estimated from the local seconds passed since
			// the first fetch, and then saved, whatever the fatigue: TaskSystem reads it back.
			if(!focus)
			{
				//  记录此时系统时间
				m_EnterBackStageLocalTime = System.DateTime.Now;
				//  本地时间换算出当前进入后台的服务器时间
				DateTime timeEnterBackStage = m_StartServerTime.AddSeconds (m_EnterBackStageLocalTime.Subtract
				                                                            (m_StartLocalTime).TotalSeconds);
				//  记录进入后台的服务器时间
				PlayerPrefs.SetString ("EnterBackStageServerTime", timeEnterBackStage.ToString ());
			}
			else
			{
				// Clears the flag before fetching again, so Update stops ticking until the new
				// time arrives.
				m_IsGetNetTimeOver = false;
				StartCoroutine("GetWebTime");

				if(!m_IsGetNetTimeOver)
					return;

				//  返回游戏周，重新记录当前服务器时间
				DateTime enterBackStageSeverTime = Convert.ToDateTime(PlayerPrefs.GetString("EnterBackStageServerTime"));
				
				//  获取的服务器时间，进过返回游戏的调整
				m_TimeNow = m_TimeNow.AddSeconds(m_ReenterGameServerTime.Subtract(enterBackStageSeverTime).TotalSeconds);
				//  更迭开始服务器时间
				m_StartServerTime = m_ReenterGameServerTime;
				//  更迭开始本地时间
				m_StartLocalTime = m_EnterBackStageLocalTime;
			}
		}
	}

	void Update ()
	{
		TimesIconShow ();
		
		if(!m_IsGetNetTimeOver)
			return;

		//  虚拟时间更迭。（有时会卡顿）
		if(Time.time > timeUnity + 1f)
		{
			// Adds at most one second per frame, so a long frame is caught up over the following
			// frames instead of being lost.
			timeUnity += 1f;
			m_TimeNow = m_TimeNow.AddSeconds(1);
		}
		
		m_TimeSpan = m_TimeNow.Subtract (m_TimeLast);

		if(m_LifeCurrentNum < Common.LIFE_MAX)
		{
			if(m_TimeSpan.TotalMinutes >= Common.TIMESPAN_GETLIFE)
			{
				SetLastTime();  //  更新本次产生体力点的服务器时间为体力纪录时间。

				// Whole intervals elapsed give the points gained; with a 10-minute interval, 25
				// elapsed minutes add 2.
				int addLife = (int)(m_TimeSpan.TotalMinutes / Common.TIMESPAN_GETLIFE);
				SetGameLife (addLife);
			}
			
			string timeCountDownMinute = string.Empty;
			string timeCountDownSecond = string.Empty;
			// The minutes shown are the interval minus the elapsed minutes, less one unless the
			// elapsed time is a whole number of minutes, and the seconds are 60 minus the elapsed
			// seconds, 60 reading 00. With a 10-minute interval, 3:20 elapsed shows 06:40 and 3:00
			// elapsed shows 07:00.
			float secondsCountDown = Common.TIMESPAN_GETLIFE - m_TimeSpan.Minutes - (m_TimeSpan.Seconds > 0 ? 1 : 0);
			if(secondsCountDown < 10)
			{
				timeCountDownMinute = "0" + secondsCountDown;
			}
			else
			{
				timeCountDownMinute = secondsCountDown.ToString();
			}

			// The modulo turns 60 into 0, so 0 elapsed seconds shows "00".
			float secondsCountDown_Second = (60 - m_TimeSpan.Seconds) % 60;
			if(secondsCountDown_Second < 10)
			{
				timeCountDownSecond = "0" + secondsCountDown_Second;
			}
			else
			{
				timeCountDownSecond = secondsCountDown_Second.ToString();
			}
			//  误差消除
			if (secondsCountDown < 0) {
				timeCountDownMinute = "00";
				timeCountDownSecond = "00";
			}

			string timeCountDown = timeCountDownMinute + ":" + timeCountDownSecond;

			m_TimeCountDownText.Text = timeCountDown;
		}
		else
		{
			m_TimeCountDownText.Text = string.Empty;
			
			// While full, the regain clock restarts every frame, so the first point spent waits a
			// full interval.
			SetLastTime();
		}
	}

	public void TimesIconShow()
	{
		// Needs at least six icons; one icon is shown per point, and all six from six points up.
		if (m_LifeCurrentNum < 6) {
			for (int i=0;i<m_LifeCurrentNum;i++){
				m_TimesIcon[i].active = true;
			}
			for(int i=m_LifeCurrentNum;i<6;i++){
				m_TimesIcon[i].active = false;
			}
		} else {
			for (int i=0;i<6;i++){
				m_TimesIcon[i].active = true;
			}
		}
	}
	//  更新上次纪录
	void SetLastTime()
	{
		m_TimeLast = m_TimeNow;
		PlayerPrefs.SetString ("LastTime", m_TimeLast.ToString ());
	}
	//  设置游戏生命值
	void SetGameLife(int addLife)
	{
		m_LifeCurrentNum += addLife;

		if(m_LifeCurrentNum > Common.LIFE_MAX)
		{
			m_LifeCurrentNum = Common.LIFE_MAX;
		}

		GameLifeShow ();
		
		PlayerPrefs.SetInt ("FATIGUEVALUE", m_LifeCurrentNum);
	}
	//  扣除游戏生命
	public bool SubOneFatigueValue()
	{
		// At zero nothing changes and false is returned, so callers can refuse to start.
		if(m_LifeCurrentNum > 0)
		{
			m_LifeCurrentNum -= 1;
			
			PlayerPrefs.SetInt ("FATIGUEVALUE", m_LifeCurrentNum);
			
			m_LifeCurrentText.Text = string.Empty;

			if(m_LifeCurrentNum < 6)
			{
				// The new count is also the index of the point just spent, so going from 4 to 3
				// animates m_TimesIcon[3].
				StartCoroutine (TimesIconAnim(m_LifeCurrentNum));
				TimesIconShow();
			}

			return true;
		}
		else
		{
			return false;
		}
	}
	//  获取当前减扣够生命之后的体力值
	public int GetCurrentFatigueValue()
	{
		return m_LifeCurrentNum;
	}
	//  游戏时限挑战体力值更迭
	public void FatigueValueRewardForNewRecord(int RewardNum)
	{
		// Unlike SetGameLife, rewards are not capped at Common.LIFE_MAX.
		m_LifeCurrentNum += RewardNum;
		
		PlayerPrefs.SetInt ("FATIGUEVALUE", m_LifeCurrentNum);
		
		GameLifeShow ();
	}

	public void FatigueValueRewardAnimPlay(){
		Transform m_RuneIconTransform = m_RuneIcon.transform;
		
		// Resets the icon to a fixed position and scale so each play starts from the same pose.
		m_RuneIconTransform.localPosition = new Vector3 (-23, 989, -15);
		m_RuneIconTransform.localScale = new Vector3 (0.7f, 0.7f, 1);
		m_RuneIcon.active = true;
		
		m_RuneIcon.animation.wrapMode = WrapMode.Once;
		m_RuneIcon.animation.Play ("FatigueRewardAnim");
	}


	/// <summary>
	/// Grows the icon by 0.5 per step for six steps; yielding an int waits one frame. The icon is
	/// then hidden and its scale reset to 1.
	/// </summary>
	public IEnumerator TimesIconAnim(int index)
	{
		for (int i = 0;i<6;i++) {
			if(!m_TimesIcon[index].active)
			{
				m_TimesIcon [index].active = true;
			}
			m_TimesIcon [index].transform.localScale += new Vector3 (0.5f, 0.5f, 0.5f);
			yield return 3;
		}
		yield return 10;

		m_TimesIcon[index].active = false;
		
		m_TimesIcon [index].transform.localScale = new Vector3 (1f, 1f, 1f);	

	}

	public IEnumerator WaitTime(float waittime)
	{
		yield return new WaitForSeconds (waittime);
	}

	//  完成挑战体力值更迭
	public void FatigueValueRewardForChallenge(int RewardNum)
	{
		m_LifeCurrentNum += RewardNum;
		
		PlayerPrefs.SetInt ("FATIGUEVALUE", m_LifeCurrentNum);
		
		GameLifeShow ();
	}
	
	public void GameLifeShow()
	{
		// Above 999, the three counters show "--", while the fatigue panel head always shows the
		// number.
		if(m_LifeCurrentNum <= 999)
		{
			m_LifeCurrentText.Text = m_LifeCurrentNum.ToString ();
			m_FinishPanelLifeCurrentText.Text = m_LifeCurrentNum.ToString ();
			m_PausePanelLifeCurrentText.Text = m_LifeCurrentNum.ToString ();
		}
		else
		{
			m_LifeCurrentText.Text = "--";
			m_FinishPanelLifeCurrentText.Text = "--";
			m_PausePanelLifeCurrentText.Text = "--";
		}
		
		m_FatiguePanelHeadText.Text = m_LifeCurrentNum.ToString ();
	}
}
