/*
 * Drives the game's menu services through the test harness: each test boots a saved player into
 * the menu with Game.Boot, scripts taps, keys, pauses and sent messages with Game.Do, then checks
 * the screen text, the log, saved prefs and the scene's session stats. Sound and language results
 * are checked again after a fresh boot from the same prefs, so what is saved is tested across
 * restarts. Online steps run inside an Online scope and wait on Online.Wait before the services
 * buttons are tapped.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	static Core_SesStatControlSc SSC => Game.Get<Core_SesStatControlSc>("SceneControl");
	/// <summary>
	/// GetStr returns the key itself when no text exists for it, as NO_SUCH_TEXT and CLEAR_ID show
	/// below.
	/// </summary>
	static LocalizationController Texts => Singleton<LocalizationController>.Instance;

	// A player who has seen the intro, started in the menu.
	static void Menu(string prefs = null, float seconds = 6f)
	{
		// With no prefs a default save from Game.Saved() is used; seconds is how long the boot
		// runs before the test acts, so a short value checks what happens early.
		Game.Boot(prefs ?? Game.Saved(), seconds);
	}

	[Fact]
	public void SoundAndMusicSwitchesAreSavedAndFollowedOnTheNextStart()
	{
		Menu();
		Game.Do("tap Btn_Score", "wait 0.5");
		Assert.True(Sound.MusicSource.isPlaying);
		Assert.True(Game.Get<AudioSource>("Main Camera").isPlaying);
		Assert.True(Game.Get<AudioSource>("WaterFall").enabled);
		// Escape leaves the score view before the character menu opens; the last tab tap runs
		// after the switches are saved.
		Game.Do("key Escape", "tap Btn_CharMenu", "wait 1", "tap MusicBtn", "tap SoundBtn", "wait 2", "tap Tab_Abilities", "wait 0.2");
		Assert.Equal(0, PlayerPrefs.GetInt("MusicActive"));
		Assert.Equal(0, PlayerPrefs.GetInt("SounActive"));
		Assert.False(Sound.MusicSource.isPlaying);
		Assert.False(Game.Get<AudioSource>("Main Camera").isPlaying);
		Assert.False(Game.Get<AudioSource>("WaterFall").enabled);
		Game.NoExceptions();

		// Rebooting from Game.Prefs shows both switches stayed off; then only music is turned back
		// on.
		Game.Do("quit");
		Menu(Game.Prefs);
		Assert.False(Sound.MusicActive || Sound.SounActive || Sound.MusicSource.isPlaying);
		Game.Do("tap Btn_CharMenu", "wait 1", "tap MusicBtn", "wait 0.5");
		Assert.True(Sound.MusicActive && Sound.MusicSource.isPlaying);
		Game.NoExceptions();
	}

	[Fact]
	public void TextsComeFromTheSystemLanguagesFileOrTheDefaultOneAndSoDoTheNotificationsAndPromo()
	{
		try
		{
			// The system language is shared by every test, so the finally block puts English back.
			Application.systemLanguage = SystemLanguage.French;
			Menu(null, 1f);
			string[] lines = File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "Localization/Localization.xml"));
			// The expected count comes from the file itself: lines of at least three characters
			// not starting with '/'.
			Assert.Contains("LocalizationController: " + lines.Count(l => l.Length >= 3 && l[0] != '/') + " lines loaded", Game.Log);
			Assert.Equal("Lv", Texts.GetStr("LV_ID"));
			Assert.Equal("NO_SUCH_TEXT", Texts.GetStr("NO_SUCH_TEXT"));
			Assert.Equal("Level 2!\nNew rituals are waiting.", Texts.GetStr("POPUP_1"));
			// Each of the three notification texts is scheduled in the loaded language.
			for (int i = 1; i <= 3; i++)
				Assert.Contains("SetRandomNotification(\"" + Texts.GetStr("NOTIFY_" + i) + "\")", Game.Log);
			Assert.Contains("SheduleOnLockNotification(\"Spirit Run\"", Game.Log);
			Game.NoExceptions();

			Application.systemLanguage = SystemLanguage.German;
			Menu(null, 6f);
			Assert.Equal("St.", Texts.GetStr("LV_ID"));
			// CLEAR_ID falls back to its key under German.
			Assert.Equal("CLEAR_ID", Texts.GetStr("CLEAR_ID"));
			Assert.Equal("Placeholder German", Texts.GetLocalFont(Game.Get<TextMesh>("LevelText").font).name);
			Assert.Contains("SetRandomNotification(\"Dein Tier wartet auf dich.\")", Game.Log);
			// Split length minus one counts occurrences: exactly two random notifications are
			// scheduled under German.
			Assert.Equal(2, Game.Log.Split("SetRandomNotification").Length - 1);
			Game.Do("tap CrossPromoBtn", "wait 1");
			Assert.Contains("Canvas/Title: Probier Spirit Run Online!", Game.Screen());
			Assert.Equal(0.8f, GameObject.Find("Title").transform.localScale.x, 3);
			Game.Do("tap DownloadBtn", "wait 2");
			Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.torritix.spiritrunonline", Game.Log);
			Assert.Contains("[Analytics] CrossPromoStartScreen promoName=SpiritRunOnline, isPressed=Y", Game.Log);
			Assert.True(GameObject.Find("CrossPromoBtn").GetComponent<UnityEngine.UI.Button>().enabled);
			// Opening the promo pays no gems.
			Assert.Equal(0, SSC.Cur_Gems.GetValue());
			Game.NoExceptions();
		}
		finally
		{
			Application.systemLanguage = SystemLanguage.English;
		}
	}

	[Fact]
	public void AWatchedVideoGives500SoulsOnceTheRatePopupOpensTheStoreAndEscapeQuits()
	{
		Menu();
		Game.Do("tap Btn_FreeSouls", "wait 5");
		// The video's 500 souls are both in the session stats and saved under Player_Souls.
		Assert.Equal(500, SSC.Cur_Souls.GetValue());
		Assert.Contains("PopUpMesh_RecivedGiftSoul(Clone)/Pop_Text2: 500 Souls", Game.Screen());
		Assert.Equal(500, IntEnc.DeSerializeFromStr("Player_Souls", 0).GetValue());
		// The gift popup is closed, then the rate popup's first button opens the store page.
		Game.Do("tap Pop_Btn", "wait 1", "tap RateBtn", "wait 1", "tap Btn_1", "wait 1");
		Assert.Contains("OpenURL: market://details?id=com.EllebexGames.SpiritRun", Game.Log);
		// The kids promotion: closed at its first showing; the second (the reward variant) opens the store page and pays 2 gems,
		// once: the player has been to the game, so the third showing is the free variant. Its gems' popup, due while a gift's
		// popup is open, comes after it with its own text.
		Game.Do("tap KidsPromoBtn", "wait 1", "tap KidsCloseBtn", "wait 1", "tap KidsPromoBtn", "wait 1", "tap KidsOpenGameBtn", "wait 0.1");
		// The gift is sent while the promotion's gem popup is due, so the gift popup shows first.
		Game.Do("send InAppControl inBroadcast_ReciveGift_Souls 300", "wait 1");
		Assert.Contains("PopUpMesh_RecivedGiftSoul(Clone)/Pop_Text2: 300 Souls", Game.Screen());
		Game.Do("tap Pop_Btn", "wait 1");
		Assert.Contains("PopUpMesh_RecivedGiftGem(Clone)/Pop_Text2: 2 Gems", Game.Screen());
		Game.Do("tap Pop_Btn", "wait 1");
		Game.Do("tap KidsPromoBtn", "wait 1", "tap KidsOpenGameBtn", "wait 2");
		// Two store openings but still 2 gems: the third showing paid nothing.
		Assert.Equal(2, Game.Log.Split("OpenURL: https://play.google.com/store/apps/details?id=com.torritix.creatureseekers").Length - 1);
		Assert.Equal(2, SSC.Cur_Gems.GetValue());
		// Escape in the menu opens the quit popup; its first button requests the quit.
		Game.Do("key Escape", "wait 1");
		Assert.Contains("popup: PopUp_19", Game.Screen());
		Game.Do("tap Btn_1");
		Assert.True(Application.isQuitRequested);
		Game.NoExceptions();
	}

	[Fact]
	public void TheFacebookLikeGivesAGemOnlyWhenThePlayerStaysAwaySevenSeconds()
	{
		Menu();
		// The button is disabled at first.
		Assert.False(GameObject.Find("FacebookLikeBtn").GetComponent<UnityEngine.UI.Button>().enabled);
		// The button shows from the challenges of difficulty 3, which the level-up to level 4 builds (Core_LevelControlSc).
		Singleton<ChallengeController>.Instance.RestartData(5);
		// One second away is too short: the page counts as not liked and no gem is paid.
		Game.Do("wait 1.5", "tap FacebookLikeBtn", "pause 1", "wait 0.5");
		Assert.Contains("https://www.facebook.com/torritix", Game.Log);
		Assert.Contains("Pop_Text: The page was not liked.", Game.Screen());
		Assert.Equal(0, SSC.Cur_Gems.GetValue());
		// Seven seconds away pays one gem and removes the button.
		Game.Do("tap Pop_Btn", "wait 1", "tap FacebookLikeBtn", "pause 7", "wait 0.5");
		Assert.Contains("Pop_Text: Thanks for liking our page!", Game.Screen());
		Assert.Equal(1, SSC.Cur_Gems.GetValue());
		Assert.Null(GameObject.Find("FacebookLikeBtn"));
		Game.NoExceptions();
	}

	[Fact]
	public void PlayServicesButtonsAskForConnectionThenSignInThenOpenTheirPages()
	{
		Menu();
		Game.Do("tap Btn_Leaderboards", "wait 0.5");
		// Offline, a services button only shows the connection popup.
		Assert.Contains("popup: PopUp_5", Game.Screen());
		using (new Online())
		{
			Menu(Game.Prefs, 0.5f);
			Online.Wait();
				// Online but not signed in, each button shows the sign-in popup.
				foreach (string b in new[] { "Btn_Leaderboards", "Btn_Achievements", "Btn_GiftBox", "Btn_Quests", "Btn_Gift" })
			{
				Game.Do("tap " + b, "wait 0.5");
						Assert.Contains("popup: PopUp_15", Game.Screen());
				Game.Do("tap Pop_Btn", "wait 1");
			}
			// Signing in goes through the first button of that popup.
			Game.Do("tap Btn_PlayServices", "wait 0.5", "tap PopUp_13(Clone)/Btn_1", "wait 1");
			Game.Do("tap Btn_Leaderboards", "tap Btn_Achievements", "tap Btn_GiftBox", "tap Btn_Quests");
			foreach (string asked in new[] { "leaderboards", "achievements", "gift box", "quests" })
				Assert.Contains("[PlayGames] show " + asked + "\n", Game.Log.Replace("\r", ""));
			// The device's Java side reaches only the game's receivers for it: no purchase is consumed, no gems are set.
			Game.Do("send InAppControl CunsumeInApp 0", "send InAppControl UpdateSSGems 1000", "wait 0.5");
			Assert.Equal(0, SSC.Cur_Gems.GetValue());
			// The received souls popup must be closed before the gift button is tapped.
			Game.Do("send InAppControl inBroadcast_ReciveGift_Souls 700", "wait 0.5", "tap Pop_Btn", "wait 1");
			Assert.Equal(700, SSC.Cur_Souls.GetValue());
			Game.Do("tap Btn_Gift", "wait 0.5", "tap Btn_0", "wait 1");
			Assert.Contains("[PlayGames] send gift of 500 souls", Game.Log);
			// The quest reward payload is sent as it stands; the popup names what it paid.
			Game.Do("send InAppControl ProcessQuestReward bG9s", "wait 0.5");
			Assert.Contains("PopUpMesh_QuestReward(Clone)/Pop_Text2: 500 souls and 3 gems", Game.Screen());
			// Signing out through the other popup makes quests ask for sign-in again.
			Game.Do("tap Pop_Btn", "wait 1", "tap Btn_PlayServices", "wait 0.5", "tap PopUp_14(Clone)/Btn_1", "wait 1", "tap Btn_Quests", "wait 0.5");
			Assert.Contains("popup: PopUp_15", Game.Screen());
			Game.NoExceptions();
		}
	}
}
