using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DeathTests
{
	static Core_CharacterControllerSc CC => Game.Get<Core_CharacterControllerSc>("CharacterController");
	static Menu_GuiRessurectSc Ress => Game.Get<Menu_GuiRessurectSc>("Gui_RessurectWindow");
	static Core_SesStatControlSc SSC => Game.Get<Core_SesStatControlSc>("SceneControl");

	// A player past the tutorial (level 2, intro seen, old prefs already moved) with these gems, started into a run from the menu.
	static void Run(int gems, float boot = 6f)
	{
		// Level 2 is past the tutorial. Six seconds brings the game to the menu.
		Game.Boot(Game.Saved(2, 0, gems), boot);
		Game.Do("tap StartBtn", "wait 3");
		Assert.True(GameInfo.SessionInProgress);
	}

	// Two wrong turns (Q on a straight): the first slips, the second kills.
	static void Die()
	{
		Game.Do("key Q", "wait 0.5", "key Q", "wait 1");
		Assert.True(CC.Dead);
		Assert.True(Ress.MenuActive);
	}

	[Fact]
	public void AnObstacleKillsTheResurrectScreenSharesTheDeathAndItsTimerEndsTheRun()
	{
		Run(0);
		// The menu's start arrow is not on the screen during a run: its tap starts nothing.
		Game.Do("tap StartBtn", "hold D 8");
		Assert.True(CC.Dead);
		Assert.Equal((int)TriggerType.Crush, CC.screenShotMenu.deathType);
		Assert.Contains("Gui_RessurectWindow/Root/Price: 1", Game.Screen());
		Assert.InRange(int.Parse(Ress.timerTm.text), 1, 9);
		Assert.True(Ress.RVBtn.gameObject.activeInHierarchy);

		Game.Do("tap ShareBtn");
		byte[] png = File.ReadAllBytes(Path.Combine(Game.Prefs, "screen.png"));
		// A PNG stores its width big-endian in bytes 16 to 19. Bytes 18 and 19 hold its low 16
		// bits, e.g. 0x07, 0x80 gives 1920.
		Assert.Equal(Screen.width, png[18] << 8 | png[19]);
		Texture2D shot = (Texture2D)typeof(DataSender).GetField("screenShot", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(CC.screenShotMenu.dataSender);
		Assert.True(shot.GetPixel(Screen.width - 360, Screen.height - 170).r > 0.5f);
		Assert.Equal(0f, shot.GetPixel(10, 10).r);
		Assert.Contains("putExtra(null, \"A Crush stopped my spirit in Spirit Run. Can you run further?\")", Game.Log);
		Assert.Contains("currentActivity.startActivity(android.content.Intent.createChooser", Game.Log);

		// Eleven seconds outlasts the timer, which showed at most 9.
		Game.Do("wait 11");
		Assert.False(GameInfo.SessionInProgress);
		Assert.False(Ress.MenuActive);
		Assert.Contains("ScoreIndi/ScoreText_0", Game.Screen());
		Game.NoExceptions();
	}

	[Fact]
	public void AShieldTakesTheHitTheFirstSlipBringsTheGolemAndTheSecondKills()
	{
		Run(0);
		Game.Do("key 1", "key Q", "wait 0.5");
		Assert.False(CC.Dead);
		Assert.False(CC.SlipStatus);
		Assert.Equal(0f, CC.Boost_Shield);

		Game.Do("key Q", "wait 0.5");
		Assert.True(CC.SlipStatus);
		Assert.False(CC.Dead);
		Assert.True(Game.Get<Renderer>("GolemMesh").enabled);
		Game.Do("key Q", "wait 1");
		Assert.True(CC.Dead);
		Assert.True(Ress.MenuActive);
		Game.NoExceptions();
	}

	[Fact]
	public void GemsPayForResurrectionAndWithTooFewTheButtonDoesNothing()
	{
		// Online (the store ready), with one gem: the first resurrection costs 1, the second 2.
		using (new Online())
		{
			// The longer boot lets the reachability check and the store get ready.
			Run(1, 8f);
			Die();
			Game.Do("tap RessurectBtn", "wait 3");
			Assert.Equal(0, SSC.Cur_Gems.GetValue());
			Assert.Equal(1, SSC.Ressurections);
			Assert.False(CC.Dead);
			Assert.False(Ress.MenuActive);
			Assert.True(GameInfo.SessionInProgress);

			// Too few gems: no mini shop, nothing paid, the window and its timer go on; the start arrow can't be touched.
			Game.Do("wait 4");
			Die();
			Assert.Contains("Root/Price: 2", Game.Screen());
			// The timer is read before the taps. One second later it must have gone down by one or
			// two, so the taps did not stop it.
			int timer = int.Parse(Ress.timerTm.text);
			Game.Do("tap RessurectBtn", "tap StartBtn", "wait 1");
			Assert.False(Game.Get<Gui_InRunInappSc>("Gui_RunInApp").menuActive);
			Assert.True(Ress.MenuActive);
			Assert.True(CC.Dead);
			Assert.InRange(int.Parse(Ress.timerTm.text), timer - 2, timer - 1);
			Assert.Equal(0, SSC.Cur_Gems.GetValue());
			Assert.Equal(1, SSC.Ressurections);
			Game.NoExceptions();
		}
	}

	[Fact]
	public void TheVideoResurrectsOncePerMenuVisit()
	{
		Run(0);
		Die();
		Game.Do("tap VideoBtn", "wait 3");
		Assert.False(CC.Dead);
		// A video resurrection is not counted, so it doesn't raise the next gem price.
		Assert.Equal(0, SSC.Ressurections);
		Game.Do("wait 4");
		Die();
		// The video is offered only once per run.
		Assert.False(Ress.RVBtn.gameObject.activeInHierarchy);

		// Skip ends the run; back in the menu and into a new run, the video is offered again.
		Game.Do("tap SkipBtn", "wait 3");
		Assert.False(GameInfo.SessionInProgress);
		Game.Do("tap StartBtn", "wait 2", "tap StartBtn", "wait 3");
		Die();
		Assert.True(Ress.RVBtn.gameObject.activeInHierarchy);
		Game.NoExceptions();
	}

	[Fact]
	public void PauseStopsTimeAndShowsTheTasksResumeReleasesItAndMenuQuitsToTheMenu()
	{
		Run(0);
		Game.Do("key Escape", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		string paused = Game.Screen();
		Assert.Contains("PauseMenu/PauseText_2", paused);
		Assert.Contains("PauseMenu/Objective1/DescriptionText", paused);

		Game.Do("tap ResumeBtn", "wait 0.5");
		// Resume does not release time at once: it is still 0 half a second later and back to 1
		// after four seconds.
		Assert.Equal(0f, Time.timeScale);
		Game.Do("wait 4");
		Assert.Equal(1f, Time.timeScale);

		Game.Do("tap PauseBtn", "wait 1", "tap MenuBtn", "wait 0.5");
		// MenuBtn only asks. The run goes on until ConfirmYes.
		Assert.True(GameInfo.SessionInProgress);
		Game.Do("tap ConfirmYes", "wait 3");
		Assert.False(GameInfo.SessionInProgress);
		Assert.Equal(1f, Time.timeScale);
		string menu = Game.Screen();
		Assert.Contains("LevelText: Lv 2", menu);
		Assert.DoesNotContain("ScoreIndi", menu);
		Game.NoExceptions();
	}
}
