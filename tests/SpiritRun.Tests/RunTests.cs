using System.Linq;
using UnityEngine;
using Xunit;

// A run: its start and payment, the generated path's corners and branches, the controls, the score and the saved session stats.
public class RunTests
{
	static Core_CharacterControllerSc CC => Game.Get<Core_CharacterControllerSc>("CharacterController");
	static Core_SesStatControlSc SSC => Game.Get<Core_SesStatControlSc>("SceneControl");
	/// <summary>
	/// This reads the saved prefs, not the session, so it only changes when a run's result is
	/// written.
	/// </summary>
	static int Souls => IntEnc.DeSerializeFromStr("Player_Souls", 0).GetValue();

	// The bear (its own power a shield, so the first boost slot may take the soul bonus at 500 souls) at level 5.
	static string Bear(int souls)
	{
		return Game.Saved(5, souls, 0, "Char_BEAR_SHAMAN", "lastCharacter");
	}

	// Runs on until the runner is near enough the generated corner to turn.
	static void ToCorner()
	{
		// Only the xz distance counts, so the runner's height does not matter.
		while (!CC.NextCorner || new Vector2(CC.NextCornerPos.x - CC.transform.position.x, CC.NextCornerPos.z - CC.transform.position.z).magnitude > 0.4f)
			Game.Do("wait 0.05");
	}

	[Fact]
	public void TheStartPaysTheChosenBoostAndBelowItsPriceOpensTheMiniShop()
	{
		// 300 souls is below the soul bonus's 500, so the start opens the mini shop instead of the
		// run.
		Game.Boot(Bear(300), 3f);
		Game.Do("tap BoostBtn_1", "wait 1", "tap BoostSlot(Clone)/SlideM_Btn", "wait 1", "tap StartBtn", "wait 1");
		Assert.True(Game.Get<Gui_InRunInappSc>("MainM_RunInApp").menuActive);
		Assert.Contains("InAppMenu_2/Option_1/MainText: Remove <color=#ff81a2>Soul | Bonus", Game.Screen());
		Assert.False(GameInfo.SessionInProgress);
		// Removing the boost starts the run, paying nothing.
		Game.Do("tap MainM_RunInApp/InAppMenu_2/Option_1/OptionBtn", "wait 3");
		Assert.True(GameInfo.SessionInProgress);
		Assert.Equal(BoostPower.None, CC.ActiveBoostPowers[1]);
		Assert.Equal(300, Souls);
		Game.NoExceptions();

		Game.Boot(Bear(800), 3f);
		Game.Do("tap BoostBtn_1", "wait 1", "tap BoostSlot(Clone)/SlideM_Btn", "wait 1", "tap StartBtn", "wait 3");
		Assert.True(GameInfo.SessionInProgress);
		// 800 − 500 = 300 left, both in the prefs and in the session.
		Assert.Equal(300, Souls);
		Assert.Equal(300, SSC.Cur_Souls.GetValue());
		Assert.Equal(BoostPower.SoulBonus, CC.ActiveBoostPowers[1]);
		Assert.False(CC.Dead);
		Assert.Equal(CC.StartRunSpeed, CC.RunSpeed);
		string screen = Game.Screen();
		Assert.Contains("GameGui/GuiPart_TopLeft/ScoreText", screen);
		Assert.DoesNotContain("MenuRoot_3/LevelText", screen);
		Game.NoExceptions();
	}

