using System.Linq;
using UnityEngine;
using Xunit;

// Souls, pickups, soul shards, birds, the boost meter and the beast form, in a run of a level-13 player (its tasks include
// shards) who plays the bear. AutoTurn (the controller's own Inspector switch) takes the corners so the run lasts.
public class PickupTests
{
	static Core_CharacterControllerSc CC { get { return Game.Get<Core_CharacterControllerSc>("CharacterController"); } }
	static Core_SesStatControlSc SC { get { return Game.Get<Core_SesStatControlSc>("SceneControl"); } }
	static Core_CoinControlSc Coins { get { return Game.Get<Core_CoinControlSc>("CoinControl"); } }
	static ChallengeController Challenge { get { return Singleton<ChallengeController>.Instance; } }

	// The run, started after these menu commands.
	static void Run(params string[] menu)
	{
		// The second argument is the saved souls (as in Bear in RunTests), so a slot's soul-priced
		// boost can be paid at the start.
		Game.Boot(Game.Saved(13, 3500, 0, "Char_BEAR_SHAMAN", "lastCharacter", "IntroSuperDone", "Tut_1", "Tut_2", "Tut_3"), 3f);
		// CC exists only once Boot has loaded the scene. Setting AutoTurn before the menu commands
		// lets the run take corners from its first tile.
		CC.AutoTurn = true;
		Game.Do(menu);
		Game.Do("tap StartBtn", "wait 2");
	}

	// A point on the runner's way, half a unit ahead (its local +x), `side` to its side.
	static Vector3 Ahead(float side, float up)
	{
		// TransformPoint works in the runner's own frame, so "ahead" and "side" follow its heading
		// after every turn.
		return GameInfo.PlayerT.TransformPoint(new Vector3(0.5f, up, side));
	}

	static Core_CoinSc Coin(int level, float side)
	{
		Core_CoinSc c = Coins.FetchCoin();
		// The level is what the coin adds to souls: a level-3 coin gives 3 souls.
		c.SetLevel(level);
		c.transform.position = Ahead(side, 0.15f);
		return c;
	}

	// What PlacePickUp does, with this kind, whenever no pickup is out (the gem's spawn has a chance): ProcessTile lays it on
	// the next tile with a pickup spawn. Runs until the runner has taken one (a pickup on a way not taken is missed); returns
	// the meter just before.
	static float Pick(int mod)
	{
		// The loop ends once collectPickUps moves. The cap is 3000 steps of 0.01 s, about 30 s of
		// play.
		int taken = Challenge.challengeData.collectPickUps;
		float meter = CC.Boost;
		for (int i = 0; i < 3000 && Challenge.challengeData.collectPickUps == taken; i++)
		{
			// This prepares a spawn only while none is pending and none is out. When PrepereSpawn
			// returns false, pending stays false and the next step tries again.
			if (!Coins.PickUpPending && !Coins.PickUpM.gameObject.activeSelf)
				Coins.PickUpPending = Coins.PickUpM.PrepereSpawn(mod);
			// The meter is read before each wait, so the value returned is the one from the step
			// before the pickup counted.
			meter = CC.Boost;
			Game.Do("wait 0.01");
		}
		return meter;
	}

	// Runs until the run's own coins have filled the meter.
	static void Full()
	{
		// The comparison is exact because the meter stops at 100. The cap is 400 × 0.1 s = 40 s.
		for (int i = 0; i < 400 && CC.Boost != 100f; i++)
			Game.Do("wait 0.1");
		Assert.Equal(100f, CC.Boost);
	}

	// Runs until the beast form's time is out.
	static void Ends()
	{
		// The cap is 150 × 0.1 s = 15 s. The time must reach exactly 0, not just pass below it.
		for (int i = 0; i < 150 && CC.ActiveBoostTime > 0f; i++)
			Game.Do("wait 0.1");
		Assert.Equal(0f, CC.ActiveBoostTime);
	}

