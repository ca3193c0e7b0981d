/*
 * Plays the main menu through Game's commands and checks both the screen and what is stored: souls
 * and gems as IntEnc-encoded values, flags as PlayerPrefs. Each test boots from a folder built by
 * Game.Saved, and booting again on Game.Prefs shows what was kept. Tests that need the store wrap
 * their runs in Online, so the reachability check succeeds, and call Online.Wait before opening
 * the shop.
 */
using System;
using UnityEngine;
using Xunit;

// The main menu: characters, boost slots, the gem booster, the shop and the special offer.
public class MenuTests
{
	/// <summary>
	/// These are properties, so each read looks the object up again and sees the scene of the
	/// latest Boot.
	/// </summary>
	static Core_CharacteReaderSc CR => Game.Get<Core_CharacteReaderSc>("CharacterReader");
	static BoostPower[] Slots => Game.Get<Core_CharacterControllerSc>("CharacterController").ActiveBoostPowers;
	/// <summary>
	/// Reads the stored value, not the session counter, with 0 when nothing is stored.
	/// </summary>
	static int Souls => IntEnc.DeSerializeFromStr("Player_Souls", 0).GetValue();
	static int Gems => IntEnc.DeSerializeFromStr("Player_Gems", 0).GetValue();

	[Fact]
	public void SwipeAndArrowsChangeTheCharacterAndOneBoughtForSoulsStaysBought()
	{
		// 6000 souls are enough for the bear at 5000; buying it leaves 1000, as checked below.
		Game.Boot(Game.Saved(1, 6000, 0), 3f);
		Game.Do("swipe left", "wait 2");
		Assert.Equal(1, CR.ActiveChar);
		Assert.Equal(1, PlayerPrefs.GetInt("lastCharacter"));
		Assert.NotNull(GameObject.Find("CharacterPivot/Char_BEAR_SHAMAN"));
		Assert.Null(GameObject.Find("CharacterPivot/Char_Human"));
		Assert.Equal("Avatar_BEAR_SHAMAN", Game.Get<Renderer>("AvatarDisplay").material.GetTexture("_BlendTex").name);
		// The second boost slot is open for character 1 and, as checked after the arrow back,
		// closed for character 0.
		Assert.True(Game.Get<Collider>("BoostBtn_2").enabled);
		Assert.Contains("StartBtn/LockPrice: 5,000", Game.Screen());
		Game.Do("tap Btn_CharPrev", "wait 2");
		Assert.Equal(0, CR.ActiveChar);
		Assert.False(Game.Get<Collider>("BoostBtn_2").enabled);
		// Start on a locked character buys it: 6000 - 5000 = 1000 souls left, and its flag is set.
		Game.Do("tap Btn_CharNext", "wait 2", "tap StartBtn", "wait 2");
		Assert.Equal(1000, Souls);
		Assert.Equal(1, PlayerPrefs.GetInt("Char_BEAR_SHAMAN"));
		Assert.DoesNotContain("LockPrice", Game.Screen());
		Game.Do("quit");
		Game.NoExceptions();

		// Same folder again: the bought character and the last chosen one are still there.
		Game.Boot(Game.Prefs, 3f);
		Assert.Equal(1, CR.ActiveChar);
		Assert.True(CR.CharacterData[1].Bought);
		Assert.DoesNotContain("LockPrice", Game.Screen());
		Game.NoExceptions();
		// A character with no beast form's model loads without one (the effects say they have no rig for it), and can't morph.
		CR.CharacterData[2].MorfMesh = "";
		Game.Do("tap Btn_CharNext", "wait 2");
		Assert.NotNull(GameObject.Find("CharacterPivot/Char_TIGER_MONK"));
		Assert.False(Game.Get<Core_CharacterControllerSc>("CharacterController").CanMorf);
		// This test expects a logged ERROR, so it checks for exceptions by hand instead of calling
		// NoExceptions.
		Assert.Contains("ERROR: FxContainer: Morf Transfrm is Null.", Game.Log);
		Assert.DoesNotContain("EXCEPTION", Game.Log);
	}

