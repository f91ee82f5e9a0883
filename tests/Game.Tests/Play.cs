using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does (title level, then "game") and plays it.</summary>
public static class Play
{
	public static GameUIController UI { get { return GameUIController.m_pIns; } }
	public static string Panel { get { return UI.m_PanelManager.CurrentPanel.name; } }

	/// <summary>The title level of a fresh start, on a seeded profile with these prefs changed.</summary>
	public static void Load(params object[] prefs)
	{
		Engine.Log = TextWriter.Null;
		GameScene.Start(null);
		if (prefs.Length > 0) ProfileManager.GetSingleton().Init();
		for (int i = 0; i + 1 < prefs.Length; i += 2)
		{
			if (prefs[i + 1] is string) PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
			else PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
		}
	}

	/// <summary>Load, then the game level loads and starts.</summary>
	public static void Start(params object[] prefs)
	{
		Load(prefs);
		Host.Frames(2);
	}

	/// <summary>A started run without the tutorial, the hero on the first road.</summary>
	public static void StartRun(params object[] prefs)
	{
		object[] all = new object[prefs.Length + 4];
		new object[] { "SETTING_TUTORIAL", 0, "PlayerName", "Tester" }.CopyTo(all, 0);
		prefs.CopyTo(all, 4);
		Start(all);
		Host.Wait(1.0f);
		Host.Press("_invoke_BeforeStartGame");
		Host.Wait(1.0f);
	}

	public static void NoErrors()
	{
		Assert.True(Engine.ExceptionCount == 0, Engine.LastException == null ? "" : Engine.LastException.ToString());
	}
}
