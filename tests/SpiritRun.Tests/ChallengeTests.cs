using System;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
	static Challenge Ch => Singleton<ChallengeController>.Instance.challenge;
	static Core_SesStatControlSc SSC => Game.Get<Core_SesStatControlSc>("SceneControl");
	static int Level => Game.Get<Core_LevelControlSc>("SceneControl").PlayerLevel;
	/// <summary>
	/// This reads the stored encoded value, so it shows what the game saved rather than what the
	/// scene shows.
	/// </summary>
	static int Gems => IntEnc.DeSerializeFromStr("Player_Gems", 0).GetValue();

	// A player who has seen the intro, at this level with these gems; more keys set by the caller; then started.
	static void Boot(int level, int gems, Action more = null)
	{
		string prefs = Game.Saved(level, 0, gems);
		more?.Invoke();
		// Saved has already written its keys. The keys set by more need a second save before the
		// game starts and reads the folder.
		PlayerPrefs.Save();
		Game.Boot(prefs, 6f);
	}

	// A saved task as ChallengeController.Serrialize writes it: template (0 score, 1 distance), per run or not, subtask and its value.
	static void Task(int i, int template, bool perRun, int sub = -1, int subValue = 0)
	{
		SPlayerPrefs.SetInt("ri_listID" + i, template);
		// A limit of 100000 keeps every task unfinished through the test's short runs.
		SPlayerPrefs.SetFloat("ri_limmit" + i, 100000);
		SPlayerPrefs.SetInt("ri_isperSession" + i, perRun ? 1 : 0);
		SPlayerPrefs.SetInt("ri_subID" + i, sub);
		SPlayerPrefs.SetInt("ri_subValue" + i, subValue);
	}

	static void WaitFor(Func<bool> done, int seconds)
	{
		// Each step waits one game second and stops as soon as done holds. The final assert fails
		// the test if the time ran out first.
		for (int i = 0; i < seconds && !done(); i++)
			Game.Do("wait 1");
		Assert.True(done());
	}

	// Two wrong turns end the run; the resurrect window's skip button goes to the menu.
	static void DieAndSkip()
	{
		Game.Do("key Q", "wait 0.5", "key Q", "wait 1.5", "tap Gui_RessurectWindow/Root/BtnEl_3/SkipBtn", "wait 4");
		Assert.False(GameInfo.SessionInProgress);
	}

	[Fact]
	public void TheTutorialFailsOnDeathAndRetriesThenSucceedsScenarioByScenarioToLevel2AndItsGems()
	{
		Boot(1, 0);
		Game.Do("tap StartBtn", "wait 3", "hold A 8");
		Assert.Contains("Tutorial ressurection call", Game.Log);
		Assert.Contains("ScenarioFail", Game.Log);
		Assert.Equal(0, PlayerPrefs.GetInt("Tut_1"));
		Assert.Contains("TutAnims/TutText: Swipe left or right to dodge", Game.Screen());
		// The tutorial fails on the death and retries. Tut_1 becomes 1 only once its scenario
		// passes.
		WaitFor(() => PlayerPrefs.GetInt("Tut_2") == 1, 30);
		Assert.Equal(1, PlayerPrefs.GetInt("Tut_1"));
		Assert.False(Game.Get<Menu_GuiRessurectSc>("Gui_RessurectWindow").MenuActive);
		WaitFor(() => Game.Screen().Contains("MorphSplashText: Tap to release your beast"), 10);
		Assert.Equal(100f, Game.Get<Core_CharacterControllerSc>("CharacterController").Boost);
		Game.Do("tap MorphSplashBtn");
		WaitFor(() => Game.Log.Contains("Tutorial Ended."), 30);
		Game.Do("wait 3");
		string s = Game.Screen();
		Assert.Equal(2, Level);
		Assert.Equal(6, Gems); // the reward and the tutorial's gem pick-up
		Assert.Contains("LevelUpIndi/RewardHeader/LevelRewardText_4: You reached level 2", s);
		Assert.Contains("LevelUpIndi/RewardObj(Clone)/ObjectiveText: Gems | <size=40>x5</size>", s);
		Assert.Contains("Pop_Text: Level 2!", s);
		Game.NoExceptions();
	}

	[Fact]
	public void TasksCountPerRunOrAcrossRunsWithTheirSubtasksAndAreRestoredAtTheNextStart()
	{
		Boot(10, 0, () =>
		{
			SPlayerPrefs.SetInt("challengeSaved", 1);
			SPlayerPrefs.SetInt("challengeDiff", 9);
			// Task 0 is distance per run. Task 1 is distance across runs with subtask 9, value 1
			// ("on the Wooden land"). Task 2 is score across runs with subtask 1 ("while
			// jumping").
			Task(0, 1, true);
			Task(1, 1, false, 9, 1);
			Task(2, 0, false, 1);
		});
		Assert.Equal("Run 100000 meters on the Wooden land ", Ch.tasks[1].GetMessage());
		Assert.Equal("Score 100000 points while jumping ", Ch.tasks[2].GetMessage());
		Game.Do("tap StartBtn", "wait 5", "key W", "wait 1", "key Escape");
		float d1 = Ch.tasks[0].counter, w1 = Ch.tasks[1].counter;
		// The per-run counter can't exceed the run's distance. The Wooden land counter can't
		// exceed that counter.
		Assert.InRange(d1, 10f, SSC.Distance.GetValue() + 0.1f);
		Assert.InRange(w1, 1f, d1);
		Assert.InRange(Ch.tasks[2].counter, 1f, SSC.ScoreSum.GetValue() - 1);
		Game.Do("tap ResumeBtn", "wait 1");
		DieAndSkip();
		// Task 1's counter is read again after the death, so w2 holds only the second run's gain.
		w1 = Ch.tasks[1].counter;
		Game.Do("tap StartBtn", "wait 2", "tap StartBtn", "wait 4", "key Escape");
		float d2 = Ch.tasks[0].counter, w2 = Ch.tasks[1].counter - w1;
		// d2 is below d1, so the per-run task started again from zero.
		Assert.InRange(d2, 5f, d1 - 1);
		Assert.InRange(w2, 1f, d2);
		Assert.Contains("PauseMenu/Objective2/DescriptionText: Run 100000 meters on the | Wooden land  |", Game.Screen());
		Game.Do("tap ResumeBtn", "wait 1");
		DieAndSkip();
		float total = Ch.tasks[1].counter, jumps = Ch.tasks[2].counter;
		Game.NoExceptions();

		Game.Do("quit");
		// The restart on the same folder must restore the difficulty and the counters of the
		// across-run tasks.
		Game.Boot(Game.Prefs, 6f);
		Assert.Equal(9, Ch.difficulty);
		Assert.Equal(total, Ch.tasks[1].counter);
		Assert.Equal(jumps, Ch.tasks[2].counter);
		Assert.Equal("Run 100000 meters in a run", Ch.tasks[0].GetMessage());
		Game.Do("tap Btn_CharMenu", "wait 2");
		Assert.Contains("Rituals/Objective2/DescriptionText: Run 100000 meters on the | Wooden land  |  <b><color=#ff7427>" + (int)total, Game.Screen());
		Game.NoExceptions();
	}

	[Fact]
	public void ASkippedTaskIsDoneForGemsOrAVideoAndStaysSkippedAfterARestart()
	{
		Boot(2, 0);
		Game.Do("tap Btn_CharMenu", "wait 2", "tap MenuUI/LevelIndi/Rituals/Objective2/SkipObjectiveBtn(Clone)/Btn", "wait 1");
		Assert.Contains("PopUp_22(Clone)/GemsCost: 1", Game.Screen());
		Game.Do("tap Btn_1", "wait 1");
		// With no gems, Btn_1 (the gem cost of 1) skips nothing. Btn_2 (the video) does the skip.
		Assert.Equal(0, Ch.isSkiped[1]);
		Game.Do("tap Btn_2", "wait 2");
		Assert.Equal(1, Ch.isSkiped[1]);
		// A skipped task's counter is set to its limit of 6000.
		Assert.Equal(6000f, Ch.tasks[1].counter);
		// After one skip, no other task offers a skip button.
		Assert.False(GameObject.Find("MenuUI/LevelIndi/Rituals/Objective3/SkipObjectiveBtn(Clone)/Btn"));
		Game.NoExceptions();

		Game.Do("quit");
		Game.Boot(Game.Prefs, 6f);
		Assert.Equal(1, Ch.isSkiped[1]);
		Game.Do("tap Btn_CharMenu", "wait 2");
		Assert.Contains("Objective2/DescriptionText: Score 6000 points  |  <b><color=#ffa500ff>6000</color>", Game.Screen());
		Assert.False(GameObject.Find("MenuUI/LevelIndi/Rituals/Objective1/SkipObjectiveBtn(Clone)/Btn"));
		Game.NoExceptions();
	}

	[Fact]
	public void WithTheLastTaskSkippedForAGemTheRunsEndLevelsUpShowsTheRewardAndRaisesItsPickupLevel()
	{
		Boot(2, 2, () =>
		{
			SPlayerPrefs.SetInt("challengeSaved", 1);
			SPlayerPrefs.SetInt("challengeDiff", 1);
			// One reward, pick-up type 4. Tasks 0 and 1 are already done, and task 2 (limit 100)
			// is left for the skip.
			SPlayerPrefs.SetInt("ri_Size", 1);
			SPlayerPrefs.SetInt("ri_type0", (int)RewardInfo.Type.REWARD_PickUp);
			SPlayerPrefs.SetInt("ri_value0", 4);
			for (int i = 0; i < 3; i++)
			{
				SPlayerPrefs.SetInt("ri_completed" + i, i < 2 ? 1 : 0);
				SPlayerPrefs.SetFloat("ri_limmit" + i, new[] { 1, 6000, 100 }[i]);
			}
		});
		Game.Do("tap Btn_CharMenu", "wait 2", "tap MenuUI/LevelIndi/Rituals/Objective3/SkipObjectiveBtn(Clone)/Btn", "wait 1", "tap Btn_1", "wait 1");
		// The two gems minus the one paid for the skip.
		Assert.Equal(1, Gems);
		Assert.Equal(1, Ch.isSkiped[2]);
		Game.Do("tap Btn_CharMenu", "wait 1", "tap StartBtn", "wait 3");
		DieAndSkip();
		Game.Do("wait 3");
		string s = Game.Screen();
		Assert.Equal(3, Level);
		Assert.Equal(1, Gems);
		Assert.Contains("LevelUpIndi/RewardHeader/LevelRewardText_4: You reached level 3", s);
		Assert.Contains("LevelUpIndi/RewardObj(Clone)/ObjectiveText: Bigger boost bonus", s);
		Assert.Contains("Pop_Text: Level 3!", s);
		Assert.Equal(1, Game.Get<Core_BoostDataSc>("BoostData").GetPickUpData((PickUpType)4).CurrentLevel);
		// Finishing all tasks raises the difficulty, clears the skips and deals new tasks.
		Assert.Equal(2, Ch.difficulty);
		Assert.Equal(0, Ch.isSkiped[2]);
		Assert.Equal("Pick up 5 shards ", Ch.tasks[0].GetMessage());
		Game.NoExceptions();
	}
}