	static bool On(string name)
	{
		// A missing object gives false rather than an exception. A found object still counts only
		// if its renderer is on.
		return GameObject.Find(name) != null && GameObject.Find(name).GetComponent<Renderer>().enabled;
	}

	[Fact]
	public void CoinsAddTheirLevelToSoulsAndTheMeterTheMagnetPullsThemInAndShardsAndBirdsAreMet()
	{
		Run();
		// Set before the 20-second wait so that birds are out to be reached.
		Game.Get<BirdPoolSc>("BirdPool").PendingBirds = 2;
		Core_CoinSc inLine = Coin(3, 0f);
		// (The second coin is out of the runner's reach.)
		Coin(2, 0.3f);
		Game.Do("wait 1");
		Assert.Equal(3, SC.Souls.GetValue());
		// One coin adds one SoulToBoostRate to the meter whatever its level: 3 souls, one step.
		Assert.Equal(CC.SoulToBoostRate, CC.Boost);
		Assert.False(inLine.gameObject.activeSelf);
		Assert.Contains("SoulsText: 3", Game.Screen());
		Assert.Equal(0, SC.MagnetSouls);

		// With the magnet on, the same off-line coin is pulled in: souls go 3 + 2 = 5, and it
		// counts as a magnet soul.
		Game.Do("key 3");
		Assert.True(CC.Boost_Magnet > 4f);
		Coin(2, 0.3f);
		Game.Do("wait 1");
		Assert.Equal(5, SC.Souls.GetValue());
		Assert.Equal(1, SC.MagnetSouls);
		Assert.True(GameObject.Find("FXContainer/Fx_Magnet/Fx_Magnet_Spiral") != null);

		// The run's own coins, laid on the tiles' rails, keep counting (the meter takes one point a coin, up to 100); while the
		// shards task is open the tiles lay shards too; a bird flies off when reached.
		Game.Do("wait 20");
		Assert.True(Challenge.challenge.tasks.First(t => t.type == MainTask.Type.TASK_SHARDS).counter > 0f);
		int souls = SC.Souls.GetValue();
		Assert.True(souls > 20);
		// The placed coins gave 5 souls for two meter steps, hence the minus 3. For example, 30
		// souls at a rate of 1 give min(100, 27) = 27.
		Assert.Equal(Mathf.Min(100f, (souls - 3) * CC.SoulToBoostRate), CC.Boost);
		Assert.Contains("SoulsText: " + souls, Game.Screen());
		// The magnet has timed out within the 20 s, and its spiral is gone with it.
		Assert.True(CC.Boost_Magnet == 0f && GameObject.Find("FXContainer/Fx_Magnet/Fx_Magnet_Spiral") == null);
		Assert.Contains(Game.Get<BirdPoolSc>("BirdPool").GetComponentsInChildren<BirdSc>(true), b => b.flyAnimtime > 0f);
		Game.NoExceptions();
	}

	[Fact]
	public void EachPickupGivesItsEffectForItsTime()
	{
		Run();
		Core_BoostDataSc bd = Game.Get<Core_BoostDataSc>("BoostData");
		Pick(0);
		// Each timed effect counts down from its power. The 0.5 margin allows for the time between
		// the take and this check.
		Assert.InRange(CC.Boost_Magnet, bd.GetPickUpPower(0) - 0.5f, bd.GetPickUpPower(0));
		Assert.True(On("Gui_MagnetIcon") && On("Fx_Spiral"));
		Pick(1);
		Assert.InRange(CC.Boost_Shield, bd.GetPickUpPower(1) - 0.5f, bd.GetPickUpPower(1));
		Assert.True(On("Gui_ShieldIcon"));
		Assert.NotNull(GameObject.Find("FXContainer/Fx_Shield/Shield"));
		Pick(2);
		Assert.InRange(CC.Boost_InviRun, bd.GetPickUpPower(2) - 0.5f, bd.GetPickUpPower(2));
		Assert.True(On("Gui_RunIcon"));
		Assert.NotNull(GameObject.Find("FXContainer/Fx_SuperRun/Trail_1"));
		// C# evaluates left to right, so the meter before the take is read first and CC.Boost is
		// read after it.
		Assert.Equal(Pick(3) + bd.GetPickUpPower(3), CC.Boost);
		Pick(4);
		Assert.Equal(1, SC.Cur_Gems.GetValue());
		// Five kinds were picked, one of each.
		Assert.Equal(5, Challenge.challengeData.collectPickUps);

		// All three timed effects are expected to be over within these 14 s.
		Game.Do("wait 14");
		Assert.True(CC.Boost_Magnet == 0f && CC.Boost_Shield == 0f && CC.Boost_InviRun == 0f);
		Assert.False(On("Gui_MagnetIcon") || On("Gui_ShieldIcon") || On("Gui_RunIcon"));
		Assert.Null(GameObject.Find("FXContainer/Fx_Shield/Shield"));
		Assert.Null(GameObject.Find("FXContainer/Fx_SuperRun/Trail_1"));
		Game.NoExceptions();
	}