	[Fact]
	public void TheGeneratorLaysACornerWithItsBranchesATurnTakesOneAndATurnWithNoCornerSlips()
	{
		Game.Boot(Game.Saved(2), 3f);
		// W jumps once. Holding D moves the sub controller aside, to local negative z.
		Game.Do("tap StartBtn", "wait 3", "key W", "hold D 0.5");
		Assert.Equal(1, SSC.Jumps);
		Assert.True(CC.transform.InverseTransformPoint(Game.Get<Transform>("CharacterSubController").position).z < -0.02f);
		ToCorner();

		// The corner tile ends the main path; each of its ways has one straight of its land, laid at the way's end.
		int type = CC.NextCornerType;
		Core_Tile_ControlSc corner = GameInfo.RunPath_Main.Last();
		Core_Tile_ControlSc[] branch = new Core_Tile_ControlSc[3];
		Assert.Equal(type + 1, corner.Type);
		foreach (int way in new[] { 1, 2 })
		{
			var side = way == 1 ? GameInfo.RunPath_Sub_Left : GameInfo.RunPath_Sub_Right;
			if ((type & way) == 0)
			{
				Assert.Empty(side);
				continue;
			}
			Vector3[] rails = way == 1 ? corner.Rails.CornerPathLocal_Left : corner.Rails.CornerPathLocal_Right;
			Assert.Same(corner, side[0]);
			Assert.Equal(2, side.Count);
			// The branch tile is a straight (Type 1) of the corner's Config. Its Branch is 2 on
			// the left and 3 on the right.
			Assert.Equal((1, corner.Config, way + 1), (side[1].Type, side[1].Config, side[1].Branch));
			Assert.True((side[1].transform.position - rails.Last()).magnitude < 0.01f);
			branch[way] = side[1];
		}
		// The corner point lies on the right rail only when the corner is right-only.
		Assert.Equal(type == 2 ? corner.Rails.CornerPathLocal_Right[0] : corner.Rails.CornerPathLocal_Left[0], CC.NextCornerPos);

		// Tablet mode: a swipe takes the corner (left where there is one).
		Game.Get<Core_ControlsSc>("GameControls").ActiveInput = ControlInput.Tablet;
		// Where both ways exist, the left one is taken.
		int taken = type == 2 ? 2 : 1;
		// The untaken position is needed only when both ways exist; otherwise it is unused.
		Vector3 untaken = type == 3 ? branch[2].transform.position : Vector3.zero;
		Game.Do(taken == 2 ? "swipe right" : "swipe left");
		Assert.False(CC.Dead || CC.SlipStatus);
		Assert.True(CC.RunSpeed > CC.StartRunSpeed);

		// Keyboard mode: Q with no corner near is the death branch's border crush; the first one slips.
		Game.Get<Core_ControlsSc>("GameControls").ActiveInput = ControlInput.Keyboard;
		Game.Do("key Q");
		Assert.Contains("Inappropriate Turn input: Turn Left", Game.Log);
		Assert.True(CC.SlipStatus);
		Assert.False(CC.Dead);

		// The taken way's tiles now make the main path; a swipe up jumps; the runner heads the taken way; the way not taken is
		// back in the pool.
		Assert.Equal(1, branch[taken].Branch);
		Assert.Contains(branch[taken], GameInfo.RunPath_Main);
		Game.Get<Core_ControlsSc>("GameControls").ActiveInput = ControlInput.Tablet;
		Game.Do("swipe up", "wait 0.3");
		Assert.Equal(2, SSC.Jumps);
		// Right is a yaw of +90 and left −90, each within 10 degrees.
		Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(CC.transform.eulerAngles.y, taken == 2 ? 90f : -90f)), 0f, 10f);
		if (type == 3)
			Assert.DoesNotContain(GameInfo.Pool.InfoPool, t => t.TileActive && (t.transform.position - untaken).magnitude < 0.01f);
		// The device's tilt moves the runner aside.
		Game.Do("tilt 0.8", "wait 0.5");
		Assert.True(CC.transform.InverseTransformPoint(Game.Get<Transform>("CharacterSubController").position).z < -0.02f);
		Game.NoExceptions();
	}

	[Fact]
	public void ADeathAtTheEndOfTheRailsSavesTheSessionStatsAndTheNextStartReadsThemBack()
	{
		string prefs = Game.Saved(2, 100);
		// Set before Boot so the test can check that the run adds to these totals.
		PlayerPrefs.SetInt("Global Score", 1000);
		PlayerPrefs.SetInt("Global Distance", 200);
		PlayerPrefs.Save();
		Game.Boot(prefs, 3f);
		Game.Do("tap StartBtn", "wait 5");
		Assert.True(SSC.Distance.GetValue() > 10f);
		// For example, distance 30.4, 6 souls and bonus 0 give floor(15.2 + 30) = 45.
		Assert.Equal(Mathf.FloorToInt(SSC.Distance.GetValue() * 0.5f + SSC.Souls.GetValue() * 5 + SSC.Bonus), SSC.ScoreSum.GetValue());
		Assert.Contains("SoulsText: " + SSC.Souls.GetValue(), Game.Screen());
		Assert.InRange((Game.Get<Transform>("Main Camera").position - CC.transform.position).magnitude, 0.1f, 2f);

		// The runner does not turn: past the corner there is no rail.
		Game.Do("wait 12");
		Assert.True(CC.Dead);
		Assert.Contains("No Next rail!", Game.Log);
		int score = SSC.ScoreSum.GetValue(), souls = SSC.Souls.GetValue();
		float distance = SSC.Distance.GetValue();
		Assert.Contains("GuiPart_TopLeft/ScoreText: " + score, Game.Screen());
		Game.Do("tap SkipBtn", "wait 3");
		Assert.False(GameInfo.SessionInProgress);
		// "n0" groups thousands, so 1234 shows as "1,234".
		Assert.Contains("ScoreIndi/ScoreText_0: " + score.ToString("n0"), Game.Screen());
		Assert.Contains("ScoreIndi/ScoreText_1: " + souls, Game.Screen());
		Assert.Equal(1000 + score, PlayerPrefs.GetInt("Global Score"));
		// The distance is cut to an int here, so the saved total is allowed one either side.
		Assert.InRange(PlayerPrefs.GetInt("Global Distance"), 199 + (int)distance, 201 + (int)distance);
		Assert.Equal(100 + souls, Souls);
		Game.Do("quit");
		Game.NoExceptions();

		// Booting on the same prefs shows whether the totals were saved.
		Game.Boot(prefs, 3f);
		Assert.Equal(1000 + score, SSC.Cur_Score.GetValue());
		Assert.Equal(100 + souls, SSC.Cur_Souls.GetValue());
		Assert.Contains("MenuSoulsText: " + (100 + souls), Game.Screen());
		Game.NoExceptions();
	}
}
