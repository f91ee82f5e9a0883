/*
 * Fetches a date from a time server once at startup and exposes it through a scene-persistent
 * singleton. The Start coroutine downloads the server response, turns its JSON Year, Month and Day
 * fields into a month/day/year string, and parses that into m_currentDateTime. Callers should poll
 * m_getInternetOver and then read m_getInternetTimeResult. Update caps the wait at 30 seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;

public class DailyTime : MonoBehaviour {

	public static DailyTime m_pIns;
	public DateTime m_currentDateTime;

	public WWW www;
	/// <summary>
	/// 0 while pending, 1 when m_currentDateTime holds a usable date, -1 on a request error or
	/// timeout.
	/// </summary>
	public int m_getInternetTimeResult;
	public bool m_getInternetOver;

	public bool m_bDebug;//開啟分數刷新測試


	private float m_CurrentTimeOut = 0f;

	void Awake()
	{
		m_pIns = this;

		// Keeps this object, and the m_pIns reference, alive across scene loads.
		DontDestroyOnLoad (this);

		m_getInternetTimeResult = 0;
		m_getInternetOver = false;
	}

	IEnumerator Start()
	{
		
		www = new WWW (Common.TIME_SERVER_URL);

		while (!www.isDone)
		{
			yield return www;
		}

		if (www.error == null)
		{
			//向伺服器要日期時間

			m_currentDateTime = GetCurrentDateTime(www);
            

            
            if (m_bDebug)
			{
                // Debug mode swaps the server date for the local date, with the time cut to
                // midnight by the short-date round trip.
                m_currentDateTime = DateTime.Parse(DateTime.Now.ToShortDateString());
            }
            
            m_getInternetTimeResult = 1;
			m_getInternetOver = true;
		}
		else
		{
			Debug.Log("Read time error"); 
			

			if (m_bDebug)
			{
				m_getInternetTimeResult = 1;
				m_currentDateTime = DateTime.Now;
			}
			else
			{
				m_getInternetTimeResult = -1;
			}

			m_getInternetOver = true;

		}
	}


	void Update()
	{
		

		if (!m_getInternetOver)
		{
			m_CurrentTimeOut = m_CurrentTimeOut + Time.deltaTime;

			// Only counts while no result has arrived; after 30 seconds the result is set to -1
			// and the wait ends.
			if (m_CurrentTimeOut >= 30f)
			{
				m_CurrentTimeOut = 0f;
				Debug.Log("DailyTime request TimeOut");
				m_getInternetTimeResult = -1;
				m_getInternetOver = true;
			}
		}

	}

	public DateTime GetCurrentDateTime(WWW www)
	{
		//取得日期以字串方式輸出：MM/DD/YYYY
		string DateTimeString = GetCurrentDateTimeString(www);
		//將字串的伺服器日期時間整理成C#的DateTime型式
		return StringToDateTime(DateTimeString);
	}

	public string GetCurrentDateTimeString(WWW www)
	{
		JSONObject j = new JSONObject(www.text);

		string YearString = string.Empty;
		string MonthString = string.Empty;
		string DayString = string.Empty;

		string DateString = string.Empty;

		// Later list entries overwrite earlier fields, and the string is rebuilt after each entry,
		// so the last values found win.
		for (var i = 0; i < j.list.Count; i++)
		{
			JSONObject ji = (JSONObject)j.list[i];
			if(ji.HasField("Year"))
			{
				YearString = ji.GetField("Year").ToString();
				//將字串的前後 " 移除
				YearString = YearString.Replace( "\"", string.Empty );
			}
			if (ji.HasField("Month"))
			{
				MonthString = ji.GetField("Month").ToString();
				//將字串的前後 " 移除
				MonthString = MonthString.Replace( "\"", string.Empty );
			}
			if(ji.HasField("Day"))
			{
				DayString = ji.GetField("Day").ToString();
				//將字串的前後 " 移除
				DayString = DayString.Replace( "\"", string.Empty );
			}

			DateString = MonthString + "/" + DayString + "/" + YearString;
		}

		return DateString;
	}

	/// <summary>
	/// 线上时间字符串转化为DateTime
	/// </summary>
	/// <param name="dateTimeString">"MM/dd/yyyy"格式</param>
	/// <returns></returns>
	public DateTime StringToDateTime(string dateTimeString)
	{
		// The invariant culture reads the first part as the month, which matches the order built
		// above.
		return System.Convert.ToDateTime (dateTimeString, CultureInfo.InvariantCulture);
	}

}
