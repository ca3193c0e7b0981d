/*
 * Runs the resurrection menu that appears after a death. CallRessurectionGui opens it, sets a
 * 10-second countdown and the gem price, and builds notes for objectives that are close to done.
 * While MenuActive is set, Update runs the per-frame work each frame: it polls three buttons,
 * slides the buttons, fades the panel and the note headers, and counts down. The resurrect button
 * leads to Ressurect, which spends gems or a video token. The video button first plays a rewarded
 * ad. The skip button or an expired timer plays a splash, shows a banner, sends race-end analytics
 * and ends the session. DeactivateGui resets the shared animation state and destroys the notes.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public partial class Menu_GuiRessurectSc : MonoBehaviour
{
	public Transform pauseGroup;

	public Menu_BtnSc RessBtn;

	public Menu_BtnSc SkipBtn;

	public Menu_BtnSc RVBtn;

	public ScreenShotMenu screenshotMenu;

	public GameObject photo;

	public GameObject skipBtnPref;

	/// <summary>
	/// The "Root" child found in Start. Showing or hiding it shows or hides the whole menu.
	/// </summary>
	private Transform trRoot;

	public bool MenuActive;

	private Core_SceneControlSc SceneC;

	private Core_SesStatControlSc SSC;

	private Core_InAppControlSc InAppC;

	private Gui_InRunInappSc GuiInApp;

	private Core_ObjectiveTrackerSc OT;

	private Core_CharacterControllerSc CC;

	private Core_LevelControlSc LC;

	public Menu_MainSc MM;

	public TextMesh timerTm;

	/// <summary>
	/// Seconds left on the countdown. Each opening sets it to 10, and UpdateTimer counts it down
	/// only while it is above zero and stopTimer is clear.
	/// </summary>
	private float ressTimer;

	/// <summary>
	/// Blocks the skip sequence from starting again during its 0.5 s wait, because Update starts a
	/// fresh UpdateBtns every frame.
	/// </summary>
	private bool skiplock;

	/// <summary>
	/// Counts ShowInterstitial calls since the last ad it requested.
	/// </summary>
	public int shows;

	/// <summary>
	/// Lowers the show thresholds in ShowInterstitial. While it is negative, an ad is allowed even
	/// when every task is finished.
	/// </summary>
	private int deathMinMax;

	/// <summary>
	/// Freezes the countdown while a rewarded video runs or after StopTimer.
	/// </summary>
	private bool stopTimer;

	public Material backPlateMat;

	public Material SubMat;

	public TextMesh[] AnimatedTextMesh;

	/// <summary>
	/// Fade progress. It grows by 1.5 per second while btnAnimMode is set, so full opacity takes
	/// about 0.67 s.
	/// </summary>
	private float MenuTransp;

	public TextMesh[] PriceText;

	/// <summary>
	/// Counts calls to CallRessurectionGui. Only a call made while it is 0 opens the menu.
	/// </summary>
	public int fixVar;

	private string note_objectiveIcon;

	public GameObject note_root;

	public TextMesh[] note_headerText;

	private bool notr_animSwitch;

	private float notr_anim;

	public Transform note_Prefab;

	private List<AlmostThereNote> totalNotes;

	public Transform[] btnEl;

	/// <summary>
	/// Time input for the two button curves, advancing at 1.3 per second.
	/// </summary>
	public float btnAnim;

	public bool btnAnimMode;

	public AnimationCurve btnAnim_C;

	public AnimationCurve btnAnim_A;

	public Menu_GuiRessurectSc()
	{
		// Starting at -3 makes the early ShowInterstitial thresholds easy to meet. For a player
		// below level 5 the check is shows >= -1, which holds on the first call.
		deathMinMax = -3;
		note_objectiveIcon = "Test Icon";
		totalNotes = new List<AlmostThereNote>();
	}

	public virtual void Start()
	{
		trRoot = transform.FindChild("Root");
		SceneC = (Core_SceneControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SceneControlSc));
		GuiInApp = (Gui_InRunInappSc)GameObject.Find("Gui_RunInApp").GetComponent(typeof(Gui_InRunInappSc));
		OT = (Core_ObjectiveTrackerSc)GameObject.Find("ObjectivesTracker").GetComponent(typeof(Core_ObjectiveTrackerSc));
		LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
		// Blend 0 starts both plates hidden until the fade drives them.
		backPlateMat.SetFloat("_Blend", 0f);
		SubMat.SetFloat("_Blend", 0f);
		for (int i = 0; i < AnimatedTextMesh.Length; i++)
		{
			AnimatedTextMesh[i].color = new Color(AnimatedTextMesh[i].color.r, AnimatedTextMesh[i].color.g, AnimatedTextMesh[i].color.b, 0f);
		}
		// Unity draws lower render queues first, so SubMat (2997) is drawn before the back plate
		// (2998).
		backPlateMat.renderQueue = 2998;
		SubMat.renderQueue = 2997;
	}

	public virtual void Update()
	{
		if (MenuActive)
		{
			// A coroutine runs synchronously up to its first yield, so most frames finish
			// UpdateBtns at once. Only the skip path actually waits.
			StartCoroutine(UpdateBtns());
			updateBtnsPos();
			UpdateTransparancy();
			UpdateAlmostThereNotes();
			UpdateTimer();
		}
	}

	public virtual void UpdateTimer()
	{
		// Once ressTimer falls below zero, this guard stops any further countdown work.
		if (!(ressTimer <= 0f) && !stopTimer)
		{
			ressTimer -= Time.deltaTime;
			// Shows the whole seconds left. Right after opening, 9.98 displays as 9.
			timerTm.text = Mathf.FloorToInt(ressTimer).ToString();
			if (ressTimer < 0)
			{
				StartCoroutine(((BlendControlSc)GameObject.Find("BlendControl").GetComponent(typeof(BlendControlSc))).AnimateSplashIn());
				ShowCommercialAll();
				DeactivateGui();
				SceneC.DeactivateSession();
				Debug.Log("+++ over");
			}
		}
	}

	public virtual System.Collections.IEnumerator UpdateBtns()
	{
		if (RessBtn.Active)
		{
			// While RessBtn stays active, this starts a Ressurect attempt every frame. Ressurect
			// clears the flag only after the price check passes.
			StartCoroutine(Ressurect());
		}
		if (SkipBtn.Active && !skiplock)
		{
			SkipBtn.Active = false;
			skiplock = true;
			photo.SetActive(false);
			StartCoroutine(((BlendControlSc)GameObject.Find("BlendControl").GetComponent(typeof(BlendControlSc))).AnimateSplashIn());
			// The half-second wait lets the splash animation cover the screen before the menu and
			// session are torn down.
			yield return new WaitForSeconds(0.5f);
			ShowCommercialAll();
			DeactivateGui();
			SceneC.DeactivateSession();
			skiplock = false;
		}
		// The video button is acted on only while an ad is loaded. Clearing its flag first stops a
		// second start on the next frame.
		if (Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded && RVBtn.Active)
		{
			RVBtn.Active = false;
			StartCoroutine(RessurectWithRewardedVideo());
		}
	}

	public virtual void ShowInterstitial(float delay)
	{
		bool hasUnfinishedTask = false;
		MainTask[] tasks = Singleton<ChallengeController>.Instance.challenge.tasks;
		// Checks the first three challenge tasks. A null task or one below full progress counts as
		// unfinished.
		for (int i = 0; i < 3; i++)
		{
			if (RuntimeServices.EqualityOperator(tasks[i], null) || tasks[i].GetTaskProgress() < 1)
			{
				hasUnfinishedTask = true;
				break;
			}
		}
		shows++;
		// Example: at level 3 with deathMinMax 1, the check needs shows >= 3. At level 6 with
		// deathMinMax 0, it needs shows >= 1, which holds on every call. From level 7 up it always
		// holds.
		bool enoughShows = (LC.PlayerLevel < 5) ? (shows >= 2 + deathMinMax) : ((LC.PlayerLevel < 7) ? (shows >= 1 + deathMinMax) : true);
		if ((hasUnfinishedTask || deathMinMax < 0) && enoughShows)
		{
			shows = 0;
			// Random.Range with int arguments excludes the maximum, so this yields 0 or 1 and the
			// next threshold varies.
			deathMinMax = UnityEngine.Random.Range(0, 2);
			MM.CallCommercial(delay, 0f);
		}
	}

	public virtual void ShowCommercialAll()
	{
		Singleton<CommercialController>.Instance.ShowBannerAdvertisement(true);
		ChallengeCheckers.CheckerData checkerData = Singleton<ChallengeController>.Instance.challengeData;
		// Reports the active character, the souls and gems collected in this challenge, and the
		// stored totals read back from IntEnc.
		AnaliticsProxy.SendRaceEnd(string.Empty + SSC.ActiveCharacter, checkerData.collectSouls, checkerData.gems, IntEnc.DeSerializeFromStr("Player_Souls", 0).GetValue(), IntEnc.DeSerializeFromStr("Player_Gems", 0).GetValue());
	}

	public virtual void StopTimer()
	{
		stopTimer = true;
	}

	public virtual System.Collections.IEnumerator RessurectWithRewardedVideo()
	{
		// Without a connection or a loaded ad, the coroutine quits and the timer keeps running.
		if (!Singleton<CommercialController>.Instance.isInternetConnectionValid || !Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded)
		{
			yield break;
		}
		Singleton<CommercialController>.Instance.ShowRewardedVideoAdvertisement(true);
		stopTimer = true;
		// Waits one second in total before reading videoToken, which tells whether the reward was
		// granted.
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.5f);
		if ((bool)Singleton<CommercialController>.Instance.videoToken)
		{
			// Clearing RVRessurect keeps the video button hidden the next time the menu opens, and
			// Ressurect then consumes the token.
			GameInfo.RVRessurect = false;
			StartCoroutine(Ressurect());
		}
		else
		{
			// No reward was granted, so the countdown resumes from where it was frozen.
			stopTimer = false;
		}
	}

	public virtual void UpdateTransparancy()
	{
		// Turning btnAnimMode off resets the fade to 0 at once instead of fading out.
		MenuTransp = ((!btnAnimMode) ? 0f : (MenuTransp + Time.deltaTime * 1.5f));
		backPlateMat.SetFloat("_Blend", Mathf.Clamp01(MenuTransp));
		if (MenuTransp > 1f)
		{
			// The sub plate appears only after the back plate has fully faded in.
			SubMat.SetFloat("_Blend", 1f);
		}
		for (int i = 0; i < AnimatedTextMesh.Length; i++)
		{
			AnimatedTextMesh[i].color = new Color(AnimatedTextMesh[i].color.r, AnimatedTextMesh[i].color.g, AnimatedTextMesh[i].color.b, Mathf.Clamp01(MenuTransp));
		}
	}

	public virtual System.Collections.IEnumerator CallRessurectionGui()
	{
		int previousCalls = fixVar;
		fixVar = fixVar + 1;
		// A second or later call quits here without opening anything.
		if (previousCalls > 0)
		{
			yield break;
		}
		Debug.Log("ResBug: RessurectionGui Call.");
		pauseGroup.gameObject.SetActive(false);
		stopTimer = false;
		if (!(bool)SSC)
		{
			SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		}
		if (!(bool)InAppC)
		{
			InAppC = (Core_InAppControlSc)GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc));
		}
		// A one-time flag in PlayerPrefs. The play-service connect message is sent at most once,
		// and only if the intro has been finished.
		if (PlayerPrefs.GetInt("LateGPC", 0) == 0)
		{
			PlayerPrefs.SetInt("LateGPC", 1);
			if (PlayerPrefs.GetInt("IntroSuperDone") == 1)
			{
				InAppC.SendMessage("ConnectToPlaySertivce");
			}
		}
		bool canCallResurect = true;
		if (canCallResurect)
		{
			MenuActive = true;
			trRoot.gameObject.SetActive(true);
			if (!(bool)SSC)
			{
				SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
			}
			backPlateMat.SetFloat("_Blend", 0f);
			SubMat.SetFloat("_Blend", 0f);
			// The price is one gem more than the resurrections already used. After 2 of them, both
			// labels read 3.
			PriceText[0].text = (SSC.Ressurections + 1).ToString();
			PriceText[1].text = (SSC.Ressurections + 1).ToString();
			btnAnimMode = true;
			ressTimer = 10f;
			AlmostThere();
			skiplock = false;
			// The video button and the matching screenshot layout are used only when rewarded
			// video is enabled in InAppC, an ad is loaded and RVRessurect is still set.
			if (InAppC.RVActive && Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded && GameInfo.RVRessurect)
			{
				RVBtn.gameObject.SetActive(true);
				screenshotMenu.MakeScreenShootMenu(true);
			}
			else
			{
				RVBtn.gameObject.SetActive(false);
				screenshotMenu.MakeScreenShootMenu(false);
			}
		}
		else
		{
			StartCoroutine(((BlendControlSc)GameObject.Find("BlendControl").GetComponent(typeof(BlendControlSc))).AnimateSplashIn());
			yield return new WaitForSeconds(0.5f);
			DeactivateGui();
			SceneC.DeactivateSession();
		}
	}

	public virtual int GetLineCount(string input, int lineLength)
	{
		// Counts wrapped lines by greedy word wrap on single spaces. Example: "ab cd ef" with
		// length 5 gives " ab" (3), then " ab cd" (6) is too long so a new line starts at "cd",
		// then "cd ef" (5) fits, giving 2 lines. The first line carries a leading space.
		string[] words = input.Split(" "[0]);
		string line = string.Empty;
		int result = 1;
		foreach (string word in words)
		{
			string extendedLine = line + " " + word;
			if (extendedLine.Length > lineLength)
			{
				line = word;
				result++;
			}
			else
			{
				line = extendedLine;
			}
		}
		return result;
	}

	public virtual void AlmostThere()
	{
		Debug.Log("ResBug: AlmostThere Call.");
		string text = null;
		if (!OT.GetObjectiveStatus(0))
		{
			MainTask currentObjective = OT.GetCurrentObjective(0);
			// A note appears only when progress is strictly above 0.45 and below 0.999, so
			// finished or barely started objectives are skipped.
			float progress = Mathf.Clamp01(currentObjective.counter / currentObjective.limmit);
			if (!(progress <= 0.45f) && !(progress >= 0.999f))
			{
				AlmostThereNote almostThereNote = new AlmostThereNote();
				almostThereNote.Icon = note_objectiveIcon;
				text = currentObjective.GetMessage();
				text = ResolveTextSize(text, 30);
				almostThereNote.Descr = text;
				totalNotes.Add(almostThereNote);
			}
		}
		if (!OT.GetObjectiveStatus(1))
		{
			MainTask currentObjective2 = OT.GetCurrentObjective(1);
			float progress2 = Mathf.Clamp01(currentObjective2.counter / currentObjective2.limmit);
			if (!(progress2 <= 0.45f) && !(progress2 >= 0.999f))
			{
				AlmostThereNote almostThereNote2 = new AlmostThereNote();
				almostThereNote2.Icon = note_objectiveIcon;
				text = currentObjective2.GetMessage();
				text = ResolveTextSize(text, 30);
				almostThereNote2.Descr = text;
				totalNotes.Add(almostThereNote2);
			}
		}
		if (!OT.GetObjectiveStatus(2))
		{
			MainTask currentObjective3 = OT.GetCurrentObjective(2);
			float progress3 = Mathf.Clamp01(currentObjective3.counter / currentObjective3.limmit);
			if (!(progress3 <= 0.45f) && !(progress3 >= 0.999f))
			{
				AlmostThereNote almostThereNote3 = new AlmostThereNote();
				almostThereNote3.Icon = note_objectiveIcon;
				text = currentObjective3.GetMessage();
				text = ResolveTextSize(text, 30);
				almostThereNote3.Descr = text;
				totalNotes.Add(almostThereNote3);
			}
		}
		// The header fade starts only when at least one note exists.
		if (totalNotes.Count > 0)
		{
			notr_animSwitch = true;
			notr_anim = 0f;
			note_root.SetActive(true);
		}
		// Appends to totalNotes rather than replacing it, so it relies on DeactiveteAlmostThere
		// having emptied the list at the previous close.
		for (int i = 0; i < totalNotes.Count; i++)
		{
			totalNotes[i].Trans = (Transform)UnityEngine.Object.Instantiate(note_Prefab);
			totalNotes[i].Trans.parent = note_root.transform;
			// Stacks notes 0.12 apart along z: index 0 at 0.13, 1 at 0.25, 2 at 0.37.
			totalNotes[i].Trans.localPosition = new Vector3(0.22f, 0f, 0.13f + 0.12f * (float)i);
			totalNotes[i].Trans.localEulerAngles = new Vector3(90f, 180f, 0f);
			totalNotes[i].anim_text = (TextMesh)totalNotes[i].Trans.GetComponent(typeof(TextMesh));
			totalNotes[i].anim_shadow = (TextMesh)totalNotes[i].Trans.FindChild("Shadow").GetComponent(typeof(TextMesh));
			totalNotes[i].anim_icon = totalNotes[i].Trans.FindChild("Icon").renderer.material;
			totalNotes[i].anim_text.text = totalNotes[i].Descr;
			totalNotes[i].anim_shadow.text = totalNotes[i].Descr;
		}
	}

	public virtual void UpdateAlmostThereNotes()
	{
		if (notr_animSwitch)
		{
			// Over one second, header 0 fades to full opacity and header 1 to 75%.
			notr_anim += Time.deltaTime;
			float alpha = Mathf.Clamp01(notr_anim);
			note_headerText[0].color = new Color(note_headerText[0].color.r, note_headerText[0].color.g, note_headerText[0].color.b, alpha);
			float dimmedAlpha = Mathf.Clamp01(notr_anim) * 0.75f;
			note_headerText[1].color = new Color(note_headerText[1].color.r, note_headerText[1].color.g, note_headerText[1].color.b, dimmedAlpha);
		}
	}

	public virtual void DeactiveteAlmostThere()
	{
		// Destroys the note objects before clearing the list, so no instantiated notes are left in
		// the scene.
		for (int i = 0; i < totalNotes.Count; i++)
		{
			UnityEngine.Object.Destroy(totalNotes[i].Trans.gameObject);
		}
		totalNotes.Clear();
		notr_animSwitch = false;
		note_root.SetActive(false);
		note_headerText[0].color = new Color(note_headerText[0].color.r, note_headerText[0].color.g, note_headerText[0].color.b, 0f);
		note_headerText[1].color = new Color(note_headerText[1].color.r, note_headerText[1].color.g, note_headerText[1].color.b, 0f);
	}

	public virtual void DeactivateGui()
	{
		MenuActive = false;
		btnAnimMode = false;
		trRoot.gameObject.SetActive(false);
		MenuTransp = 0f;
		// Calling these once with btnAnimMode off snaps btnAnim and the fade back to 0, so the
		// next opening animates from the start.
		updateBtnsPos();
		UpdateTransparancy();
		DeactiveteAlmostThere();
		photo.SetActive(false);
		pauseGroup.gameObject.SetActive(true);
	}

	public virtual void updateBtnsPos()
	{
		// Element 0 trails element 1 by 0.0365 on z, clamped to [-0.0066, 0.0253]. For example,
		// 0.05 gives 0.0135. Element 2 follows element 3 the same way. Both read positions set on
		// the previous frame, because 1 and 3 are moved afterwards.
		float z = btnEl[1].localPosition.z - 0.0365f;
		btnEl[0].localPosition = new Vector3(btnEl[0].localPosition.x, btnEl[0].localPosition.y, z);
		float z2 = Mathf.Clamp(btnEl[0].localPosition.z, -0.0066f, 0.0253f);
		btnEl[0].localPosition = new Vector3(btnEl[0].localPosition.x, btnEl[0].localPosition.y, z2);
		float z3 = btnEl[3].localPosition.z - 0.0365f;
		btnEl[2].localPosition = new Vector3(btnEl[2].localPosition.x, btnEl[2].localPosition.y, z3);
		float z4 = Mathf.Clamp(btnEl[2].localPosition.z, -0.0066f, 0.0253f);
		btnEl[2].localPosition = new Vector3(btnEl[2].localPosition.x, btnEl[2].localPosition.y, z4);
		if (btnAnimMode)
		{
			btnAnim += Time.deltaTime * 1.3f;
		}
		// Leaving anim mode resets the curve time, so both curves are evaluated at 0.
		if (!btnAnimMode && !(btnAnim <= 0f))
		{
			btnAnim = 0f;
		}
		float z5 = btnAnim_C.Evaluate(btnAnim);
		btnEl[1].localPosition = new Vector3(btnEl[1].localPosition.x, btnEl[1].localPosition.y, z5);
		float z6 = btnAnim_A.Evaluate(btnAnim);
		btnEl[3].localPosition = new Vector3(btnEl[3].localPosition.x, btnEl[3].localPosition.y, z6);
	}

	public virtual System.Collections.IEnumerator Ressurect()
	{
		if (!(bool)SSC)
		{
			SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		}
		if (!(bool)InAppC)
		{
			InAppC = (Core_InAppControlSc)GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc));
		}
		// Uses the same price rule as the labels set in CallRessurectionGui.
		int ResPrice = SSC.Ressurections + 1;
		if (!Singleton<CommercialController>.Instance.videoToken)
		{
			try
			{
				// Without a video token, the attempt stops while gems are short of the price. An
				// exception while reading gems also stops it.
				if (ResPrice - SSC.Cur_Gems.GetValue() > 0)
				{
					yield break;
				}
			}
			catch (Exception)
			{
				yield break;
			}
		}
		// Clearing both flags stops Update from starting more attempts while this one finishes.
		RessBtn.Active = false;
		MenuActive = false;
		if (!Singleton<CommercialController>.Instance.videoToken && SSC.Cur_Gems < ResPrice && InAppC.InAppReady && InAppC.connectionEstablished)
		{
			note_root.SetActive(false);
			GuiInApp.Call_RessInApp(ResPrice - SSC.Cur_Gems.GetValue(), ResPrice);
			// Waits, one frame at a time, until the purchase menu releases its lock.
			while (GuiInApp.MenuLock)
			{
				yield return null;
			}
		}
		if ((bool)Singleton<CommercialController>.Instance.videoToken)
		{
			// The token is used up so a later death cannot reuse it.
			Singleton<CommercialController>.Instance.videoToken = false;
			StartCoroutine(GameInfo.PlayerSc.Resurrect());
			DeactivateGui();
		}
		else if (SSC.Cur_Gems >= ResPrice)
		{
			// Counting the resurrection here raises the next price by one gem.
			SSC.Ressurections = SSC.Ressurections + 1;
			SSC.Pay(0, ResPrice);
			StartCoroutine(GameInfo.PlayerSc.Resurrect());
			DeactivateGui();
		}
		else
		{
			// Neither a token nor enough gems, so the menu becomes active again and the countdown
			// continues.
			MenuActive = true;
		}
	}
}
