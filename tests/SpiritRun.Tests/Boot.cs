using Xunit;

public class BootTests
{
	[Fact]
	public void FirstStartPlaysTheIntroThenTheMenuAndASecondStartSkipsIt()
	{
		Game.Boot(null, 1f);
		Assert.Contains("IntroText", Game.Screen());
		// The designer's balance calculator, ticked in the scene, has computed a 1000 m run from the runner's and the coins' values.
		Game.Do("inspect Calculator");
		Assert.Contains("Input_StartSpeed: 2.75", Game.Log);
		// 2600 = 1000 m / 2 + 5 × 420 souls, and 420 is 12 full intervals of 35 souls.
		Assert.Contains("Result_TotalScore: 2600", Game.Log);
		Game.Do("wait 30");
		string menu = Game.Screen();
		Assert.Contains("LevelText: Lv 1", menu);
		Assert.Contains("SoulsText", menu);
		Assert.Contains("character: Human", menu);
		Assert.DoesNotContain("IntroText", menu);
		Game.NoExceptions();

		Game.Do("quit");
		// Booting on the same folder keeps the saved intro flag, so the second start goes to the
		// menu without the intro.
		Game.Boot(Game.Prefs, 1f);
		Assert.DoesNotContain("IntroText", Game.Screen());
		Game.Do("wait 5");
		Assert.Contains("LevelText: Lv 1", Game.Screen());
		Game.NoExceptions();
	}
}
