/*
 * Runs a distance challenge that picks one of four distance and reward pairs at random, stores the
 * choice and the period start in PlayerPrefs, and counts down until Common.TIMESPAWN_TASKTIME
 * hours have passed. Start restores a stored task or issues a new one, then GetWebTime reads the
 * current time as JSON from a time server. Until that succeeds and FatigueValueControl has its own
 * network time, Update does nothing. After that, Update advances m_TimeNow from Time.time, formats
 * the remaining time, and issues a new task once the period ends.
 */
using UnityEngine;
using System.Collections;
using System;

public class TaskSystem : MonoBehaviour 
{
    public SpriteText m_TaskTimeCountDownText;//任务倒计时  
    public SpriteText m_TaskRewardNumText;//任务奖励数量  
    public int m_TaskRewardNum;	
	public SpriteText m_TaskDistanceText;//任务距离  
	public int m_TaskDistance;
	public SpriteText m_NoNetText;
	public SpriteText m_FinishPanelTaskRewardNumText;

    public DateTime m_TimeNow;    //当前时间  
	public DateTime m_TimeLast;   //进入后台时的当前时间  

	private TimeSpan m_TimeSpan;  //时间差  
	      
    //网络任务时间
	private bool m_IsGetNetTimeOver=false;
	private float timeUnity;     //游戏开始到中途记录的时间  

	/// <summary>
	/// Each row is a distance and a reward; a stored TaskID selects a row, so IDs must stay within
	/// 0 to 3.
	/// </summary>
	private int[,] m_TasksAndRewards = new int[,]{
		{2000, 2},         	 // first
		{3000, 3},          // second
		{4000, 5},           // third
		{5000, 6}          // four
	};

	private void GetTask()
	{
		
		
		//获得任务的随机数
		int TaskID = UnityEngine.Random.Range(0, m_TasksAndRewards.GetLength(0));
		m_TaskDistance = m_TasksAndRewards[TaskID,0];
		m_TaskDistanceText.Text = m_TaskDistance.ToString ();//得到任务距离
		m_TaskRewardNum = m_TasksAndRewards[TaskID,1];
		m_TaskRewardNumText.Text = "x" + m_TaskRewardNum.ToString();//得到奖励


		// Saved so Start can show the same task after a restart.
		PlayerPrefs.SetInt("TaskID",TaskID);


		PlayerPrefs.SetInt("TaskFinishToday", 0);//当天没完成


		// Sets the challenge state to 0 and refreshes the UI; a failed time fetch sets -1 instead.
		GameUIController.m_pIns.m_IsChallengeStart = 0;
        GameUIController.m_pIns.TaskState();
		
	}
	
	public static TaskSystem  m_pIns=null; 

	//单例的全局访问
	void Awake()
	{ 	
		
		m_pIns= this;
	}

    //获得上次时间
	void GetLastTime()
	{   
		// "01/01/0001" is the default used when no key exists; the first run stores today's date
		// at midnight.
		string LastTime = PlayerPrefs.GetString ("LastTaskTime", "01/01/0001");       
		if (LastTime == "01/01/0001")
		{
			
				PlayerPrefs.SetString("LastTaskTime",DateTime.Now.Date.ToString());
				m_TimeLast = DateTime.Now.Date;
		}
		else
		{
				// Parsed with the current culture, matching the DateTime.ToString that wrote the
				// value.
				m_TimeLast =  Convert.ToDateTime (LastTime); 
		}
		
	}

	void Start () 
	{  	
	
		int TaskId = PlayerPrefs.GetInt("TaskID",-1);

		GetLastTime ();
		//判断当任务时间内
		if(m_TimeNow.Subtract (m_TimeLast).TotalHours < Common.TIMESPAWN_TASKTIME)    
		{ 

			if( TaskId!=-1 )             //玩家已领取任务		
			{
				m_TaskDistance = m_TasksAndRewards[TaskId,0];
				m_TaskDistanceText.Text = m_TaskDistance.ToString ();       //得到任务距离
				
				m_TaskRewardNum = m_TasksAndRewards[TaskId,1];
				m_TaskRewardNumText.Text = "x" + m_TaskRewardNum.ToString ();//得到奖励

			}
			else //            第一次先领取任务
			{
				SetLastTime();
				GetTask();
			} 
		} 
		else                                          //第二天去领取新任务
		{
			
            SetLastTime();
			GetTask ();
		}

		//获得网络时间
		StartCoroutine("GetWebTime");
	}


	//获取网络时间
	IEnumerator GetWebTime()
	{
		
		WWW www = new WWW(Common.TIME_SERVER_URL);
		
		while(!www.isDone)
		{
			// Yielding the WWW suspends the coroutine until the download finishes.
			yield return www;
		}
		if(www.error == null)
		{
			m_TimeNow = GetCurrentDateTime(www);		
			m_IsGetNetTimeOver = true;
			
			m_NoNetText.Text = string.Empty;
		}
		else
		{
			// On failure the flag stays false, so Update never runs the countdown.
			m_NoNetText.Text = "Network is unavailable";
						
			GameUIController.m_pIns.m_IsChallengeStart = -1;
        	GameUIController.m_pIns.TaskState();
			m_IsGetNetTimeOver = false;
		}
		
		www = null;
		
		// Anchors the one-second clock that Update advances.
		timeUnity = Time.time;

	}
	
	//获得网络时间
	public DateTime GetCurrentDateTime(WWW www)
	{
		string timeString = GetCurrentDateTimeString(www);
		return StringToDateTime(timeString);
	}
	