	[Fact]
	public void AFullMeterShowsTheMorphButtonWhoseBeastFormRunsItsPowersUntilItsTimeEnds()
	{
		// The bear's own power, the shield, and the soul bonus in its first boost slot.
		Run("tap BoostBtn_1", "wait 1", "tap BoostSlot(Clone)/SlideM_Btn", "wait 1");
		Core_CharacterSubSc cs = Game.Get<Core_CharacterSubSc>("CharacterSubController");
		Full();
		// The morph button is checked 0.5 s after the meter fills.
		Game.Do("wait 0.5");
		Assert.True(On("MorphBtn"));
		Game.Do("tap MorphBtn", "wait 1");
		// One second into the beast form its time reads between 8 and 10.
		Assert.InRange(CC.ActiveBoostTime, 8f, 10f);
		Assert.True(CC.Boost_SoulBonus > 0 && CC.Boost_Shield > 8f);
		Assert.True(cs.MorfMesh.gameObject.activeSelf && !cs.CharacterMesh.gameObject.activeSelf);
		Assert.False(On("MorphBtn"));
		Assert.NotNull(GameObject.Find("FXContainer/Fx_SoulBoost/SoulCaster_0/CoinsBuff"));
		Ends();
		// The beast form empties the meter.
		Assert.Equal(0f, CC.Boost);
		// The bear's own mesh comes back 1.2 s after the time ends.
		Game.Do("wait 1.2");
		Assert.True(cs.CharacterMesh.gameObject.activeSelf && !cs.MorfMesh.gameObject.activeSelf);

		// Keyboard mode's C, in a run with recharge and the speed drop (the list's 6th and 7th rows) in the bear's two slots, during
		// a super run: the shield, recharge and the speed drop with the camera's slow motion.
		Run("tap BoostBtn_1", "wait 1", "tap BoostSlot(Clone)/SlideM_Btn#6", "wait 1", "tap BoostBtn_2", "wait 1", "tap BoostSlot(Clone)/SlideM_Btn#7", "wait 1");
		// Index 0 is the bear's own power; the two slots follow.
		Assert.Equal(new[] { BoostPower.ShieldBoost, BoostPower.BoostRecharge, BoostPower.SpeedDrop }, CC.ActiveBoostPowers.Take(3));
		Full();
		float speed = CC.RunSpeed;
		// The super run is taken first, so C fires during it.
		Pick(2);
		Game.Do("key C");
		Assert.True(CC.Boost_Shield > 9f && CC.Boost_BoostRecharge == 25 && GameInfo.TimeSlowMo > 0f);
		// The recharge leaves a quarter of the meter (and the coins met since the end add theirs); the super run ends at the
		// dropped speed.
		Ends();
		// The upper bound allows up to 5 points from coins met after the end.
		Assert.InRange(CC.Boost, 25f, 30f);
		Assert.Equal(0f, CC.Boost_InviRun);
		Assert.True(CC.RunSpeed < speed);
		Game.NoExceptions();
	}
}
