/*
 * xUnit tests of the menus reached from the start screen: options, music and sound, player names
 * and scores, purchases and the saved profile. Play.Start or Play.StartRun seeds the profile with
 * key and value pairs, Host.Press calls a named UI handler, and the asserts read Play.Panel,
 * Play.UI fields, the audio controllers and PlayerPrefs. The profile test hands GameScene.Start a
 * temporary file and starts twice, so it checks that what one session writes is there in the next.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class OptionTests
{
	[Fact]
	public void OptionsSwitchMusicAndSoundSaveTheSensitivityAndDeleteTheProfile()
	{
		Play.Start("PlayerName", "Tester", "TOTAL_MONEY", 900, "ROLE2", 1);
		Host.Press("_invoke_Option");
		Assert.Equal("OptionPanel", Play.Panel);
		// Each switch acts at once: its setting is stored as 0, and the music source and the first
		// sound source are muted.
		Host.Press("_invoke_DisableMusic");
		Host.Press("_invoke_DisableSound");
		Assert.Equal(0, PlayerPrefs.GetInt("SETTING_MUSIC"));
		Assert.Equal(0, PlayerPrefs.GetInt("SETTING_SOUND"));
		Assert.True(MusicController.m_pIns.m_Source.mute);
		Assert.True(SoundController.m_pIns.m_Sources[0].mute);

		// The slider value reaches m_SensitivityRate at once and is found in the profile after
		// Gear leaves the panel.
		Host.Command("slide m_SensitivityBar 0.9", TextWriter.Null);
		Assert.Equal(0.9f, Play.UI.m_SensitivityRate);
		Host.Press("_invoke_Gear");
		Assert.Equal("InitPanel", Play.Panel);
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("SETTING_SENSITIVITY"));

		Host.Press("_invoke_EnableMusic");
		Assert.False(MusicController.m_pIns.m_Source.mute);

		// Deletion zeroes the money and the role unlock, sets SETTING_SOUND back to 1 although it
		// was switched off above, resets the sensitivity to 0.5 and updates the shop labels. The
		// -1 defaults show that the keys hold 0 rather than being gone.
		Host.Press("_invoke_DeleteProfile");
		Assert.Equal(0, PlayerPrefs.GetInt("TOTAL_MONEY", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("ROLE2", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("SETTING_SOUND"));
		Assert.Equal(0, Play.UI.TotalMoney);
		Assert.Equal("0", Play.UI.m_ShopMoney.Text);
		Assert.False(Play.UI.UnlockRole2);
		Assert.True(Play.UI.m_BtnHeroUnlock[1].renderer.enabled);
		Assert.Equal(0.5f, Play.UI.m_SensitivityRate);
		// With no money, the first item upgrade buys nothing: the magnet level and the money both
		// stay 0.
		Host.Press("_invoke_item_upgrade1");
		Assert.Equal(0, PlayerPrefs.GetInt("ITEM_Magnet"));
		Assert.Equal(0, PlayerPrefs.GetInt("TOTAL_MONEY"));
		// a restart keeps what is won after the deletion
		PlayerPrefs.SetInt("TOTAL_MONEY", 700);
		ProfileManager.GetSingleton().Init();
		Assert.Equal(700, PlayerPrefs.GetInt("TOTAL_MONEY"));
		Play.NoErrors();
	}

	[Fact]
	public void NamedSoundsAndIndexedMusicPlayPauseWithFocusAndFollowTheOptions()
	{
		Play.StartRun("SETTING_SOUND", 0);
		AudioSource music = MusicController.m_pIns.m_Source;
		Assert.Equal(GameScene.Musics[(int)Common.MUSIC_TYPE.INGAME_SOUND], music.clip.name);
		Assert.True(music.isPlaying);
		// The first sound source is muted, yet the jump sound below still counts as playing, since
		// mute does not stop a source.
		Assert.True(SoundController.m_pIns.m_Sources[0].mute);

		Host.Swipe("up");
		Assert.Contains(SoundController.m_pIns.m_Sources, s => s.isPlaying && s.clip.name == "Hero1_Jump");
		// With focus off, the music's time must not move for a second. With focus back on, it
		// advances again.
		Host.Command("focus off", TextWriter.Null);
		float t = music.time;
		Host.Wait(1);
		Assert.Equal(t, music.time);
		Host.Command("focus on", TextWriter.Null);
		Host.Wait(1);
		Assert.True(music.time > t);

		Host.Press("_invoke_Gear");
		Assert.Equal("InitPanel", Play.Panel);
		Assert.Equal(GameScene.Musics[(int)Common.MUSIC_TYPE.READY], music.clip.name);
		Play.NoErrors();
	}
}

public class LeaderboardTests
{
	[Fact]
	public void ThePlayerNameCanBeChangedScoresArePostedAndTheRankPanelListsThem()
	{
		Play.Start();
		Host.Wait(1);
		Assert.Equal("Player1", Play.UI.m_PlayerName);
		// The second argument is the new name. After 0.2 seconds it must be stored, and the
		// success text and the edit field must show it.
		Host.Press("ChangePlayerName", "Runner");
		Host.Wait(0.2f);
		Assert.Equal("Runner", PlayerPrefs.GetString("PlayerName"));
		Assert.Equal("Changed successful", Play.UI.m_LoginProcessTipsText.Text);
		Assert.Equal("Runner", Play.UI.m_PlayerNameTextModify.Text);

		Play.StartRun("PlayerName", "Runner");
		// The distance is set by hand before the run ends so there is a score to post. The rank
		// panel must then list one row: the player with SINGLE_HIGHSCORE.
		Play.UI.m_Distance = 300;
		Play.EndRun();
		Host.Wait(2);
		Host.Press("_invoke_Gear");
		Host.Press("_invoke_ShowHighScorePanel");
		Assert.Equal("RankPanel", Play.Panel);
		Host.Wait(0.2f);
		Assert.Equal(new[] { "1. Runner " + PlayerPrefs.GetInt("SINGLE_HIGHSCORE") }, Play.UI.m_HighScoreViewController.m_Rows.ToArray());
		Host.Press("_invoke_Gear");
		Assert.Equal("InitPanel", Play.Panel);
		Play.NoErrors();
	}

	[Fact]
	public void ANameTakenByAnotherPlayerIsRefused()
	{
		Play.Start();
		Host.Wait(1);
		Host.Press("ChangePlayerName", "Runner");
		Host.Wait(0.2f);
		GameObject listener = PGHighScoreBinding.sharedInstance.m_Listener;
		// m_Listener is detached while autoCreatePlayerName runs and put back afterwards. The name
		// shown must stay Runner.
		PGHighScoreBinding.sharedInstance.m_Listener = null;
		Play.UI.StartCoroutine(PGHighScoreBinding.sharedInstance.autoCreatePlayerName());
		Host.Wait(0.2f);
		PGHighScoreBinding.sharedInstance.m_Listener = listener;
		Assert.Equal("Runner", Play.UI.m_PlayerName);
		Host.Press("ChangePlayerName", "Player2");
		Host.Wait(0.2f);
		// Changing to Player2 is refused with this tip, and the stored name stays Runner.
		Assert.Equal("Player Name Exists.", Play.UI.m_LoginProcessTipsText.Text);
		Assert.Equal("Runner", PlayerPrefs.GetString("PlayerName"));
	}
}

public class PurchaseTests
{
	[Fact]
	public void CoinPurchasesAnswerUnpaidAndTheOfferWallPaysNothing()
	{
		Play.Start("PlayerName", "Tester", "TOTAL_MONEY", 40);
		Host.Press("_invoke_InitOpenIAP");
		Assert.Equal("IAPPanel", Play.Panel);
		Host.Press("_invoke_BuyIAPCoins_Lv1");
		// The IAP mask shows while the purchase runs and is gone two frames later with the money
		// still 40, so no coins arrive.
		Assert.True(Play.UI.m_IAPMask.active);
		Host.Frames(2);
		Assert.False(Play.UI.m_IAPMask.active);
		Assert.Equal(40, Play.UI.TotalMoney);
		Assert.Equal(40, PlayerPrefs.GetInt("TOTAL_MONEY"));

		Host.Press("_invoke_GetFreeCoins");
		// The offer wall shows the re-enter tip and adds nothing over a second. Gear then hides
		// the tip.
		Assert.True(Play.UI.m_ReEnterGameTip.activeSelf);
		Host.Wait(1);
		Assert.Equal(40, Play.UI.TotalMoney);
		Host.Press("_invoke_Gear");
		Assert.False(Play.UI.m_ReEnterGameTip.activeSelf);
		Play.NoErrors();
	}
}

public class ProfileTests
{
	[Fact]
	public void ProgressIsSavedAndReadBackWhenTheGameStartsAgain()
	{
		// A fresh name in the temp folder keeps runs apart, and finally deletes the file even when
		// an assert fails.
		string file = Path.Combine(Path.GetTempPath(), "profile-test-" + System.Guid.NewGuid() + ".prefs");
		try
		{
			Engine.Log = TextWriter.Null;
			GameScene.Start(file);
			ProfileManager.GetSingleton().Init();
			PlayerPrefs.SetInt("TOTAL_MONEY", 12000);
			Host.Frames(2);
			Host.Wait(1);
			Host.Press("_invoke_role2_unlock");
			Host.Press("_invoke_DisableTutorial");
			// quit ends the first session, and the second Start is given the same file.
			Host.Command("quit", TextWriter.Null);

			GameScene.Start(file);
			Host.Frames(2);
			// 12000 less the unlock leaves 2000, so unlocking role 2 cost 10000. The girl hero is
			// selected and the tutorial stays off.
			Assert.Equal(2000, Play.UI.TotalMoney);
			Assert.Equal("2000", Play.UI.m_RecordMoney.Text);
			Assert.True(Play.UI.UnlockRole2);
			Assert.Equal(RoleType.GIRL_HERO, RoleLogic.m_pIns.m_RoleType);
			Assert.False(TutorialManager.m_pIns.m_Enable);
			Assert.Equal("InitPanel", Play.Panel);
			Play.NoErrors();
		}
		finally
		{
			File.Delete(file);
		}
	}
}
