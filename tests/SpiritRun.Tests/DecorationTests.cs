using UnityEngine;
using Xunit;

// The scene's decorations and small tools: the tile triggers, the intro's and the tutorial's skip buttons, the FPS counter and
// the designer's balance calculator.
public class DecorationTests
{
	// A player who has seen the intro and done the tutorial.
	static string Veteran()
	{
		return Game.Saved(1, 0, 0, "IntroSuperDone", "Tut_1", "Tut_2", "Tut_3");
	}

	[Fact]
	public void TheZoneStartChangesTheSkyboxAndAShadowCasterDarkensTheRunner()
	{
		Game.Boot(Veteran(), 5f);
		Core_GeneratorSc gen = Game.Get<Core_GeneratorSc>("GeneratorControl");
		Core_CharacterSubSc cs = Game.Get<Core_CharacterSubSc>("CharacterSubController");
		// Before the run, the skybox is not the first zone's.
		Assert.NotSame(gen.Skyboxes[0], RenderSettings.skybox);
		Assert.Equal(Vector3.zero, cs.ShadowCasterPos);
		Game.Do("tap StartBtn", "wait 1");
		float shadow = 1f;
		ShadowCasterSc caster = null;
		// Super run (key 2) takes the corners by itself; the next zone's first tile (its SkyboxChanger) is some 240 m ahead.
		for (int i = 0; i < 800 && RenderSettings.skybox != gen.Skyboxes[0]; i++)
		{
			// Key 2 is pressed again every 80 steps, i.e. after 79 waits of 0.05 s, about four
			// seconds.
			Game.Do(i % 80 == 0 ? "key 2" : "wait 0.05");
			if (cs.ShadowCasterPos != Vector3.zero)
				shadow = Mathf.Min(shadow, cs.CharacterMat.GetFloat("_Shadow"));
			if (cs.ShadowCasterPos != Vector3.zero && caster == null)
				caster = System.Array.Find(Object.FindObjectsOfType<ShadowCasterSc>(), c => c.transform.position == cs.ShadowCasterPos);
		}
		Assert.Same(gen.Skyboxes[0], RenderSettings.skybox);
		Assert.Equal((Color)new Color32(162, 121, 88, 255), RenderSettings.fogColor);
		Assert.False(caster.castHeat);
		Assert.Equal(0.3f, cs.ShadowCasterR);
		Assert.True(shadow < 0.7f, "shadow " + shadow);
		Assert.Equal(0f, cs.HeatCasterPow);
		Assert.False(Game.Get<Core_CharacterControllerSc>("CharacterController").Dead);
		Game.NoExceptions();
	}

	[Fact]
	public void TheIntroAndTheTutorialCanBeSkippedAndTheFrameRateShows()
	{
		Game.Boot(null, 4f);
		Assert.Contains("FPS: 60.00", Game.Screen());
		Assert.Contains("IntroText", Game.Screen());
		Game.Do("tap SkipIntroBtn", "wait 3");
		Assert.DoesNotContain("IntroText", Game.Screen());
		Assert.Equal(1, PlayerPrefs.GetInt("IntroSuperDone"));
		Core_TutorialControlSc tut = Game.Get<Core_TutorialControlSc>("TutorialControl");
		Game.Do("tap StartBtn", "wait 4");
		Assert.True(tut.TutorialActive);
		Game.Do("tap SkipTutorialBtn", "wait 1");
		Assert.False(tut.TutorialActive);
		Assert.Equal(1, PlayerPrefs.GetInt("Tut_3"));
		Game.NoExceptions();
	}

	[Fact]
	public void TheCalculatorReadsTheSceneAndComputesARun()
	{
		Game.Boot(null, 0.5f);
		CalculatorSc calc = Game.Get<CalculatorSc>("Calculator");
		Assert.Equal(Game.Get<Core_CharacterControllerSc>("CharacterController").StartRunSpeed, calc.Input_StartSpeed);
		Assert.Equal(Game.Get<Core_CoinControlSc>("CoinControl").CoinSpwnRate, calc.Input_CoinRate);
		Assert.Equal(Game.Get<Core_CharacterControllerSc>("CharacterController").SoulToBoostRate, calc.Input_CoinToBoostRate);
		// 1000 m at 3 m per unit from 2.75 units/s, faster at each corner; 35 souls each 8 s; score = distance / 2 + 5 a soul.
		Assert.InRange(calc.Result_Time, 100f, 1000f / 3f / 2.75f);
		Assert.True(calc.Result_Speed > calc.Input_StartSpeed);
		// Souls count only for full 8 s intervals, e.g. 110 s / 8.01 → 13 intervals → 455 souls.
		Assert.Equal(35 * (int)(calc.Result_Time / 8.01f), calc.Result_TotalCoins);
		Assert.Equal(calc.Result_TotalCoins, calc.Result_TotalBoost);
		// 1000 m / 2 = 500, plus 5 per soul, with one point of slack for rounding.
		Assert.InRange(calc.Result_TotalScore, 500 + 5 * calc.Result_TotalCoins, 501 + 5 * calc.Result_TotalCoins);
		Assert.True(calc.Result_TotalBoostCount > 0);
		// Ticking the checkbox again computes again: twice the distance takes more than twice the souls.
		int coins = calc.Result_TotalCoins;
		calc.Target_Distance = 2000f;
		calc.GetCalculation = true;
		Game.Do("wait 0.1");
		// The checkbox clears itself once the calculation is done.
		Assert.False(calc.GetCalculation);
		Assert.True(calc.Result_TotalCoins > coins);
		Game.NoExceptions();
	}
}