	[Fact]
	public void OnlineEveryPurchaseEndsUnpaidWithNothingCredited()
	{
		using (new Online())
		{
			Game.Boot(Game.Saved(1, 100, 0), 3f);
			Online.Wait();
			Game.Do("tap Btn_Shop", "wait 1");
			Assert.Contains("InAppSlotStartUp(Clone)/BoostName:  Starter Pack", Game.Screen());
			// The store answers without payment: the log shows the failure and no popup is left
			// open.
			Game.Do("tap InAppSlot(Clone)/SlideM_Btn", "wait 1");
			Assert.Contains("(unpaid)", Game.Log);
			Assert.Contains("Transaction Failed", Game.Log);
			Assert.False(Game.Get<PopUpControlSc>("PopupControl").PopUpActive);
			// Too few souls for a character: the mini shop, whose purchase is unpaid too.
			Game.Do("swipe left", "wait 2", "tap StartBtn", "wait 1");
			Assert.Contains("InAppMenu_2/HeaderText: Not enough souls", Game.Screen());
			Game.Do("tap MainM_RunInApp/InAppMenu_2/Option_1/OptionBtn", "wait 1");
			Assert.Contains("purchase asked: soul_5000 (unpaid)", Game.Log);
			Assert.DoesNotContain("InAppMenu_2", Game.Screen());
			// The in-app character stays locked; the promo one opens popup 23.
			Game.Do("swipe right", "wait 2", "swipe right", "wait 2", "tap StartBtn", "wait 1");
			Assert.Contains("purchase asked: char_panda (unpaid)", Game.Log);
			Assert.False(CR.CharacterData[4].Bought);
			Game.Do("swipe right", "wait 2", "tap StartBtn", "wait 1");
			Assert.Contains("popup: PopUp_23(Clone) (23)", Game.Screen());
			Game.Do("tap Btn_0", "wait 1");
			Assert.False(CR.CharacterData[3].Bought);
			// More gems on the booster than owned: the gem mini shop, and its cancel closes it.
			Game.Do("tap GemToggle", "wait 1", "tap Pop_Btn", "wait 1", "tap GemAdd", "wait 1");
			Assert.Contains("InAppMenu_2/HeaderText: Not enough gems", Game.Screen());
			Game.Do("tap MainM_RunInApp/InAppMenu_2/CancelBtn", "wait 1");
			Assert.DoesNotContain("InAppMenu_2", Game.Screen());
			// Nothing was added to the booster and, below, no souls, gems or characters were
			// credited.
			Assert.Equal(0, Game.Get<Menu_DimondIndiSc>("DinondIndi").CurrentIndi);
			Assert.Equal(100, Souls);
			Assert.Equal(0, Gems);
			// The sum is 0 only when none of the three flags is set.
			Assert.Equal(0, PlayerPrefs.GetInt("Char_BEAR_SHAMAN") + PlayerPrefs.GetInt("Char_Panda") + PlayerPrefs.GetInt("Char_Zuperman"));
			Game.NoExceptions();
		}
	}

	[Fact]
	public void AnApprovedStarterPackCreditsItsSoulsGemsAndCharacterAndEndsTheOffer()
	{
		using (new Online())
		{
			Game.Boot(Game.Saved(1, 100, 0), 3f);
			Online.Wait();
			Game.Do("tap Btn_Shop", "wait 1");
			try
			{
				// Approval is on only for this one tap; finally turns it off even if the tap
				// throws, so no later purchase is approved.
				GoogleBillingBridge.TestApprovesPurchases = true;
				Game.Do("tap InAppSlotStartUp(Clone)/SlideM_Btn");
			}
			finally
			{
				GoogleBillingBridge.TestApprovesPurchases = false;
			}
			Game.Do("wait 2");
			// The pack adds 7000 souls to the 100 owned, giving 7100 in the session and in
			// storage, plus 20 gems and character 2.
			Assert.Equal(7100, Game.Get<Core_SesStatControlSc>("SceneControl").Cur_Souls.GetValue());
			Assert.Equal(7100, Souls);
			Assert.Equal(20, Gems);
			Assert.True(CR.CharacterData[2].Bought);
			Assert.Equal(1, PlayerPrefs.GetInt("Char_" + CR.CharacterData[2].Name));
			Assert.False(Game.Get<Core_InAppControlSc>("InAppControl").IsSpecialInApp());
			Game.NoExceptions();
		}
	}

	[Fact]
	public void TheShopSaysOfflineOrBillingNotReady()
	{
		// Offline (no Online), the shop shows popup 5.
		Game.Boot(Game.Saved(1, 0, 0), 3f);
		Game.Do("tap Btn_Shop", "wait 1");
		Assert.Contains("popup: PopUp_5(Clone) (5)", Game.Screen());
		Game.Do("tap Pop_Btn", "wait 1");
		Game.NoExceptions();
		using (new Online())
		{
			// Booting for 0 seconds lets the billing bridge be turned off before the game runs any
			// time, so the check succeeds but billing is not ready: popup 6.
			Game.Boot(Game.Saved(1, 0, 0), 0f);
			Game.Get<GoogleBillingBridge>("InAppControl").enabled = false;
			Online.Wait();
			Game.Do("tap Btn_Shop", "wait 1");
			Assert.Contains("popup: PopUp_6(Clone) (6)", Game.Screen());
			Game.Do("tap Pop_Btn", "wait 1");
			Game.NoExceptions();
		}
	}

