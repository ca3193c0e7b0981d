/*
 * Runs the in-game pause menu, the quit confirmation pop-up and a tutorial morph splash. While a
 * session is in progress, Update polls the Active flags of the menu buttons, clears them and
 * reacts. PouseTimeSwitch drives GameInfo.TimeFlow, easing it down to 0 when paused and back up to
 * 1 when released, and the result is mirrored into TimeScale. Releasing the pause runs as a
 * coroutine that waits one real-time second. Reopening the menu cancels that wait through
 * PuseReleaseCancel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TempPauseBtn : MonoBehaviour {
	
	bool Switch = false;
	public float TimeScale = 1;
	/// <summary>
	/// When true, UpdateTime eases GameInfo.TimeFlow toward 0; when false, toward 1.
	/// </summary>
	bool PouseTimeSwitch = false;

	Camera Cam;
	public bool DebugSwitch = false;
	Core_CharacterControllerSc CC;
	Core_SceneControlSc SC;

	public Menu_BtnSc pauseBtn;
	public Menu_BtnSc resBtn;
	public Menu_BtnSc menuBtn;
	
	//tut
	public GameObject TutAnims;
	public Core_TutorialControlSc Tutorial;
	
	public GameObject ConfPop;
	public Menu_BtnPopSc[] ConfBtns;

	//rewarded skip
	public GameObject skipPopUp;
	
	/// <summary>
	/// While true, only the confirmation buttons are polled; the pause, menu and resume buttons are
	/// ignored.
	/// </summary>
	bool confirmation = false;
	/// <summary>
	/// Set in the frame the pause menu opens, so that the same Escape press does not also open the
	/// quit confirmation; cleared at the end of UpdateBtns.
	/// </summary>
	bool clickSwitch = false;
	
	bool releaseBlock = false;
	/// <summary>
	/// Set by IniPauseMenu so that a pending slow release stops without unpausing the game.
	/// </summary>
	public bool PuseReleaseCancel = false;

	public Transform SourceScale;
	
	/// <summary>
	/// Finds objects by name, so CharacterController, GuiCamera and SceneControl must exist in the
	/// scene. The window is scaled one second after start.
	/// </summary>
	IEnumerator Start () {
		CC = (Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent (typeof(Core_CharacterControllerSc));
		Cam = GameObject.Find("GuiCamera").camera;
		SC = (Core_SceneControlSc)GameObject.Find("SceneControl").GetComponent (typeof(Core_SceneControlSc));
		ConfPop.SetActive(false);
		yield return (new WaitForSeconds(1.0f));
		ScalePauseWindow();
	}

	public bool IsActive = false;
	
	// Update is called once per frame
	void Update () {
		
		if(GameInfo.SessionInProgress)
		{
			UpdateBtns();
			UpdateTime();
		}
		
	}
	
	void UpdateTime()
	{
		if(PouseTimeSwitch == true && GameInfo.TimeFlow > 0.00001f)
		{
			// The lerp factor is deltaTime*20. At 60 fps that is about 0.33, so TimeFlow goes
			// roughly 1, 0.67, 0.44 and so on, then snaps to 0 once it is under 0.1.
			GameInfo.TimeFlow = Mathf.Lerp(GameInfo.TimeFlow, 0, Time.deltaTime * 20);
			if(GameInfo.TimeFlow < 0.1f) GameInfo.TimeFlow = 0;
		}
		else
			if(PouseTimeSwitch == false)
		{
			// Lerp only approaches its target, so both ends are snapped. A value under 0.1 jumps
			// to 0.1 so resuming starts visibly, and a value over 0.9 jumps straight to 1.
			if(GameInfo.TimeFlow < 0.1f) GameInfo.TimeFlow = 0.1f;
			if(GameInfo.TimeFlow > 0.9f) GameInfo.TimeFlow = 1;
			GameInfo.TimeFlow = Mathf.Lerp(GameInfo.TimeFlow, 1, Time.deltaTime * 2);
		}
		
		TimeScale = GameInfo.TimeFlow;
	}
	
	void UpdateBtns()
	{
		// if confirmation open
		if(confirmation)
		{
			// reset accept
			if(ConfBtns[0].Active)
			{
				ConfBtns[0].Active = false;
				confirmation = false;
				GameInfo.BtnBlock = false;
				ConfPop.SetActive(false);
				StartCoroutine(PauseRelease(true));
				((Menu_GuiRessurectSc)GameObject.Find("Gui_RessurectWindow").GetComponent (typeof(Menu_GuiRessurectSc))).DeactivateGui();
				SC.DeactivateSession(true);
			}
			
			// reset cancel
			if(ConfBtns[1].Active)
			{
				ConfBtns[1].Active = false;
				ConfPop.SetActive(false);
				confirmation = false;
				GameInfo.BtnBlock = false;
			}
		}
		
		// if no confirmation open
		if(!confirmation)
		{
			
			// pouse btn
			if(pauseBtn.gameObject.active)
			if(pauseBtn.Active || Input.GetKeyDown(KeyCode.Escape))
			if(!CC.Dead)
			{
				pauseBtn.Active = false;
				IniPauseMenu();
				clickSwitch = true;
			}
			
			// menu btn
			if(menuBtn.Active || Input.GetKeyDown(KeyCode.Escape))
			if(!clickSwitch)
			if(!CC.Dead)
			{
				menuBtn.Active = false;
				skipPopUp.SetActive(false);
				GameInfo.BtnBlock = true;
				ConfPop.SetActive(true);
				confirmation = true;
			}
			
			// pause resume btn
			if(resBtn.Active)
			{
				resBtn.Active = false;
				PauseRelease();
			}
		}
		
		
		// The morph splash button is checked whether or not the confirmation is open.
		if(MorphSplashActive && MorphBtn.Active)
		{
			MorphBtn.Active = false;
			DeactivateTutMorphSplash();
		}
		
		clickSwitch = false;
	}
	
	public void PauseRelease()
	{
		UnityEngine.Debug.Log("+++ pause 33");
		StartCoroutine(PauseRelease(false));
	}

	public void ReOpenChallange() => PauseRelease();

	/// <summary>
	/// The menu is hidden immediately. The slow path then waits one second measured by
	/// realtimeSinceStartup, so the wait still runs while TimeFlow is 0. It unpauses only if
	/// IniPauseMenu did not set the cancel flag in the meantime.
	/// </summary>
	public IEnumerator PauseRelease(bool fast)
	{
		skipPopUp.SetActive(false);
		PuseReleaseCancel = false;
		
		DeactivatePauseMenu();
		
		if (!fast)
		{
			float realtimeTimer = Time.realtimeSinceStartup;
			while (realtimeTimer + 1 > Time.realtimeSinceStartup)
			{
				yield return null;
				if (PuseReleaseCancel)
				{
					break;
				}
			}

			if (PuseReleaseCancel == false)
				PouseTimeSwitch = false;
		}

		if (fast)
		{
			GameInfo.TimeFlow = 1.0f;
			PouseTimeSwitch = false;
		}
	}

	public void ScalePauseWindow()
	{
		// Both scale and height follow the camera's orthographic size. For example, a source x of
		// 0.2 with a size of 5 gives a uniform scale of 1. The x value is used for all three axes.
		float width = SourceScale.localScale.x * Cam.orthographicSize;
		Menu_BackPlate.localScale = new Vector3(width, width, width);

		float pos = SourceScale.localPosition.y * Cam.orthographicSize;
		var vector = Menu_BackPlate.localPosition;
		vector.y = pos;
		Menu_BackPlate.localPosition = vector;
	}
	
	/// <summary>
	/// A full-screen ad is requested each time the menu opens. Setting PuseReleaseCancel stops any
	/// release still counting down.
	/// </summary>
	public void IniPauseMenu()
	{
		UnityEngine.Debug.Log("+++ pause 44");
		Adunion4Unity.Instance.ShowFullScreenAd("10");
		IsActive = true;
		skipPopUp.SetActive(false);
		Menu_BackPlate.gameObject.SetActive(true);
		ApplayMenuData();
		PouseTimeSwitch = true;
		resBtn.gameObject.SetActive(true);
		menuBtn.gameObject.SetActive(true);
		pauseBtn.gameObject.SetActive(false);
		PuseReleaseCancel = true;
		ConfPop.SetActive(false);
		if(Tutorial.TutorialActive) TutAnims.SetActive(false);
	}
	
	/// <summary>
	/// Pauses time the same way the menu does, but leaves the resume and menu buttons hidden.
	/// </summary>
	public void IniTutMorphSplash()
	{
		MorphGO.gameObject.SetActive(true);
		PouseTimeSwitch = true;
		MorphSplashActive = true;
		pauseBtn.gameObject.SetActive(false);
		if(Tutorial.TutorialActive) TutAnims.SetActive(false);
	}
	
	public void DeactivateTutMorphSplash()
	{
		UnityEngine.Debug.Log("+++ pause 22");
		MorphGO.gameObject.SetActive(false);
		PouseTimeSwitch = false;
		MorphSplashActive = false;
		pauseBtn.gameObject.SetActive(true);
		if(Tutorial.TutorialActive) TutAnims.SetActive(true);
	}
	
	public void DeactivatePauseMenu()
	{
		UnityEngine.Debug.Log("+++ pause 11");
		IsActive = false;
		Menu_BackPlate.gameObject.SetActive(false);
		resBtn.gameObject.SetActive(false);
		menuBtn.gameObject.SetActive(false);
		pauseBtn.gameObject.SetActive(true);
		if(Tutorial.TutorialActive) TutAnims.SetActive(true);
	}

	/// <summary>
	/// mMenu is looked up by name the first time only. If time was stopped, TimeScale is still
	/// below 0.1 after PauseRelease, because that call only starts the coroutine. IniPauseMenu then
	/// reopens the menu, and its cancel flag ends the pending release.
	/// </summary>
	public void EndRewardedCallback()
	{
		if (!mMenu)   
		{                                                           
			mMenu =  GameObject.Find("MenuControl");                       
		}                                             
		if (IsActive)
			PauseRelease();   
		else if (mMenu)
			mMenu.SendMessage("ReOpenChallange");   
		if (TimeScale < 0.1f)
			IniPauseMenu();
	}
	
	public GameObject mMenu; 
	public Transform Menu_BackPlate;
	
	bool MenuActive = false;
	public GameObject MorphGO;
	public Menu_BtnPopSc MorphBtn;
	bool MorphSplashActive = false;
	
	Core_SesStatControlSc SS;
	Core_LevelControlSc LC;
	public Transform[] MenuElements;
	public Menu_ObjectiveDisplaySc[] ObjectiveDisplay;
	public Transform[] sideElements;

	/// <summary>
	/// The status and level components are looked up once and then kept.
	/// </summary>
	public void ApplayMenuData()
	{
		if(!SS) SS = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent (typeof(Core_SesStatControlSc));
		if(!LC) LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent (typeof(Core_LevelControlSc));

		//props
		MenuElements[0].GetComponent<TextMesh>().text = SS.ScoreSum.ToString();
		MenuElements[1].GetComponent<TextMesh>().text = SS.Souls.ToString();
		MenuElements[2].GetComponent<TextMesh>().text = Mathf.FloorToInt(SS.Distance.GetValue()) + " " + Singleton<LocalizationController>.Instance.GetStr("M_ID");
		
		string levelName = Singleton<LocalizationController>.Instance.GetStr ("LEVEL_ID") + " ";
		string progMessage = " " + Singleton<LocalizationController>.Instance.GetStr ("PROGRESS_ID") + ":";
		MenuElements[3].GetComponent<TextMesh>().text = levelName + LC.PlayerLevel.ToString() + progMessage;
		MenuElements[4].GetComponent<TextMesh>().text = levelName + LC.PlayerLevel.ToString() + progMessage;
		
		// Shows the tasks of level PlayerLevel+1. ObjectiveDisplay needs at least as many entries
		// as that level has tasks.
		for(int i = 0; i < LC.GetLevelData(LC.PlayerLevel+1).LevelChallange.tasks.Length; i++)
		{
			MainTask Task = LC.GetLevelData(LC.PlayerLevel+1).LevelChallange.tasks[i];
			ObjectiveDisplay[i].DisplayObjective(Task.GetMessage(),Task.counter,Task.limmit,i);
		}
		
		// Pins the side elements to the left and right viewport edges, 0.05 units inside.
		Vector3 sidePos = sideElements[2].position;
		sidePos.x = Cam.ViewportToWorldPoint(new Vector3(0,0,0)).x;
		sideElements[2].position = sidePos;

		sidePos = sideElements[0].position;
		sidePos.x = Cam.ViewportToWorldPoint(new Vector3(0,0,0)).x + 0.05f;
		sideElements[0].position = sidePos;

		sidePos = sideElements[1].position;
		sidePos.x = Cam.ViewportToWorldPoint(new Vector3(1,0,0)).x - 0.05f;
		sideElements[1].position = sidePos;

		Transform soundBtns = Menu_BackPlate.FindChild("SounBtns");
		Vector3 soundPos = soundBtns.position;
		soundPos.x = Cam.ViewportToWorldPoint(new Vector3(1,0,0)).x;
		soundBtns.position = soundPos;
		
		// After pinning to the edges, the side elements are held no closer to centre than 0.26
		// local units, which applies when the screen is narrow.
		if(sideElements[0].localPosition.x < 0.26f)
		{
			Vector3 localPos = sideElements[0].localPosition;
			localPos.x = 0.26f;
			sideElements[0].localPosition = localPos;
		}
		if(sideElements[1].localPosition.x > -0.26f)
		{
			Vector3 localPos = sideElements[1].localPosition;
			localPos.x = -0.26f;
			sideElements[1].localPosition = localPos;
		}
	}
}
