// Stand-ins for outside services that are not rebuilt here: the PG high-score service and its
// sign-in (in memory, answering through the game's callback methods), PGAdvertise (no ads),
// FlurryManager (analytics: logs the event), IABAndroid (billing: always answers unpaid) and
// TapjoyPlugin (offer wall: shows nothing, pays nothing).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum HS_MODE { HS_MODE_SINGLERUN, HS_MODE_TOTALRUN }

public class PGHighScoreBinding
{
	public static PGHighScoreBinding sharedInstance = new PGHighScoreBinding();
	/// <summary>The object whose scripts get the callbacks (the host hands it over).</summary>
	public GameObject m_Listener;
	internal readonly HashSet<string> m_Names = new HashSet<string>();
	internal readonly Dictionary<int, Dictionary<string, int>> m_Scores = new Dictionary<int, Dictionary<string, int>>();

	public int getModeID(HS_MODE mode) { return (int)mode + 1; }

	public IEnumerator autoCreatePlayerName()
	{
		yield return null;
		string name = "Player" + (m_Names.Count + 1);
		m_Names.Add(name);
		Answer("AutoAddPlayerSuccess", name);
	}

	public IEnumerator modifyPlayerName(string oldName, string newName)
	{
		yield return null;
		if (m_Names.Contains(newName))
		{
			Answer("AddPlayerAlreadyExists", newName);
			yield break;
		}
		m_Names.Remove(oldName);
		m_Names.Add(newName);
		foreach (Dictionary<string, int> mode in m_Scores.Values)
		{
			int score;
			if (mode.TryGetValue(oldName, out score)) { mode.Remove(oldName); mode[newName] = score; }
		}
		Answer("ModifyPlayerNameSuccess", "");
	}

	public IEnumerator postPlayerScore(string name, string score, int modeId)
	{
		yield return null;
		if (!m_Scores.ContainsKey(modeId)) m_Scores[modeId] = new Dictionary<string, int>();
		m_Scores[modeId][name] = int.Parse(score);
	}

	void Answer(string method, string arg)
	{
		if (m_Listener != null) m_Listener.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>The rank list view: loads the players of a mode ordered by score.</summary>
public class PGHighscoreViewController : MonoBehaviour
{
	public List<string> m_Rows = new List<string>();

	public IEnumerator LoadAllScoreInfo(string playerName, int singleRunScore, int totalRunScore, HS_MODE mode)
	{
		yield return null;
		m_Rows.Clear();
		Dictionary<string, int> scores;
		if (!PGHighScoreBinding.sharedInstance.m_Scores.TryGetValue(PGHighScoreBinding.sharedInstance.getModeID(mode), out scores)) yield break;
		List<KeyValuePair<string, int>> sorted = new List<KeyValuePair<string, int>>(scores);
		sorted.Sort((a, b) => b.Value.CompareTo(a.Value));
		for (int i = 0; i < sorted.Count; i++) m_Rows.Add((i + 1) + ". " + sorted[i].Key + " " + sorted[i].Value);
	}
}

public class PGAdvertise
{
	public static PGAdvertise sharedInstance = new PGAdvertise();
	public bool IsShowing() { return false; }
}

public class FlurryManager
{
	public static FlurryManager m_pIns = new FlurryManager();
	public void LogEvent(string name) { Debug.Log("Flurry: " + name); }
	public void LogEventWithParameters(string name, Dictionary<string, string> parameters)
	{
		List<string> p = new List<string>();
		foreach (KeyValuePair<string, string> kv in parameters) p.Add(kv.Key + "=" + kv.Value);
		Debug.Log("Flurry: " + name + " " + string.Join(", ", p));
	}
	public void LogOnEndSession() { Debug.Log("Flurry: end session"); }
}

/// <summary>Billing: no purchase is ever paid here; the store answers "cancelled" on the next frame.</summary>
public static class IABAndroid
{
	/// <summary>The object the store's answers are sent to (the host hands it over).</summary>
	public static GameObject callbackObject;

	public static void purchaseProduct(string productId)
	{
		Debug.Log("IABAndroid: purchase " + productId + " (not paid)");
		GameObject runner = new GameObject("IABAndroid");
		runner.AddComponent<PluginRunner>().StartCoroutine(AnswerUnpaid(runner));
	}

	static IEnumerator AnswerUnpaid(GameObject runner)
	{
		yield return null;
		if (callbackObject != null) callbackObject.SendMessage("callback_IAPPurchaseFailed0", null, SendMessageOptions.DontRequireReceiver);
		Object.Destroy(runner);
	}
}

public class PluginRunner : MonoBehaviour { }

public static class TapjoyPlugin
{
	public static void ShowOffers() { Debug.Log("Tapjoy: offer wall (nothing to show here)"); }
}
