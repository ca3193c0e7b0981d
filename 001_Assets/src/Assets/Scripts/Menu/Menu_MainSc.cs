/*
 * Runs the main menu between runs. Start looks up the scene controllers by object name, migrates
 * old currency prefs once, decides whether to show an interstitial, and records where the menu
 * elements rest so they can slide in and out. While no session is in progress, Update polls the
 * menu buttons, handles swipes that change character, refreshes the level text and counts the soul
 * and gem displays toward the stored totals. UpdateBoostBuild shows the boost slots and the start
 * arrow's price. StartBtnKlick routes through MenuStatus (0 menu, 1 score screen, 2 level-up
 * screen) to BuyCharacter or BuyBoost, and BuyBoost pays and starts the run.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Menu_MainSc : MonoBehaviour
{
	private Core_CharacterSubSc CS;

	private Core_SceneControlSc SC;

	private Core_CameraSc MCam;

	private Core_SesStatControlSc SSC;

	private Core_BoostDataSc BD;

	private Core_CharacterControllerSc CC;

	private Core_CharacteReaderSc CR;

	private Core_LevelControlSc LC;

	private Menu_DimondIndiSc DI;

	private Menu_StartArrowSc Arrow;

	public Gui_InRunInappSc MiniInApp;

	public Core_InAppControlSc IPC;

	private PopUpControlSc Pop;

	private Camera MenuCam;

	private Transform SceneMesh;

	private Animation CamAnim;

	private Menu_SubMenuSc SubM;

	/// <summary>
	/// Blend from 0 to 1 between the hidden offsets and the resting positions of the lower menu
	/// elements, eased each frame by UpdateMenuControlsAnim.
	/// </summary>
	private float MenuElAnim;

	/// <summary>
	/// Resting positions, captured once in Start. While this is null, UpdateMenuControlsAnim does
	/// nothing.
	/// </summary>
	private Vector3[] MenuElRootPos;

	private int ActiveBoostSlots;

	private AltarFxSc AltarFx;

	private TextMesh LevelText;

	private int CBCounter;

	private string promobundle = "com.torritix.spiritrunonline";

	public string supersonicID = "SUPERSONIC_APP_KEY";

	public Menu_BoostBuildBtn[] BoostBtns;

	public Menu_BtnSc[] MainMenuBtns;

	public Transform[] MenuRootEl;

	public bool MenuElementsActive;

	public bool TempBlock;

	private bool SSloaded;

	public TempPauseBtn tmpPauseBtn;

	public CountryTest countryTest;

	private bool isFontPreloaded;

	private Menu_GuiRessurectSc GuiRes;

	/// <summary>
	/// 0 is the normal menu, 1 the score screen and 2 the level-up screen. StartBtnKlick and the
	/// Escape key branch on it.
	/// </summary>
	public int MenuStatus;

	/// <summary>
	/// Realtime stamp taken when the score screen appears. The start button ignores clicks until
	/// timeToDelayPlayBtnLock seconds later.
	/// </summary>
	private float TimeToBlockBtn;

	public int timeToDelayPlayBtnLock = 1;

	/// <summary>
	/// True when no touch is pending or the current touch has already changed the character. It
	/// starts true, so a Moved phase without a Began does nothing.
	/// </summary>
	private bool TouchConsumed = true;

	private Vector2 TouchStartPos;

	private Touch ActiveTouch;

	/// <summary>
	/// Horizontal swipe progress, scaled from the distance the finger has moved, and reset to 0
	/// when there are no touches.
	/// </summary>
	public float SipeStatus;

	public bool UpperMenu;

	public float MenuUpperAnim;

	/// <summary>
	/// Displayed soul value, which UpdateMenuData moves toward SSC.Cur_Souls. The -1000 start is
	/// negative, so the first update snaps it to the real value unless Start has already loaded it.
	/// </summary>
	public int lastSouls = -1000;

	public int lastGems = -1000;

	public TextMesh[] SoulDisplayElements;

	public int soulTick;

	public int gemsTick;

	/// <summary>
	/// The coin sound plays on every 4th counting step for souls and every 2nd for gems.
	/// </summary>
	private int soulTickTreshold = 4;

	private int gemsTickTreshold = 2;

	public GameObject[] BoostBP;

	public GameObject[] BoostLocks;

	/// <summary>
	/// Set while BuyCharacter runs, so repeated start clicks do not start a second purchase.
	/// </summary>
	private bool BuyCharacterLock;

	/// <summary>
	/// Index of the promo character. It stays -1 until CheckCrosSPromo finds it by name.
	/// </summary>
	public int chrID = -1;

	/// <summary>
	/// Player level captured when a run starts. IniMainMenuScene compares it after the run to
	/// choose between the level-up and score screens.
	/// </summary>
	private int LastCharacterLevel;

	/// <summary>
	/// Guards BuyBoost against re-entry. MonitorBtns also holds it for 0.5 s after an arrow press,
	/// which blocks further character changes and any BuyBoost in that window.
	/// </summary>
	private bool BuyBoostlock;

	public Transform menuParticles;

	public Transform menuGemsParticles;

	private Camera MainCam;

	private AndroidNativeReciverJs ANReciver;

	public Menu_MainSc()
	{
	}

	public virtual void Awake()
	{
		Debug.Log("+++ mainmenu awake");
		// Requests a full-screen ad before any menu setup runs.
		Adunion4Unity.Instance.ShowFullScreenAd("10");
		// Counts sessions, flags the session start and clears LateGPC. Save writes the prefs to
		// storage at once instead of waiting for quit.
		int sessionCount = PlayerPrefs.GetInt("SessionCount", 0);
		PlayerPrefs.SetInt("SessionCount", sessionCount + 1);
		PlayerPrefs.SetInt("SessionStart", 1);
		PlayerPrefs.SetInt("LateGPC", 0);
		PlayerPrefs.Save();
	}

	public virtual IEnumerator Start()
	{
		// Each lookup goes by exact object name. GameObject.Find returns null for a missing
		// object, so GetComponent then throws and the rest of Start never runs.
		SC = (Core_SceneControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SceneControlSc));
		CS = (Core_CharacterSubSc)GameObject.Find("CharacterSubController").GetComponent(typeof(Core_CharacterSubSc));
		MCam = (Core_CameraSc)GameObject.Find("Main Camera").GetComponent(typeof(Core_CameraSc));
		SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		MenuCam = GameObject.Find("Menu Camera").camera;
		SubM = (Menu_SubMenuSc)base.transform.GetComponent(typeof(Menu_SubMenuSc));
		Arrow = (Menu_StartArrowSc)GameObject.Find("StartBtn").GetComponent(typeof(Menu_StartArrowSc));
		MiniInApp = (Gui_InRunInappSc)GameObject.Find("MainM_RunInApp").GetComponent(typeof(Gui_InRunInappSc));
		BD = (Core_BoostDataSc)GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
		CC = (Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
		CR = (Core_CharacteReaderSc)GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
		LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
		DI = (Menu_DimondIndiSc)GameObject.Find("DinondIndi").GetComponent(typeof(Menu_DimondIndiSc));
		IPC = (Core_InAppControlSc)GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc));
		AltarFx = (AltarFxSc)GameObject.Find("Fx_Altar").GetComponent(typeof(AltarFxSc));
		Pop = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		ANReciver = (AndroidNativeReciverJs)GameObject.Find("InAppControl").GetComponent(typeof(AndroidNativeReciverJs));
		GuiRes = (Menu_GuiRessurectSc)GameObject.Find("Gui_RessurectWindow").GetComponent(typeof(Menu_GuiRessurectSc));
		// MenuRootEl[3] must have a child named LevelText, or UpdateCharStats fails every frame.
		LevelText = (TextMesh)MenuRootEl[3].FindChild("LevelText").GetComponent(typeof(TextMesh));
		// Must run before the reads of Player_Souls and Player_Gems below, so that legacy totals
		// are converted first.
		FirstRun();
		countryTest.StartCountryCheck();
		CallCommercial(0f, 0.1f);
		// On the first Start only, opens the character menu on two consecutive frames. Later
		// restarts from IniMainMenuScene skip this because the flag stays set.
		if (!isFontPreloaded)
		{
			isFontPreloaded = true;
			yield return null;
			SubM.GetCharMenu(MainMenuBtns[3].transform.position);
			yield return null;
			SubM.GetCharMenu(MainMenuBtns[3].transform.position);
		}
		yield return null;
		// Positions are captured only once. Restarts from IniMainMenuScene therefore keep the true
		// resting spots and do not record positions taken mid-slide.
		if (MenuElRootPos == null)
		{
			MenuElRootPos = new Vector3[MenuRootEl.Length];
			for (int i = 0; i < MenuRootEl.Length; i++)
			{
				MenuElRootPos[i] = MenuRootEl[i].position;
			}
			yield return new WaitForSeconds(0.2f);
			MenuElementsActive = true;
			UpperMenu = true;
		}
		yield return new WaitForSeconds(0.5f);
		// Checks the promo character after 22 s until IntroSuperDone is 1, and after 2 s from then
		// on.
		Invoke("CheckCrosSPromo", (PlayerPrefs.GetInt("IntroSuperDone", 0) != 1) ? 22f : 2f);
		// Starts the counters at the stored totals, so the menu does not count up from zero on
		// launch.
		lastSouls = IntEnc.DeSerializeFromStr("Player_Souls", 0).GetValue();
		lastGems = IntEnc.DeSerializeFromStr("Player_Gems", 0).GetValue();
		yield return new WaitForSeconds(0.5f);
	}

	public virtual void CallCommercial(float t1, float t2)
	{
		Debug.Log("+++ 111");
		// The count is read before it is incremented, so the first call sees 0.
		int lifetimeInterstitialsShows = Singleton<CommercialController>.Instance.lifetimeInterstitialsShows;
		Singleton<CommercialController>.Instance.lifetimeInterstitialsShows = Singleton<CommercialController>.Instance.lifetimeInterstitialsShows + 1;
		bool introDone = PlayerPrefs.GetInt("InroDone") != 0;
		// An ad is considered only when the intro flag is set and the count before this call is at
		// most 3 or is even. For example, counts 0 to 4, 6 and 8 pass, while 5 and 7 skip.
		bool showAd = introDone && (lifetimeInterstitialsShows <= 3 || lifetimeInterstitialsShows % 2 == 0);
		if (!showAd)
		{
			return;
		}
		if (lifetimeInterstitialsShows == 0)
		{
			Singleton<CommercialController>.Instance.ShowInterstitialOrSkippableAdvertisement();
		}
		else if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("i", promobundle), 0) != 1 && PlayerPrefs.GetInt("InroDone") == 1)
		{
			// SessionPromo2 works as a countdown. The default 1 is set to -5 with no ad. Each
			// negative value is incremented with an ad. When it reaches 0 or above, it is reset to
			// -10 to -14 with no ad (Random.Range with ints excludes the maximum). From -5 this
			// gives five ads, then one skip.
			int @int = PlayerPrefs.GetInt("SessionPromo2", 1);
			// When the country check fails, forcing -1 always takes the increment-and-show branch.
			if (!countryTest.isCountryAwailable)
			{
				@int = -1;
			}
			if (@int == 1)
			{
				PlayerPrefs.SetInt("SessionPromo2", -5);
			}
			else if (@int >= 0)
			{
				PlayerPrefs.SetInt("SessionPromo2", -UnityEngine.Random.Range(10, 15));
			}
			else
			{
				PlayerPrefs.SetInt("SessionPromo2", PlayerPrefs.GetInt("SessionPromo2", 0) + 1);
				Singleton<CommercialController>.Instance.ShowInterstitialOrSkippableAdvertisement();
			}
		}
		else
		{
			Singleton<CommercialController>.Instance.ShowInterstitialOrSkippableAdvertisement();
		}
	}

	public virtual void CallCrossPromoWraper()
	{
	}

	public virtual void CallCrossPromo()
	{
		Debug.Log("+++ call cross pro ");
	}

	public virtual void ReOpenChallange()
	{
		// Reopens the character menu anchored at the character button's position.
		SubM.GetCharMenu(MainMenuBtns[3].transform.position);
	}

	public virtual void FirstRun()
	{
		// One-time migration gated by KarnelSd. It copies legacy plain-int totals into the
		// IntEnc-encoded keys.
		if (PlayerPrefs.GetInt("KarnelSd") != 1)
		{
			int num = PlayerPrefs.GetInt("Global Souls");
			// Legacy souls above 1,000,000 and gems above 100,000 are reset to 0. The level is
			// copied without a cap.
			if (num > 1000000)
			{
				num = 0;
			}
			IntEnc intEnc = (IntEnc)num;
			intEnc.SerializeStr("Player_Souls");
			int num2 = PlayerPrefs.GetInt("Global Gems");
			if (num2 > 100000)
			{
				num2 = 0;
			}
			IntEnc intEnc2 = (IntEnc)num2;
			intEnc2.SerializeStr("Player_Gems");
			int num3 = PlayerPrefs.GetInt("lvl");
			IntEnc intEnc3 = (IntEnc)num3;
			intEnc3.SerializeStr("Player_Level");
			PlayerPrefs.SetInt("KarnelSd", 1);
		}
	}

	public virtual void UpdateSSGems()
	{
	}

	public virtual void LoadMenuMesh()
	{
		MCam = (Core_CameraSc)GameObject.Find("Main Camera").GetComponent(typeof(Core_CameraSc));
		// Destroys any previous menu mesh, so only one instance sits under this object.
		if (SceneMesh)
		{
			UnityEngine.Object.Destroy(SceneMesh.gameObject);
		}
		Transform menuMesh = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("MenuMesh", typeof(Transform)));
		// Renames the instance, which drops the "(Clone)" suffix that Instantiate adds.
		menuMesh.name = "MenuMesh";
		menuMesh.parent = base.transform;
		menuMesh.position = Vector3.zero;
		SceneMesh = menuMesh;
		CamAnim = menuMesh.FindChild("CamAnim").animation;
		CamAnim.Play("BasePos");
		MCam.camera.fieldOfView = 60f;
		RenderSettings.fogStartDistance = 10f;
		RenderSettings.fogEndDistance = 20f;
		// The pivot is found by a fixed child path under CamAnim. Renaming any bone in the prefab
		// makes FindChild return null and this line throw.
		MCam.PivotSwitch(CamAnim.transform.FindChild("pyramid-camera-bone").FindChild("CamFix").FindChild("MenuCamPivot"));
	}

	public virtual IEnumerator IniMainMenuScene(bool AfterRun)
	{
		// Restarts Start to refresh references and the ad check. The element positions are not
		// re-captured because MenuElRootPos is already set.
		StartCoroutine(Start());
		LoadMenuMesh();
		SSC.UpdateCurrentStats();
		LC.UpdateLevel();
		MenuCam.enabled = true;
		// Hides the lower menu elements while the score or level-up screen is up. UpperMenu keeps
		// the top bar shown.
		MenuElementsActive = false;
		UpperMenu = true;
		DI.UpdateIndi();
		UpdateBoostBuild();
		Sound.StopMusic();
		if (AfterRun)
		{
			StartCoroutine(Sound.SD.AnimteMenuTransition());
			Arrow.ChangeTo(2);
			// A level gained since BuyBoost recorded LastCharacterLevel opens the level-up screen.
			// Otherwise the score screen opens with a banner ad.
			if (LastCharacterLevel < LC.PlayerLevel)
			{
				SubM.GetLevelUpMenu();
				MenuStatus = 2;
			}
			else
			{
				SubM.GetScoreMenu();
				MenuStatus = 1;
				Singleton<CommercialController>.Instance.ShowBannerAdvertisement(true);
			}
			SetArrowPriceOff();
			// Paired with the check in StartBtnKlick, this keeps the start button locked for
			// timeToDelayPlayBtnLock seconds. The int is converted to float for WaitForSeconds.
			TimeToBlockBtn = Time.realtimeSinceStartup;
			yield return new WaitForSeconds(timeToDelayPlayBtnLock);
			Arrow.AnimateTo(1);
		}
		else
		{
			UpdateMenuData();
			UpdateBoostBuild();
			Sound.PlayMenuMusic();
			MenuStatus = 0;
			ReleaseMenuControls();
		}
	}

	public virtual void StartBtnKlick()
	{
		// Clicks are ignored while the arrow animates, unless its target texture is 2 or 3.
		if (Arrow.ActiveAnim && Arrow.GetTrgTex() != 2 && Arrow.GetTrgTex() != 3)
		{
			return;
		}
		// An unbought character turns the start button into a purchase.
		if (MenuStatus == 0 && !CR.CharacterData[CR.ActiveChar].Bought)
		{
			Singleton<CommercialController>.Instance.HideBannerAdvertisement();
			Debug.Log("+++ start click 00");
			StartCoroutine(BuyCharacter());
			return;
		}
		if (MenuStatus == 0)
		{
			Singleton<CommercialController>.Instance.HideBannerAdvertisement();
			Debug.Log("+++ start click 11");
			bool startRun = true;
			// One time only: if a challenge exists, its first three tasks are non-null and any of
			// them is a gems task, the gem booster menu opens instead of the run. The flag stops
			// this from happening again. The tasks array needs at least three entries.
			if (PlayerPrefs.GetInt("GemBoosterPOP_after") != 1 && !RuntimeServices.EqualityOperator(Singleton<ChallengeController>.Instance.challenge, null))
			{
				MainTask[] tasks = Singleton<ChallengeController>.Instance.challenge.tasks;
				if (!RuntimeServices.EqualityOperator(tasks[0], null) && !RuntimeServices.EqualityOperator(tasks[1], null) && !RuntimeServices.EqualityOperator(tasks[2], null) && (tasks[0].IsGemsTask() || tasks[1].IsGemsTask() || tasks[2].IsGemsTask()))
				{
					PlayerPrefs.SetInt("GemBoosterPOP_after", 1);
					DI.OpenGemsBoostMenu();
					startRun = false;
				}
			}
			if (startRun)
			{
				StartCoroutine(BuyBoost());
			}
		}
		else if (MenuStatus == 1)
		{
			// Ignores clicks until the delay has passed. For example, with the score screen shown
			// at 10.0 s and a delay of 1, clicks before 11.0 s return here.
			if (!(TimeToBlockBtn + (float)timeToDelayPlayBtnLock <= Time.realtimeSinceStartup))
			{
				return;
			}
			MenuStatus = 0;
			ReleaseMenuControls();
			UpdateMenuData();
			UpdateBoostBuild();
			GameInfo.RVRessurect = true;
			Singleton<CommercialController>.Instance.HideBannerAdvertisement();
			Debug.Log("+++ start click 22");
		}
		else if (MenuStatus == 2)
		{
			// The level-up screen steps to the score screen. The next click then returns to the
			// menu.
			SubM.GetScoreMenu();
			MenuStatus = 1;
			Debug.Log("+++ start click 33");
		}
	}

	public virtual void ReleaseMenuControls()
	{
		MenuElementsActive = true;
		SubM.DeactivateAll();
	}

	public virtual void Update()
	{
		if (!GameInfo.SessionInProgress)
		{
			// Starts a new MonitorBtns coroutine every frame. Its code up to the first yield runs
			// at once, so button presses are handled in the same frame.
			StartCoroutine(MonitorBtns());
			UpdateCharStats();
			UpdateMenuData();
			if (SubM.ActiveMenu == 0)
			{
				// Swipes change the character only when no submenu is open.
				SwipeUpdate();
			}
		}
		// Runs even during a session, so the menu elements can finish sliding out after a run
		// starts.
		UpdateMenuControlsAnim();
	}

	public virtual void SwipeUpdate()
	{
		if (Input.touchCount > 0)
		{
			// Only the first touch is tracked.
			ActiveTouch = Input.GetTouch(0);
			if (ActiveTouch.phase == TouchPhase.Began)
			{
				TouchStartPos = ActiveTouch.position;
				TouchConsumed = false;
			}
			if (ActiveTouch.phase == TouchPhase.Moved && !TouchConsumed)
			{
				Vector2 swipeDelta = TouchStartPos - ActiveTouch.position;
				// Converts the pixel delta to hundredths of an inch. The start minus the current
				// position is positive when the finger moves left.
				Vector2 swipeByDpi = new Vector2(100f * (swipeDelta.x / Screen.dpi), 100f * (swipeDelta.y / Screen.dpi));
				// For example, a scaled delta of 62.5 gives about 0.028.
				SipeStatus = swipeByDpi.x * 0.00045f;
				// The swipe must exceed 50 units, half an inch, horizontally. The direction then
				// comes from the raw pixel delta. For example, at 320 dpi a 200 px drag to the
				// left scales to 62.5 and calls ChengeCharacter(true). Below 100 dpi the scaled
				// test can pass while the raw one fails, and the touch is consumed with no change.
				if (!(Mathf.Abs(swipeByDpi.x) <= 50f))
				{
					TouchConsumed = true;
					if (!(swipeDelta.x <= 50f))
					{
						StartCoroutine(CR.ChengeCharacter(true));
						StartCoroutine(AltarFx.AnimateCharChange());
					}
					else if (!(swipeDelta.x >= -50f))
					{
						StartCoroutine(CR.ChengeCharacter(false));
						StartCoroutine(AltarFx.AnimateCharChange());
					}
				}
			}
			if (ActiveTouch.phase == TouchPhase.Ended)
			{
				TouchConsumed = true;
			}
		}
		else
		{
			SipeStatus = 0f;
		}
	}

	public virtual void UpdateCharStats()
	{
		// Re-fetches the localized font each frame, so a language change shows up at once.
		LevelText.font = Singleton<LocalizationController>.Instance.GetLocalFont(LevelText.font);
		LevelText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Singleton<LocalizationController>.Instance.GetStr("LV_ID"), " "), LC.PlayerLevel.ToString());
	}

	public virtual void UpdateMenuControlsAnim()
	{
		if (MenuElRootPos == null)
		{
			return;
		}
		if (MenuElementsActive)
		{
			// Exponential easing: it hides faster (rate 8) than it shows (rate 3).
			MenuElAnim = Mathf.Lerp(MenuElAnim, 1f, Time.deltaTime * 3f);
		}
		else
		{
			MenuElAnim = Mathf.Lerp(MenuElAnim, 0f, Time.deltaTime * 8f);
		}
		if (UpperMenu)
		{
			MenuUpperAnim = Mathf.Lerp(MenuUpperAnim, 1f, Time.deltaTime * 3f);
		}
		else
		{
			MenuUpperAnim = Mathf.Lerp(MenuUpperAnim, 0f, Time.deltaTime * 3f);
		}
		// Positions are written only while the blend is strictly between its ends. Elements 0 and
		// 2 rise from 0.5 below, 3 and 4 drop from 0.5 above, and 5 and 6 slide in by 0.3 from
		// left and right. MenuRootEl needs at least 7 entries.
		if (!(MenuElAnim >= 0.99999f) && !(MenuElAnim <= 1E-05f))
		{
			Vector3 rootPos = MenuRootEl[0].position;
			rootPos.y = Mathf.Lerp(MenuElRootPos[0].y - 0.5f, MenuElRootPos[0].y, MenuElAnim);
			MenuRootEl[0].position = rootPos;
			rootPos = MenuRootEl[2].position;
			rootPos.y = Mathf.Lerp(MenuElRootPos[2].y - 0.5f, MenuElRootPos[2].y, MenuElAnim);
			MenuRootEl[2].position = rootPos;
			rootPos = MenuRootEl[3].position;
			rootPos.y = Mathf.Lerp(MenuElRootPos[3].y + 0.5f, MenuElRootPos[3].y, MenuElAnim);
			MenuRootEl[3].position = rootPos;
			rootPos = MenuRootEl[4].position;
			rootPos.y = Mathf.Lerp(MenuElRootPos[4].y + 0.5f, MenuElRootPos[4].y, MenuElAnim);
			MenuRootEl[4].position = rootPos;
			rootPos = MenuRootEl[5].position;
			rootPos.x = Mathf.Lerp(MenuElRootPos[5].x - 0.3f, MenuElRootPos[5].x, MenuElAnim);
			MenuRootEl[5].position = rootPos;
			rootPos = MenuRootEl[6].position;
			rootPos.x = Mathf.Lerp(MenuElRootPos[6].x + 0.3f, MenuElRootPos[6].x, MenuElAnim);
			MenuRootEl[6].position = rootPos;
		}
		// Element 1, the upper bar, has its own blend, so it can stay shown while the lower
		// elements hide.
		if (!(MenuUpperAnim >= 0.99999f) && !(MenuUpperAnim <= 1E-05f))
		{
			Vector3 rootPos = MenuRootEl[1].position;
			rootPos.y = Mathf.Lerp(MenuElRootPos[1].y - 0.5f, MenuElRootPos[1].y, MenuUpperAnim);
			MenuRootEl[1].position = rootPos;
		}
	}

	public virtual void UpdateMenuData()
	{
		if ((IntEnc)lastSouls != SSC.Cur_Souls)
		{
			// The step thresholds are checked in turn against the value as it is updated. For
			// example, from 0 toward 10,000: the 5000 test adds 1000, then the 300 test adds 100,
			// giving 1100 for that frame.
			if ((IntEnc)(lastSouls + 100000) < SSC.Cur_Souls)
			{
				lastSouls += 10000;
			}
			if ((IntEnc)(lastSouls + 5000) < SSC.Cur_Souls)
			{
				lastSouls += 1000;
			}
			if ((IntEnc)(lastSouls + 300) < SSC.Cur_Souls)
			{
				lastSouls += 100;
			}
			else if ((IntEnc)lastSouls < SSC.Cur_Souls)
			{
				lastSouls += 10;
			}
			// Counting down uses smaller steps: 100, then 10, then 1.
			if ((IntEnc)(lastSouls - 100) > SSC.Cur_Souls)
			{
				lastSouls -= 100;
			}
			else if ((IntEnc)(lastSouls - 10) > SSC.Cur_Souls)
			{
				lastSouls -= 10;
			}
			else if ((IntEnc)lastSouls > SSC.Cur_Souls)
			{
				lastSouls--;
			}
			// A negative display value, such as the -1000 start, snaps straight to the real total.
			if (lastSouls < 0)
			{
				lastSouls = SSC.Cur_Souls.GetValue();
			}
			int prevSoulTick;
			// The tick increments on every step, and the sound plays when the value before the
			// increment is a multiple of the threshold.
			soulTick = (prevSoulTick = soulTick) + 1;
			if (prevSoulTick % soulTickTreshold == 0)
			{
				Sound.PlayCoin();
			}
			// The "n0" format adds group separators for the current culture and shows no decimals.
			SoulDisplayElements[0].text = lastSouls.ToString("n0");
		}
		if ((IntEnc)lastGems != SSC.Cur_Gems)
		{
			// Gems step by 5 while more than 50 behind, otherwise by 1. A separate check steps
			// down by 1 when above.
			if ((IntEnc)(lastGems + 50) < SSC.Cur_Gems)
			{
				lastGems += 5;
			}
			else if ((IntEnc)lastGems < SSC.Cur_Gems)
			{
				lastGems++;
			}
			if ((IntEnc)lastGems > SSC.Cur_Gems)
			{
				lastGems--;
			}
			if (lastGems < 0)
			{
				lastGems = SSC.Cur_Gems.GetValue();
			}
			int prevGemsTick;
			gemsTick = (prevGemsTick = gemsTick) + 1;
			if (prevGemsTick % gemsTickTreshold == 0)
			{
				Sound.PlayCoin();
			}
			SoulDisplayElements[1].text = lastGems.ToString("n0");
		}
	}

	public virtual IEnumerator DeactivateMainMenu()
	{
		yield return new WaitForSeconds(2f);
		// Destroys the menu mesh two seconds after a run starts, but only if the run is still
		// going and the character is alive.
		if (SceneMesh && !CC.Dead && GameInfo.SessionInProgress)
		{
			UnityEngine.Object.Destroy(SceneMesh.gameObject);
		}
	}

	public virtual void CleanMenu()
	{
		if (SceneMesh)
		{
			UnityEngine.Object.Destroy(SceneMesh.gameObject);
		}
	}

	public virtual void SetArrowPriceOff()
	{
		Transform startBtn = GameObject.Find("StartBtn").transform;
		// Hides the soul icon and clears the price text on the start button.
		startBtn.FindChild("SoulIcon").renderer.enabled = false;
		((TextMesh)startBtn.FindChild("Price").GetComponent(typeof(TextMesh))).text = string.Empty;
	}

	public virtual void UpdateBoostBuild()
	{
		Transform transform = GameObject.Find("MainM_BoostBuild").transform;
		int num = 0;
		int num2 = 0;
		// Slot 0 always holds the character's own boost. Slots 1 to 3 are player choices, usable
		// up to the character's BoostSlots.
		CC.ActiveBoostPowers[0] = CR.CharacterData[CR.ActiveChar].BoostPower;
		ActiveBoostSlots = CR.CharacterData[CR.ActiveChar].BoostSlots;
		for (int i = 0; i < BoostBP.Length; i++)
		{
			BoostBP[i].SetActive(false);
		}
		// Shows the BoostBP marker at index ActiveBoostSlots when that index exists.
		if (ActiveBoostSlots < BoostBP.Length)
		{
			BoostBP[ActiveBoostSlots].SetActive(true);
		}
		int lockIndex = 0;
		GameObject[] boostLocks = BoostLocks;
		for (int lockCount = boostLocks.Length; lockIndex < lockCount; lockIndex++)
		{
			boostLocks[lockIndex].SetActive(false);
		}
		// At Boostlevel 1, locks cover the first ActiveBoostSlots slots. BoostLocks needs at least
		// that many entries.
		if (LC.Boostlevel == 1)
		{
			for (int j = 0; j < ActiveBoostSlots; j++)
			{
				BoostLocks[j].SetActive(true);
			}
		}
		// If the character's boost was also picked in a slot, that slot is cleared. Because of the
		// else-if chain, only the first such slot is cleared.
		if (CC.ActiveBoostPowers[0] == CC.ActiveBoostPowers[1])
		{
			CC.ActiveBoostPowers[1] = BoostPower.None;
		}
		else if (CC.ActiveBoostPowers[0] == CC.ActiveBoostPowers[2])
		{
			CC.ActiveBoostPowers[2] = BoostPower.None;
		}
		else if (CC.ActiveBoostPowers[0] == CC.ActiveBoostPowers[3])
		{
			CC.ActiveBoostPowers[3] = BoostPower.None;
		}
		for (int k = 0; k < 4; k++)
		{
			if (k != 0)
			{
				// Slots past the character's slot count are emptied and their buttons stop taking
				// clicks.
				if (k <= ActiveBoostSlots)
				{
					transform.FindChild(RuntimeServices.op_Addition("BoostBtn_", k.ToString())).collider.enabled = true;
				}
				else
				{
					CC.ActiveBoostPowers[k] = BoostPower.None;
					transform.FindChild(RuntimeServices.op_Addition("BoostBtn_", k.ToString())).collider.enabled = false;
				}
			}
			BoostData boostData = BD.BoostData[(int)CC.ActiveBoostPowers[k]];
			Texture texture = (Texture)Resources.Load(RuntimeServices.op_Addition("Menu/BoostIcons/", boostData.BoostTexture));
			if (texture)
			{
				// Icon, price and currency child names are numbered k+1, while BoostBtn_ and
				// BoostPlus_ use k.
				transform.FindChild(RuntimeServices.op_Addition("BoostIcon_", (k + 1).ToString())).renderer.enabled = true;
				transform.FindChild(RuntimeServices.op_Addition("BoostIcon_", (k + 1).ToString())).renderer.material.SetTexture("_MainTex", texture);
			}
			else
			{
				transform.FindChild(RuntimeServices.op_Addition("BoostIcon_", (k + 1).ToString())).renderer.enabled = false;
			}
			// Slot 0 gets an icon but no plus sign or price.
			if (k == 0)
			{
				continue;
			}
			// The plus sign marks an empty, usable slot, and only once Boostlevel is above 1.
			if (boostData.BoostPower == BoostPower.None && k <= ActiveBoostSlots && LC.Boostlevel > 1)
			{
				transform.FindChild(RuntimeServices.op_Addition("BoostPlus_", k.ToString())).renderer.enabled = true;
			}
			else
			{
				transform.FindChild(RuntimeServices.op_Addition("BoostPlus_", k.ToString())).renderer.enabled = false;
			}
			if (boostData.Price > 0)
			{
				if (!boostData.GemPrice)
				{
					transform.FindChild(RuntimeServices.op_Addition("SoulIcon_", (k + 1).ToString())).renderer.enabled = true;
					transform.FindChild(RuntimeServices.op_Addition("Boost_PriceBack_", (k + 1).ToString())).renderer.enabled = true;
					((TextMesh)transform.FindChild(RuntimeServices.op_Addition("BoostPrice_", (k + 1).ToString())).GetComponent(typeof(TextMesh))).text = boostData.Price.ToString();
					((TextMesh)transform.FindChild(RuntimeServices.op_Addition("BoostPriceGem_", (k + 1).ToString())).GetComponent(typeof(TextMesh))).text = string.Empty;
					transform.FindChild(RuntimeServices.op_Addition("GemIcon_", (k + 1).ToString())).renderer.enabled = false;
					// Soul-priced boosts add to num and gem-priced boosts to num2. Both totals
					// drive the start arrow's price.
					num += boostData.Price;
				}
				else
				{
					transform.FindChild(RuntimeServices.op_Addition("SoulIcon_", (k + 1).ToString())).renderer.enabled = false;
					transform.FindChild(RuntimeServices.op_Addition("Boost_PriceBack_", (k + 1).ToString())).renderer.enabled = true;
					((TextMesh)transform.FindChild(RuntimeServices.op_Addition("BoostPrice_", (k + 1).ToString())).GetComponent(typeof(TextMesh))).text = string.Empty;
					((TextMesh)transform.FindChild(RuntimeServices.op_Addition("BoostPriceGem_", (k + 1).ToString())).GetComponent(typeof(TextMesh))).text = boostData.Price.ToString();
					transform.FindChild(RuntimeServices.op_Addition("GemIcon_", (k + 1).ToString())).renderer.enabled = true;
					num2 += boostData.Price;
				}
			}
			else
			{
				transform.FindChild(RuntimeServices.op_Addition("SoulIcon_", (k + 1).ToString())).renderer.enabled = false;
				transform.FindChild(RuntimeServices.op_Addition("Boost_PriceBack_", (k + 1).ToString())).renderer.enabled = false;
				((TextMesh)transform.FindChild(RuntimeServices.op_Addition("BoostPrice_", (k + 1).ToString())).GetComponent(typeof(TextMesh))).text = string.Empty;
				((TextMesh)transform.FindChild(RuntimeServices.op_Addition("BoostPriceGem_", (k + 1).ToString())).GetComponent(typeof(TextMesh))).text = string.Empty;
				transform.FindChild(RuntimeServices.op_Addition("GemIcon_", (k + 1).ToString())).renderer.enabled = false;
			}
		}
		// Arrow price mode: 1 for souls only, 2 for gems or the DI.CurrentIndi gem count only, 3
		// for both, 0 for free. For example, 300 souls with indi 2 gives mode 3 with 300 and 2.
		if (num > 0 && DI.CurrentIndi == 0 && num2 == 0)
		{
			Arrow.FormatPrice(1, num, DI.CurrentIndi);
		}
		else if (num == 0 && (DI.CurrentIndi > 0 || num2 > 0))
		{
			Arrow.FormatPrice(2, num, DI.CurrentIndi + num2);
		}
		else if (num > 0 && (DI.CurrentIndi > 0 || num2 > 0))
		{
			Arrow.FormatPrice(3, num, DI.CurrentIndi + num2);
		}
		else
		{
			Arrow.FormatPrice(0, 0, 0);
		}
		// The lock and afford states apply only in the normal menu.
		if (MenuStatus != 0)
		{
			return;
		}
		if (!CR.CharacterData[CR.ActiveChar].Bought)
		{
			// A reference longer than one character marks an in-app character. Its store entry
			// supplies the display price. Without a match, a localized connection-required text is
			// shown.
			if (CR.CharacterData[CR.ActiveChar].AndroidInAppRefrence.Length > 1)
			{
				Character character = CR.CharacterData[CR.ActiveChar];
				InAppEntry v = default(InAppEntry);
				bool flag = false;
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(IPC.CharactersInApp);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is InAppEntry))
					{
						current = RuntimeServices.Coerce(current, typeof(InAppEntry));
					}
					v = (InAppEntry)current;
					if (character.AndroidInAppRefrence == v.AndroidReferenceId)
					{
						Arrow.AnimateLock(v.DisplayPrice, lockPriceType.InApp);
						UnityRuntimeServices.Update(enumerator, (object)v);
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					Arrow.AnimateLock(Singleton<LocalizationController>.Instance.GetStr("REQ_CONN"), lockPriceType.InApp);
				}
			}
			else if (CR.CharacterData[CR.ActiveChar].PriceType == CharacterPriceType.Souls)
			{
				Arrow.AnimateLock(CR.CharacterData[CR.ActiveChar].Price, lockPriceType.Souls);
			}
			else if (CR.CharacterData[CR.ActiveChar].PriceType == CharacterPriceType.Gems)
			{
				Arrow.AnimateLock(CR.CharacterData[CR.ActiveChar].Price, lockPriceType.Gems);
			}
			else if (CR.CharacterData[CR.ActiveChar].PriceType == CharacterPriceType.Promo)
			{
				Arrow.AnimateLock(Singleton<LocalizationController>.Instance.GetStr("FREE_ARROW_ID"), lockPriceType.Promo);
			}
		}
		else if ((IntEnc)num > SSC.Cur_Souls || (IntEnc)num2 > SSC.Cur_Gems)
		{
			Arrow.AnimateTo(2);
		}
		else
		{
			Arrow.AnimateTo(0);
		}
	}

	public virtual void RemoveRedundantBoost()
	{
		// Clears the slot chosen by GetRedundantBoost.
		int redundantBoost = GetRedundantBoost();
		CC.ActiveBoostPowers[redundantBoost] = BoostPower.None;
	}

	public virtual void RemoveAllBoost()
	{
		// Clears slots 1 to 3 and keeps the character's own boost in slot 0.
		for (int i = 1; i < 4; i++)
		{
			CC.ActiveBoostPowers[i] = BoostPower.None;
		}
	}

	public virtual int GetRedundantBoost()
	{
		// The shortfall is the total price of slots 1 to 3 minus the player's souls. The price sum
		// includes gem-priced boosts.
		int num = 0;
		for (int i = 1; i < 4; i++)
		{
			num += BD.BoostData[(int)CC.ActiveBoostPowers[i]].Price;
		}
		int num2 = num - SSC.Cur_Souls.GetValue();
		int num3 = -100;
		for (int j = 1; j < 4; j++)
		{
			// Picks the slot whose price alone covers the shortfall, preferring the one left
			// closest to zero, which is the cheapest sufficient slot. For example, with prices
			// 100, 300 and 500 and 600 souls, the shortfall is 300 and slot 2 is chosen. If no
			// slot covers it, -100 is returned.
			if (num2 - BD.BoostData[(int)CC.ActiveBoostPowers[j]].Price <= 0)
			{
				if (num3 != -100)
				{
					if (num2 - BD.BoostData[(int)CC.ActiveBoostPowers[j]].Price > num2 - BD.BoostData[(int)CC.ActiveBoostPowers[num3]].Price)
					{
						num3 = j;
					}
				}
				else
				{
					num3 = j;
				}
			}
		}
		return num3;
	}

	public virtual IEnumerator BuyCharacterAnim()
	{
		yield return new WaitForSeconds(0.2f);
		SpwnParticle();
		yield return new WaitForSeconds(0.2f);
		SpwnParticle();
		yield return new WaitForSeconds(0.2f);
		SpwnParticle();
		// Refreshes the slots and the arrow now that the character is bought.
		UpdateBoostBuild();
	}

	public virtual void BuyParticleAnim()
	{
		SpawnGemParricle();
		SpawnGemParricle();
		SpawnGemParricle();
	}

	public virtual IEnumerator BuyCharacter()
	{
		if (!BuyCharacterLock)
		{
			BuyCharacterLock = true;
			// In-app path: the counter gives the entry's position in IPC.CharactersInApp, and
			// BuyInApp is started with it. The lock is released at once, without waiting for the
			// purchase.
			if (CR.CharacterData[CR.ActiveChar].AndroidInAppRefrence.Length > 1)
			{
				string aref = CR.CharacterData[CR.ActiveChar].AndroidInAppRefrence;
				int num = 0;
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(IPC.CharactersInApp);
				while (enumerator.MoveNext())
				{
					InAppEntry v = default(InAppEntry);
					object current = enumerator.Current;
					if (!(current is InAppEntry))
					{
						current = RuntimeServices.Coerce(current, typeof(InAppEntry));
					}
					v = (InAppEntry)current;
					if (aref == v.AndroidReferenceId)
					{
						StartCoroutine(IPC.BuyInApp(num, true));
						break;
					}
					num++;
				}
				BuyCharacterLock = false;
			}
			else
			{
				int num2 = CR.CharacterData[CR.ActiveChar].Price;
				int num3 = ((CR.CharacterData[CR.ActiveChar].PriceType != CharacterPriceType.Souls) ? SSC.Cur_Gems.GetValue() : SSC.Cur_Souls.GetValue());
				// Short of currency with the store ready and connected: opens the mini store for
				// the difference and waits until it closes. For example, a price of 5000 with 3200
				// souls asks for 1800 souls.
				if (num2 > num3 && IPC.InAppReady && IPC.connectionEstablished)
				{
					if (SubM.ActiveMenu != 0)
					{
						SubM.DeactivateAll();
					}
					if (CR.CharacterData[CR.ActiveChar].PriceType == CharacterPriceType.Souls)
					{
						MiniInApp.Call_BuyCharacterSouls(num2 - SSC.Cur_Souls.GetValue(), CurrencyType.Souls);
					}
					if (CR.CharacterData[CR.ActiveChar].PriceType == CharacterPriceType.Gems)
					{
						MiniInApp.Call_BuyCharacterSouls(num2 - SSC.Cur_Gems.GetValue(), CurrencyType.Gems);
					}
					while (MiniInApp.MenuLock)
					{
						yield return null;
					}
				}
				// A promo character is granted free when a specific other app is installed.
				// Otherwise popup 23 is shown.
				if (CR.CharacterData[CR.ActiveChar].PriceType == CharacterPriceType.Promo)
				{
					if (!CR.CharacterData[CR.ActiveChar].Bought && Singleton<Notification>.Instance.IsAppInstaled("com.torritix.ZombieRHD"))
					{
						Debug.Log("CheckCrosSPromo ACTIVATE from button");
						FreeBuy(CR.ActiveChar);
					}
					else
					{
						Pop.CallPopUp(23);
					}
				}
				else
				{
					// The balance is read again because the mini store may have changed it.
					int num4 = ((CR.CharacterData[CR.ActiveChar].PriceType != CharacterPriceType.Souls) ? SSC.Cur_Gems.GetValue() : SSC.Cur_Souls.GetValue());
					if (num2 <= num4)
					{
						if (CR.CharacterData[CR.ActiveChar].PriceType == CharacterPriceType.Souls)
						{
							SSC.Pay(num2, 0);
						}
						else
						{
							SSC.Pay(0, num2);
						}
						// The Char_ key stores ownership across sessions. The in-memory flag
						// updates the current menu.
						PlayerPrefs.SetInt(RuntimeServices.op_Addition("Char_", CR.CharacterData[CR.ActiveChar].Name), 1);
						CR.CharacterData[CR.ActiveChar].Bought = true;
						StartCoroutine(BuyCharacterAnim());
					}
				}
				BuyCharacterLock = false;
			}
		}
	}

	public virtual void CheckCrosSPromo()
	{
		if (chrID < 0)
		{
			// Finds the promo character by name on the first call only.
			for (int i = 0; i < CR.CharacterData.Length; i++)
			{
				if (CR.CharacterData[i].Name == "Zuperman")
				{
					chrID = i;
					break;
				}
			}
		}
		try
		{
			// Polls every 3 s through Invoke whenever the grant does not happen, including after
			// the character is owned. If the name is not found, chrID stays -1, the index throws,
			// the catch swallows it and polling stops.
			if (!CR.CharacterData[chrID].Bought && Singleton<Notification>.Instance.IsAppInstaled("com.torritix.ZombieRHD"))
			{
				Debug.Log("CheckCrosSPromo ACTIVATE from update");
				FreeBuy(chrID);
			}
			else
			{
				Invoke("CheckCrosSPromo", 3f);
			}
		}
		catch (Exception)
		{
		}
	}

	public virtual void FreeBuy(int charID)
	{
		SSC.Pay(0, 0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("Char_", CR.CharacterData[charID].Name), 1);
		CR.CharacterData[charID].Bought = true;
		// Plays the purchase animation only if the granted character is the one currently shown.
		if (CR.ActiveChar == charID)
		{
			StartCoroutine(BuyCharacterAnim());
		}
	}

	public virtual IEnumerator BuyBoost()
	{
		if (!BuyBoostlock)
		{
			BuyBoostlock = true;
			// Soul-priced slots add to num. Gems start from the DI.CurrentIndi count and add
			// gem-priced slots.
			int num = 0;
			int num2 = DI.CurrentIndi;
			for (int i = 1; i < 4; i++)
			{
				if (!BD.BoostData[(int)CC.ActiveBoostPowers[i]].GemPrice)
				{
					num += BD.BoostData[(int)CC.ActiveBoostPowers[i]].Price;
				}
				else
				{
					num2 += BD.BoostData[(int)CC.ActiveBoostPowers[i]].Price;
				}
			}
			if ((IntEnc)num > SSC.Cur_Souls || (IntEnc)num2 > SSC.Cur_Gems)
			{
				if (SubM.ActiveMenu != 0)
				{
					SubM.DeactivateAll();
				}
				// Opens the mini store with the soul shortfall, which is negative when only gems
				// are short, and waits until it closes.
				MiniInApp.Call_StartInApp(num - SSC.Cur_Souls.GetValue());
				while (MiniInApp.MenuLock)
				{
					yield return null;
				}
				UpdateBoostBuild();
			}
			// Totals are recomputed because the store may have changed the balances or the boost
			// choice.
			num = 0;
			num2 = DI.CurrentIndi;
			for (int j = 1; j < 4; j++)
			{
				if (!BD.BoostData[(int)CC.ActiveBoostPowers[j]].GemPrice)
				{
					num += BD.BoostData[(int)CC.ActiveBoostPowers[j]].Price;
				}
				else
				{
					num2 += BD.BoostData[(int)CC.ActiveBoostPowers[j]].Price;
				}
			}
			if ((IntEnc)num <= SSC.Cur_Souls && (IntEnc)num2 <= SSC.Cur_Gems)
			{
				if (SubM.ActiveMenu != 0)
				{
					SubM.DeactivateAll();
				}
				// Two passes of pulling boosts left are enough for three slots. For example,
				// [None, None, X] becomes [None, X, None], then [X, None, None].
				for (int z = 0; z < 2; z++)
				{
					for (int k = 1; k < 3; k++)
					{
						if (CC.ActiveBoostPowers[k] == BoostPower.None && CC.ActiveBoostPowers[k + 1] != BoostPower.None)
						{
							CC.ActiveBoostPowers[k] = CC.ActiveBoostPowers[k + 1];
							CC.ActiveBoostPowers[k + 1] = BoostPower.None;
						}
					}
				}
				if (CC.ActiveBoostPowers[1] == BoostPower.InviRunBoost || CC.ActiveBoostPowers[2] == BoostPower.InviRunBoost || CC.ActiveBoostPowers[3] == BoostPower.InviRunBoost)
				{
					Debug.Log("SpiritRun reported");
					((AnalyticsSc)GameObject.Find("Analytics").GetComponent(typeof(AnalyticsSc))).ReportGemExperiment();
				}
				((GameServiceEventsSc)GameObject.Find("InAppControl").GetComponent(typeof(GameServiceEventsSc))).ReportEvent(GSEventType.RunStarted, 1);
				DI.Close();
				// Pays before the session starts. CC.ActiveBoostLevel takes the gem-boost count
				// chosen in DI.
				SSC.Pay(num, num2);
				CC.ActiveBoostLevel = DI.CurrentIndi;
				Arrow.GlowSplash();
				SC.PreActivateSession();
				StartCoroutine(Sound.SD.AnimateRunStart());
				PlayerPrefs.SetInt("lastCharacter", CR.ActiveChar);
				if (num != 0)
				{
					StartCoroutine(Arrow.AnimatrSoulConsume());
					SpwnParticle();
					yield return new WaitForSeconds(0.6f);
				}
				else
				{
					yield return new WaitForSeconds(0.5f);
				}
				StartCoroutine(SC.ActivateGameSession());
				CS.Anim_Spawn();
				CamAnim.Play("Switch");
				CamAnim["Switch"].speed = 0.9f;
				MenuElementsActive = false;
				UpperMenu = false;
				// The menu camera turns off a quarter of the way into the Switch clip. The
				// gameplay camera then eases to CamPivot over 0.3 of the clip length.
				yield return new WaitForSeconds(CamAnim["Switch"].length * 0.25f);
				MenuCam.enabled = false;
				MCam.PivotSwitchSmooth(GameObject.Find("CamPivot").transform, Time.time + CamAnim["Switch"].length * 0.3f);
				int @int = PlayerPrefs.GetInt("Obj BoostSpent");
				// Adds the souls spent to a running total in prefs.
				PlayerPrefs.SetInt("Obj BoostSpent", @int + num);
				// Recorded here so that IniMainMenuScene can detect a level-up after the run.
				LastCharacterLevel = LC.PlayerLevel;
			}
			BuyBoostlock = false;
		}
	}

	public virtual void SpawnGemParricle()
	{
		// Looks up the main camera once and caches it.
		if (!MainCam)
		{
			MainCam = GameObject.Find("Main Camera").camera;
		}
		// Spawns at the bottom-right of the viewport, 0.1 units in front of the camera, and flies
		// to a point 0.25 above the player.
		Transform particle = (Transform)UnityEngine.Object.Instantiate(menuGemsParticles, MainCam.ViewportToWorldPoint(new Vector3(1f, 0f, 0.1f)), menuParticles.rotation);
		MenuSoulParticleFx menuSoulParticleFx = (MenuSoulParticleFx)particle.GetComponent(typeof(MenuSoulParticleFx));
		menuSoulParticleFx.StartParticle(MainCam.ViewportToWorldPoint(new Vector3(1f, 0f, 0.1f)), GameInfo.PlayerT.position + new Vector3(0f, 0.25f, 0f));
	}

	public virtual void SpwnParticle()
	{
		if (!MainCam)
		{
			MainCam = GameObject.Find("Main Camera").camera;
		}
		Transform particle = (Transform)UnityEngine.Object.Instantiate(menuParticles, MainCam.ViewportToWorldPoint(new Vector3(1f, 0f, 0.1f)), menuParticles.rotation);
		MenuSoulParticleFx menuSoulParticleFx = (MenuSoulParticleFx)particle.GetComponent(typeof(MenuSoulParticleFx));
		menuSoulParticleFx.StartParticle(MainCam.ViewportToWorldPoint(new Vector3(1f, 0f, 0.1f)), GameInfo.PlayerT.position + new Vector3(0f, 0.25f, 0f));
	}

	public virtual IEnumerator MonitorBtns()
	{
		for (int i = 0; i < 3; i++)
		{
			// BoostBtns 0 to 2 open the picker for slots 1 to 3.
			if (BoostBtns[i].Active)
			{
				SubM.GetBoost(i + 1, BoostBtns[i].transform.position);
			}
		}
		if (MainMenuBtns[3].Active)
		{
			SubM.GetCharMenu(MainMenuBtns[3].transform.position);
		}
		if (!SubM.SubBaseActive && !BuyBoostlock)
		{
			// The arrow buttons change character, and BuyBoostlock holds off repeats for 0.5 s.
			if (MainMenuBtns[1].Active)
			{
				BuyBoostlock = true;
				StartCoroutine(CR.ChengeCharacter(false));
				StartCoroutine(AltarFx.AnimateCharChange());
				yield return new WaitForSeconds(0.5f);
				BuyBoostlock = false;
			}
			if (MainMenuBtns[2].Active)
			{
				BuyBoostlock = true;
				StartCoroutine(CR.ChengeCharacter(true));
				StartCoroutine(AltarFx.AnimateCharChange());
				yield return new WaitForSeconds(0.5f);
				BuyBoostlock = false;
			}
		}
		if (MainMenuBtns[4].Active)
		{
			SubM.GetScoreMenu();
		}
		// The store opens only when it is ready and connected. Otherwise popup 5 or popup 6 is
		// shown depending on the connection.
		if (MainMenuBtns[5].Active && IPC.InAppReady && IPC.connectionEstablished)
		{
			SubM.GetInAppMenu(MainMenuBtns[5].transform.position);
		}
		else if (MainMenuBtns[5].Active && !IPC.connectionEstablished)
		{
			Pop.CallPopUp(5);
		}
		else if (MainMenuBtns[5].Active && IPC.connectionEstablished && !IPC.InAppReady)
		{
			Pop.CallPopUp(6);
		}
		// Game service buttons need a connection and a signed-in user. Otherwise popup 5 or popup
		// 15 is shown.
		if (MainMenuBtns[6].Active && IPC.connectionEstablished)
		{
			if (SubM.ActiveMenu != 0)
			{
				SubM.CloseMenus();
			}
			if (ANReciver.gameServiceSigned)
			{
				ANReciver.GetLeaderboards();
			}
			else
			{
				Pop.CallPopUp(15);
			}
		}
		else if (MainMenuBtns[6].Active && !IPC.connectionEstablished)
		{
			Pop.CallPopUp(5);
		}
		if (MainMenuBtns[7].Active && IPC.connectionEstablished)
		{
			if (SubM.ActiveMenu != 0)
			{
				SubM.CloseMenus();
			}
			if (ANReciver.gameServiceSigned)
			{
				ANReciver.GetAchivements();
			}
			else
			{
				Pop.CallPopUp(15);
			}
		}
		else if (MainMenuBtns[7].Active && !IPC.connectionEstablished)
		{
			Pop.CallPopUp(5);
		}
		if (MainMenuBtns[8].Active && IPC.connectionEstablished)
		{
			if (SubM.ActiveMenu != 0)
			{
				SubM.CloseMenus();
			}
			if (ANReciver.gameServiceSigned)
			{
				ANReciver.GetGiftBox();
			}
			else
			{
				Pop.CallPopUp(15);
			}
		}
		else if (MainMenuBtns[8].Active && !IPC.connectionEstablished)
		{
			Pop.CallPopUp(5);
		}
		if (SubM.ActiveMenu == 0 && MainMenuBtns[9].Active && IPC.connectionEstablished)
		{
			if (ANReciver.gameServiceSigned)
			{
				Pop.CallPopUp(10);
			}
			else
			{
				Pop.CallPopUp(15);
			}
		}
		else if (MainMenuBtns[9].Active && !IPC.connectionEstablished)
		{
			Pop.CallPopUp(5);
		}
		if (SubM.ActiveMenu == 0 && MainMenuBtns[10].Active && IPC.connectionEstablished)
		{
			if (ANReciver.gameServiceSigned)
			{
				ANReciver.GetQuests();
			}
			else
			{
				Pop.CallPopUp(15);
			}
		}
		if (SubM.ActiveMenu == 0 && MainMenuBtns[11].Active && IPC.connectionEstablished)
		{
			if (ANReciver.gameServiceSigned)
			{
				Pop.CallPopUp(14);
			}
			else
			{
				Pop.CallPopUp(13);
			}
		}
		else if (MainMenuBtns[11].Active && !IPC.connectionEstablished)
		{
			Pop.CallPopUp(5);
		}
		// Escape acts as the start button on the score or level-up screen, then closes a submenu,
		// and only then asks with popup 19 when no popup or store is open.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (MenuStatus == 1 || MenuStatus == 2)
			{
				StartBtnKlick();
			}
			else if (SubM.ActiveMenu != 0)
			{
				SubM.DeactivateAll();
			}
			else if (!Pop.PopUpActive && !MiniInApp.menuActive)
			{
				Pop.CallPopUp(19);
			}
		}
		if (SubM.ActiveMenu == 0 && MainMenuBtns[12].Active)
		{
			MainMenuBtns[12].Active = true;
			Debug.Log("+++ call offers111");
			// Shows a rewarded video only when the connection is valid and an ad is loaded. The
			// result goes to the stat controller's callback.
			if (Singleton<CommercialController>.Instance.isInternetConnectionValid && Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded)
			{
				Singleton<CommercialController>.Instance.ShowRewardedVideoAdvertisement(new Action<bool>(((Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc))).FreePopUpVireoCallBack));
			}
		}
	}

	public virtual void Main()
	{
	}
}