    //获得网络时间的字符串
	public string GetCurrentDateTimeString(WWW www)
	{
		
		JSONObject j= new JSONObject(www.text);
		
		//时间定义
		string year0 = string.Empty;
		string mon0 = string.Empty;
		string day0 = string.Empty;
		string hour0 = string.Empty;
		string min0 = string.Empty;
		string sec0 = string.Empty; ;
		
		string currentTime = string.Empty;
		
		// The string is rebuilt after each entry, so the result holds the last value seen for each
		// field, or an empty part if a field never appears.
		for (int i = 0; i < j.list.Count; i++) 
		{
			JSONObject ct = ((JSONObject)j.list[i]);

			if (ct.HasField("Year"))
			{
				// The JSON string's ToString keeps its quotes, which are stripped here.
				year0 =  ct.GetField("Year").ToString();
				year0 = year0.Replace("\"", string.Empty);
			}  
			if (ct.HasField("Month"))
			{
				mon0 = ct.GetField("Month").ToString();
				mon0 = mon0.Replace("\"", string.Empty);
			} 
			if (ct.HasField("Day"))
			{
				day0 = ct.GetField("Day").ToString();
				day0 = day0.Replace("\"", string.Empty);
			}
			if (ct.HasField("Hour"))
			{
				hour0 = ct.GetField("Hour").ToString();
				hour0 = hour0.Replace("\"", string.Empty);
			}  
			if (ct.HasField("Min"))
			{
				min0 =  ct.GetField("Min").ToString();
				min0 =  min0.Replace("\"", string.Empty);
			}
			if (ct.HasField("Sec"))
			{
				sec0 = ct.GetField("Sec").ToString();
				sec0 = sec0.Replace("\"", string.Empty);
			}  
			// The fields are joined as month/day/year h:m:s and parsed month-first, whatever the
			// device's locale.
			currentTime = mon0 + "/" + day0 + "/" + year0 + " " + hour0 + ":" + min0 + ":" + sec0;
			
		}

		return currentTime;
				
	}
	
	//时间格式转换
	public DateTime StringToDateTime(string dateTimeString)
	{
		// Invariant culture reads the month first, which matches the order built above.
		DateTime dateTime = Convert.ToDateTime(dateTimeString, System.Globalization.CultureInfo.InvariantCulture);
		return dateTime;
	}
	
	//退出后台后调用
	void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			if(!FatigueValueControl.m_pIns.m_IsGetNetTimeOver)
				return;
			// Moves the clock forward by the server-time gap between going to the background and
			// coming back.
			m_TimeNow  = m_TimeNow.AddSeconds(FatigueValueControl.m_pIns.m_ReenterGameServerTime.Subtract(Convert.ToDateTime(PlayerPrefs.GetString("EnterBackStageServerTime"))).TotalSeconds);
		}
	}
	
	
	void Update()
	{
		
		
		if(!m_IsGetNetTimeOver || !FatigueValueControl.m_pIns.m_IsGetNetTimeOver)
			return;

		GetLastTime ();
		
		//1s
		if(Time.time > timeUnity + 1f)
		{
			timeUnity += 1f;
			m_TimeNow = m_TimeNow.AddSeconds(1.0);//1s
		}
		//时间差
		m_TimeSpan = m_TimeNow.Subtract (m_TimeLast); 

		//如果时间差少于任务时长，继续  
		if (m_TimeSpan.TotalHours < Common.TIMESPAWN_TASKTIME)
		{	   

			string TimeHourCountDown = string.Empty;
			string TimeMinCountDown = string.Empty;
			string TimeSecCountDown = string.Empty;
						
			//小时
			float TimeHourTemp = Common.TIMESPAWN_TASKTIME-m_TimeSpan.Hours-1f;
			if( TimeHourTemp < 10 )
			{
				TimeHourCountDown = "0" + TimeHourTemp;
			}
			else
			{
				TimeHourCountDown = TimeHourTemp.ToString();
			}
			
			//分
			float TimeMinTemp = 60 - m_TimeSpan.Minutes-1;			
			if(TimeMinTemp < 10 )
			{
				TimeMinCountDown = "0" + TimeMinTemp;
			}
			else
			{
				TimeMinCountDown = TimeMinTemp.ToString();
			}
			
			//秒
			float TimeSecTemp = 60 - m_TimeSpan.Seconds-1;													
			if(TimeSecTemp < 10 )
			{
				TimeSecCountDown = "0" + TimeSecTemp;
			}
			else
			{
				TimeSecCountDown = TimeSecTemp.ToString();
			}	
			
			//00:00:00
			if(TimeHourTemp < 0)
			{
				TimeHourCountDown = "00";
				TimeMinCountDown = "00";
				TimeSecCountDown = "00";
			}
				
			string TaskTimeCountDown = TimeHourCountDown + ":" + TimeMinCountDown + ":" + TimeSecCountDown;
			m_TaskTimeCountDownText.Text = TaskTimeCountDown;
		}
		else
		{

			// When the period is over, a new one starts at today's date and a new task is drawn.
			SetLastTime();
			GetTask();

		}
	}
	
    //设置上次时间
	void SetLastTime()
	{
		// Date truncates to midnight, so periods start on calendar-day boundaries.
		m_TimeLast = m_TimeNow.Date;       //先得到日期
		PlayerPrefs.SetString("LastTaskTime",m_TimeLast.ToString());
	}
	
	public GameObject m_RuneIcon;
	
	public void TaskRewardAnimPlay()
	{
		
		Transform trans = m_RuneIcon.transform;
		// Position and scale are reset so that each replay of the one-shot reward animation starts
		// from the same pose.
		trans.localPosition = new Vector3(-32f,981f,-15f);
		
		trans.localScale = new Vector3(1f,1f,1f);
			
		m_RuneIcon.active = true;
		
		m_RuneIcon.animation.wrapMode = WrapMode.Once;
		m_RuneIcon.animation.Play("ChallengeRewardAnim");
	}
}