	[Fact]
	public void BoostSlotsFollowCharacterAndLevelAndPriceTheStart()
	{
		Game.Boot(Game.Saved(1, 10000, 0), 3f);
		Game.Do("tap BoostBtn_1", "wait 1");
		Assert.DoesNotContain("Abilities", Game.Screen());
		Assert.True(GameObject.Find("BoostLock_1") != null);

		// At level 5, playing the bear, the first slot is unlocked and the second is open, while
		// the third stays closed.
		Game.Boot(Game.Saved(5, 10000, 0, "Char_BEAR_SHAMAN", "lastCharacter"), 3f);
		Assert.Null(GameObject.Find("BoostLock_1"));
		Assert.True(Game.Get<Collider>("BoostBtn_2").enabled);
		Assert.False(Game.Get<Collider>("BoostBtn_3").enabled);
		Game.Do("tap BoostBtn_1", "wait 1");
		Assert.Contains("SlideM/MenuHeader: Abilities", Game.Screen());
		// Every row of the list is BoostSlot(Clone)/SlideM_Btn: the second is the score bonus.
		Game.Do("tap BoostSlot(Clone)/SlideM_Btn#2", "wait 1");
		Assert.Equal(BoostPower.ScoreBonus, Slots[1]);
		Assert.Contains("BoostPrice_2: 750", Game.Screen());
		// The start button shows the slot's price subtracted: 750 souls.
		Assert.Contains("StartBtn/Price: -750", Game.Screen());
		// Choosing the same row again empties the slot.
		Game.Do("tap BoostBtn_1", "wait 1", "tap BoostSlot(Clone)/SlideM_Btn#2", "wait 1");
		Assert.Equal(BoostPower.None, Slots[1]);
		// Choosing the first row and then dragging the slot button up also leaves the slot empty,
		// and no price is shown.
		Game.Do("tap BoostBtn_1", "wait 1", "tap BoostSlot(Clone)/SlideM_Btn", "wait 1", "drag BoostBtn_1 up", "wait 1");
		Assert.Equal(BoostPower.None, Slots[1]);
		Assert.DoesNotContain("Price", Game.Screen());
		Game.NoExceptions();
	}

	[Fact]
	public void TheGemBoosterAddsAndRemovesUpToSixGems()
	{
		// 10 gems: three adds and one remove leave 2 gems on the booster, priced -2 with 14
		// seconds of boost.
		Game.Boot(Game.Saved(1, 0, 10), 3f);
		Game.Do("tap GemToggle", "wait 1");
		Assert.Contains("popup: PopUp_9(Clone) (9)", Game.Screen());
		Game.Do("tap Pop_Btn", "wait 1", "tap GemAdd", "tap GemAdd", "tap GemAdd", "tap GemRemove", "wait 0.5");
		Assert.Contains("BoostTimeText: 14 sec", Game.Screen());
		Assert.Contains("StartBtn/GemPrice: -2", Game.Screen());
		// Six more adds would reach 8; the booster stops at 6.
		for (int i = 0; i < 6; i++)
			Game.Do("tap GemAdd");
		Assert.Equal(6, Game.Get<Menu_DimondIndiSc>("DinondIndi").CurrentIndi);
		// Turning the booster off and on again in the same session shows no popup.
		Game.Do("tap GemToggle", "wait 0.5", "tap GemToggle", "wait 1");
		Assert.DoesNotContain("popup:", Game.Screen());
		Game.NoExceptions();
	}

	[Fact]
	public void TheSpecialOfferEndsSeventyTwoHoursAfterTheFirstStart()
	{
		Game.Boot(Game.Saved(1, 0, 0), 0.5f);
		// The first start saves an end time 72 hours ahead; the window of 71.9 to 72 allows for
		// the time boot takes.
		Assert.InRange((Convert.ToDateTime(SPlayerPrefs.GetString("EndTimeSU")) - DateTime.Now).TotalHours, 71.9, 72.0);
		Assert.True(Game.Get<SpecialOfferSign>("SpecialOfferSign").isAvtive);
		Assert.Contains("TimerStartUp: 71:5", Game.Screen());

		// Started 62 hours ago: the saved end holds. Started 73 hours ago, or a saved end further than 72 hours away: no offer.
		foreach (double hours in new[] { 10.0, 100.0, -1.0 })
			using (new Online())
			{
				// Saved leaves this folder as the prefs folder, so the SPlayerPrefs writes below
				// go into it.
				string f = Game.Saved(1, 0, 0);
				string end = DateTime.Now.AddHours(hours).ToString();
				// Marks the end as already set, so boot keeps the saved value, which is checked
				// unchanged after boot.
				SPlayerPrefs.SetInt("EndDateSetted", 1);
				SPlayerPrefs.SetString("EndTimeSU", end);
				PlayerPrefs.Save();
				Game.Boot(f, 0.5f);
				Online.Wait();
				Game.Do("tap Btn_Shop", "wait 0.5");
				string screen = Game.Screen();
				Assert.Equal(end, SPlayerPrefs.GetString("EndTimeSU"));
				Assert.Equal(hours == 10.0, Game.Get<SpecialOfferSign>("SpecialOfferSign").isAvtive);
				Assert.Equal(hours == 10.0, screen.Contains("TimerStartUp: 09:5"));
				Assert.Equal(hours == 10.0, screen.Contains("Starter Pack"));
				// The regular slots show in every case, with or without the offer.
				Assert.Contains("InAppSlot(Clone)", screen);
				Game.Do("tap Btn_Shop", "wait 0.5");
				Game.NoExceptions();
			}
	}
}
