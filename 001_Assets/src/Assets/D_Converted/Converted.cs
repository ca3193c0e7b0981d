using UnityEngine;
using System.Collections;
[System.Serializable]
public class SkyboxChanger : MonoBehaviour
{
public SkyboxChanger()
{
}
public skyboxChangeType ChangeType;

public virtual void OnTriggerEnter (Collider other)
{
	(((Core_GeneratorSc)(GameObject.Find("GeneratorControl").GetComponent(typeof(Core_GeneratorSc))))).ChangeSkybox(ChangeType);
}
}
[System.Serializable]
public class FreBtn : MonoBehaviour
{
public FreBtn()
{
	gemsCost = 1;
}
private PopUpControlSc PopC;

private Core_SesStatControlSc SSC;

private Menu_MainSc mMenu;

public Menu_BtnPopSc[] Btns;

public int gemsCost;

public TextMesh gemsCostTextmesh;

public TempPauseBtn tempPauseBtn;

public Vector3 tmpLocapos;

public virtual void Start ()
{
	PopC = (((PopUpControlSc)(GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc)))));
	SSC = (((Core_SesStatControlSc)(GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc)))));
	mMenu = (((Menu_MainSc)(GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc)))));
}
public virtual void OnEnable ()
{
	if (!(PopC))
	{
		PopC = (((PopUpControlSc)(GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc)))));
	}
	if (!(SSC))
	{
		SSC = (((Core_SesStatControlSc)(GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc)))));
	}
	if (!(mMenu))
	{
		mMenu = (((Menu_MainSc)(GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc)))));
	}
	tmpLocapos = Btns[1].transform.localPosition;
	tmpLocapos.y = -0.005f;
	Btns[1].transform.localPosition = tmpLocapos;
	tmpLocapos = Btns[2].transform.localPosition;
	tmpLocapos.y = ((Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded)) ? ((-0.005f)) : ((-0.2f));
	Btns[2].transform.localPosition = tmpLocapos;
}
public virtual void Update ()
{
	BtnUpdate();
}
public virtual void BtnUpdate ()
{
	tmpLocapos = Btns[2].transform.localPosition;
	tmpLocapos.y = ((Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded)) ? ((-0.005f)) : ((-0.2f));
	Btns[2].transform.localPosition = tmpLocapos;
	if (this.transform.parent.childCount > 1)
	{
		this.transform.parent.GetChild(0).gameObject.SetActive(false);
	}
	if (Btns[0].Active)
	{
		Btns[0].Active = false;
		MakeCloseCurrentWindow();
	}
	if (Btns[1].Active)
	{
		Btns[1].Active = false;
		MakeCloseCurrentWindow();
		OpenOfferWall();
	}
	else
	{
		if (Btns[2].Active)
		{
			Btns[2].Active = false;
			if ((Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded))
			{
				MakeCloseCurrentWindow();
				Singleton<CommercialController>.Instance.ShowRewardedVideoAdvertisement(new System.Action<bool>(SSC.FreePopUpVireoCallBack));
			}
		}
	}
}
public virtual void OpenOfferWall ()
{
}
public virtual void MakeCloseCurrentWindow ()
{
	StartCoroutine_Auto(PopC.ClosePopUp());
}
}
[System.Serializable]
public class SkipBtn : MonoBehaviour
{
public SkipBtn()
{
	gemsCost = 1;
}
private PopUpControlSc PopC;

private Core_SesStatControlSc SSC;

private Menu_MainSc mMenu;

public Menu_BtnPopSc[] Btns;

public int gemsCost;

public TextMesh gemsCostTextmesh;

public TempPauseBtn tempPauseBtn;

public Vector3 tmpLocapos;

public virtual void Start ()
{
	PopC = (((PopUpControlSc)(GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc)))));
	SSC = (((Core_SesStatControlSc)(GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc)))));
	mMenu = (((Menu_MainSc)(GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc)))));
	if (!(Singleton<ChallengeController>.Instance.challenge == null))
	{
		gemsCost = 1 + (Singleton<ChallengeController>.Instance.challenge.difficulty / 40);
	}
}
public virtual void OnEnable ()
{
	if (!(PopC))
	{
		PopC = (((PopUpControlSc)(GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc)))));
	}
	if (!(SSC))
	{
		SSC = (((Core_SesStatControlSc)(GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc)))));
	}
	if (!(mMenu))
	{
		mMenu = (((Menu_MainSc)(GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc)))));
	}
	if (!(Singleton<ChallengeController>.Instance.challenge == null))
	{
		gemsCost = 1 + (Singleton<ChallengeController>.Instance.challenge.difficulty / 40);
	}
	if (tempPauseBtn != null)
	{
		tmpLocapos = Btns[1].transform.localPosition;
		tmpLocapos.y = ((!((SSC.Cur_Gems < gemsCost)))) ? ((-0.005f)) : ((-0.2f));
		Btns[1].transform.localPosition = tmpLocapos;
	}
	else
	{
		tmpLocapos = Btns[1].transform.localPosition;
		tmpLocapos.y = -0.005f;
		Btns[1].transform.localPosition = tmpLocapos;
	}
	tmpLocapos = Btns[2].transform.localPosition;
	tmpLocapos.y = ((Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded)) ? ((-0.005f)) : ((-0.2f));
	Btns[2].transform.localPosition = tmpLocapos;
}
public virtual void Update ()
{
	BtnUpdate();
}
public virtual void BtnUpdate ()
{
	tmpLocapos = Btns[2].transform.localPosition;
	tmpLocapos.y = ((Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded)) ? ((-0.005f)) : ((-0.2f));
	Btns[2].transform.localPosition = tmpLocapos;
	gemsCostTextmesh.text = string.Empty+(gemsCost);
	if (this.transform.parent.childCount > 1)
	{
		this.transform.parent.GetChild(0).gameObject.SetActive(false);
	}
	if (Btns[0].Active)
	{
		Btns[0].Active = false;
		MakeCloseCurrentWindow();
		Debug.Log("+++ close x");
	}
	if ((Btns[1].Active && SSC.Cur_Gems < gemsCost))
	{
		Btns[1].Active = false;
		if (((GameInfo.MainMenu.IPC.InAppReady && GameInfo.MainMenu.IPC.connectionEstablished)) && (tempPauseBtn == null))
		{
			MakeCloseChalangeWindow();
			MakeCloseCurrentWindow();
			GameInfo.MainMenu.MiniInApp.Call_BuyGems(1, 1);
		}
	}
	else
	{
		if (Btns[1].Active)
		{
			SSC.Cur_Gems -= (IntEnc)gemsCost;
			SSC.SaveCurrentStats();
			MakeCloseChalangeWindow();
			Btns[1].Active = false;
			DefaultRewardCallBack(true);
		}
		else
		{
			if (Btns[2].Active)
			{
				Btns[2].Active = false;
				Debug.Log("+++ free revive");
				if ((Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded))
				{
					if (tempPauseBtn == null)
					{
						mMenu.ReOpenChallange();
					}
					MakeCloseCurrentWindow();
					Singleton<CommercialController>.Instance.ShowRewardedVideoAdvertisement(new System.Action<bool>(DefaultRewardCallBack));
				}
			}
		}
	}
}
public virtual void DefaultRewardCallBack (bool isOk)
{
	if (isOk)
	{
		int CID = Mathf.Clamp(Singleton<ChallengeController>.Instance.currentChallengeSkipID, 0, 2);
		Singleton<ChallengeController>.Instance.challenge.tasks[CID].counter = Singleton<ChallengeController>.Instance.challenge.tasks[CID].limmit;
		Singleton<ChallengeController>.Instance.challenge.tasks[CID].isCompleted = true;
		Singleton<ChallengeController>.Instance.challenge.isSkiped[CID] = 1;
		MakeCloseChalangeWindow();
		MakeCloseCurrentWindow();
		if (tempPauseBtn != null)
		{
			tempPauseBtn.IniPauseMenu();
		}
		Singleton<ChallengeController>.Instance.Serrialize();
	}
}
public virtual void MakeCloseCurrentWindow ()
{
	PopC = (((PopUpControlSc)(GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc)))));
	if ((tempPauseBtn == null && PopC != null))
	{
		StartCoroutine_Auto(PopC.ClosePopUp());
	}
	else
	{
		this.gameObject.SetActive(false);
	}
}
public virtual void MakeCloseChalangeWindow ()
{
	if (tempPauseBtn != null)
	{
		tempPauseBtn.ReOpenChallange();
	}
	else
	{
		mMenu.ReOpenChallange();
	}
}
}
[System.Serializable]
public class Converter : MonoBehaviour
{
public Converter()
{
}
public static LevelData ChallengeToLevelData (Challenge challenge)
{
	LevelData lvl = new LevelData();
	lvl.LevelReward = new LevelRewardObject[challenge.rewards.Length];
	for (var i = 0; i < challenge.rewards.Length; i++)
	{
		lvl.LevelReward[i] = RewardToLvlRewardObject(challenge.rewards[i]);
	}
	return lvl;
}
public static LevelRewardObject RewardToLvlRewardObject (RewardInfo rewardInfo)
{
	switch (rewardInfo.type)
	{
	case RewardInfo.Type.REWARD_BoostLevel:
		return (new LevelRewardBoost());
	case RewardInfo.Type.REWARD_PickUp:
		return (new LevelRewardPickUp( (PickUpType)rewardInfo.value));
	case RewardInfo.Type.REWARD_Multiplier:
		return (new LevelRewardMultiplier());
	case RewardInfo.Type.REWARD_CollectedSoulValue:
		return (new LevelRewardCollectedSoulValue());
	case RewardInfo.Type.REWARD_Gems:
		return (new LevelRewardGems (rewardInfo.power));
	default:
		return (new LevelRewardMultiplier());
	}
}
public static LevelRewardObject[] RewardToLvlRewardObject (RewardInfo[] rewardInfo)
{
	LevelRewardObject[] lvlRewards = new LevelRewardObject[rewardInfo.Length];
	for (var i = 0; i < rewardInfo.Length; i++)
	{
		lvlRewards[i] = RewardToLvlRewardObject(rewardInfo[i]);
	}
	return lvlRewards;
}
}
[System.Serializable]
public class FireFxSc : MonoBehaviour
{
public Texture2D[] TextureSequence;

private int CurTex;

public float FrameStep;

private float timer;

public virtual void Start ()
{
	CurTex = Random.Range(0, TextureSequence.Length - 1);
}
public virtual void Update ()
{
	if (timer < Time.time)
	{
		timer = FrameStep + Time.time;
		CurTex++;
		if (CurTex > TextureSequence.Length - 1)
		{
			CurTex = 0;
		}
		this.transform.renderer.material.SetTexture("_MainTex", TextureSequence[CurTex]);
	}
}
}
[System.Serializable]
public class JSUseExample : MonoBehaviour
{
public JSUseExample()
{
}
public virtual void OnGUI ()
{
	if (GUI.Button(new Rect(10, 70, 200, 70), "Connect"))
	{
		this.gameObject.SendMessage("ConnectToPlaySertivce");
	}
}
public virtual void PlayerConnectd ()
{
	Debug.Log("Player Connected Event received");
}
public virtual void PlayerDisconected ()
{
	Debug.Log("Player Disconected Event received");
}
}
[System.Serializable]
public class SkipOrHellInCode : MonoBehaviour
{
public Menu_BtnSc btn;

public Core_TutorialControlSc tut;

public TempPauseBtn tmpMenu;

public bool showUp;

public float showUpTimer;

public virtual void Start ()
{
	showUpTimer = 0;
	showUp = false;
	float sin = Mathf.Lerp(this.transform.localPosition.y, -0.786f, 0.075f);
	Vector3 tmpstr = this.transform.localPosition;
	tmpstr.y = sin;
	this.transform.localPosition = tmpstr;
}
public virtual void Restart ()
{
	this.enabled = true;
	Start();
	if (PlayerPrefs.GetInt("Tut_3") == 1)
	{
		this.gameObject.SetActive(false);
	}
}
public virtual void PressSkip ()
{
	if (tut.TutorialActive)
	{
		showUpTimer = 9;
		tut.DeactivateTutorial();
		PlayerPrefs.SetInt("Tut_1", 1);
		PlayerPrefs.SetInt("Tut_2", 1);
		PlayerPrefs.SetInt("Tut_3", 1);
		tmpMenu.PauseRelease();
	}
}
public virtual void Update ()
{
	if (tut.TutorialActive)
	{
		showUp = true;
	}
	else
	{
		if ((PlayerPrefs.GetInt("Tut_3") == 1 && !(showUpTimer >= 9)))
		{
			showUpTimer = 9;
		}
	}
	if (showUp)
	{
		showUpTimer += Time.deltaTime;
		if (!(showUpTimer <= 9))
		{
			float sin = Mathf.Lerp(this.transform.localPosition.z, -0.786f, 0.075f);
			Vector3 tmpstr = this.transform.localPosition;
			tmpstr.z = sin;
			this.transform.localPosition = tmpstr;
		}
		else
		{
			float cost = Mathf.Lerp(this.transform.localPosition.z, -0.567f, 0.075f);
			Vector3 tmpstr = this.transform.localPosition;
			tmpstr.z = cost;
			this.transform.localPosition = tmpstr;
		}
		if (!(showUpTimer <= 15))
		{
			this.enabled = false;
		}
	}
}
}
[System.Serializable]
public class TimerStartUp : MonoBehaviour
{
public TextMesh timer;

public Core_InAppControlSc CoreInApp;

public virtual void Start ()
{
	CoreInApp = (((Core_InAppControlSc)(GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc)))));
	Update();
}
public virtual void Update ()
{
	if (CoreInApp.IsSpecialInApp())
	{
		string tex = (string)CoreInApp.GetSpecialTime();
		timer.text = tex;
	}
	else
	{
		this.gameObject.SetActive(false);
	}
}
}
[System.Serializable]
public class AndroidNativeReciverJs : MonoBehaviour
{
private Core_InAppControlSc InApp;

public bool gameServiceSigned;

public virtual void Start ()
{
	InApp = (((Core_InAppControlSc)(this.gameObject.GetComponent(typeof(Core_InAppControlSc)))));
}
public virtual void inBroadcast_GiftPay_Souls (int trgValue)
{
	((Core_SesStatControlSc)(GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc)))).Cur_Souls -= (IntEnc)trgValue;
	((Core_SesStatControlSc)(GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc)))).SaveCurrentStats();
}
public virtual void inBroadcast_GiftPay_Gems (int trgValue)
{
	((Core_SesStatControlSc)(GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc)))).Cur_Gems -= (IntEnc)trgValue;
	((Core_SesStatControlSc)(GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc)))).SaveCurrentStats();
}
public virtual IEnumerator inBroadcast_ReciveGift_Gems (int trgValue)
{
	((Core_SesStatControlSc)(GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc)))).Cur_Gems += (IntEnc)trgValue;
	((PopUpControlSc)(GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc)))).CallPopUp(11);
	yield return new WaitForSeconds(0.05f);
	if ((GameObject.Find("PopUpMesh_RecivedGiftGem(Clone)")))
	{
		((TextMesh)(((Component)GameObject.Find("PopUpMesh_RecivedGiftGem(Clone)").transform.FindChild("Pop_Text2")).GetComponent(typeof(TextMesh)))).text = trgValue.ToString()+" "+Singleton<LocalizationController>.Instance.GetStr("GEMS_ID_IN_RECIVE_POPUP");
	}
}
public virtual IEnumerator inBroadcast_ReciveGift_Souls (int trgValue)
{
	((Core_SesStatControlSc)(GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc)))).Cur_Souls += (IntEnc)trgValue;
	((PopUpControlSc)(GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc)))).CallPopUp(12);
	yield return new WaitForSeconds(0.05f);
	if ((GameObject.Find("PopUpMesh_RecivedGiftSoul(Clone)")))
	{
		((TextMesh)(((Component)GameObject.Find("PopUpMesh_RecivedGiftSoul(Clone)").transform.FindChild("Pop_Text2")).GetComponent(typeof(TextMesh)))).text = trgValue.ToString()+" "+Singleton<LocalizationController>.Instance.GetStr("SOULS_ID_IN_RECIVE_POPUP");
	}
}
public virtual void GetLeaderboards ()
{
	this.gameObject.BroadcastMessage("inBroadcast_GetLeaderboards");
}
public virtual void GetAchivements ()
{
	this.gameObject.BroadcastMessage("inBroadcast_GetAchievements");
}
public virtual void GetGiftBox ()
{
	this.gameObject.BroadcastMessage("inBroadcast_GetGiftBox");
}
public virtual void CommitScoreTo_ScoreBoard (int score)
{
	this.gameObject.BroadcastMessage("inBroadcast_CommitScoreTo_ScoreBoard", score);
}
public virtual void CommitDistanceTo_DistanceBoard (int distance)
{
	this.gameObject.BroadcastMessage("inBroadcast_CommitDistanceTo_DistanceBoard", distance);
}
public virtual void ReportAchivement (string achId)
{
	this.gameObject.BroadcastMessage("inBroadcast_CompleteAchivement", achId);
}
public virtual void GetQuests ()
{
	this.gameObject.BroadcastMessage("inBroadcast_GetQuestUI");
}
public virtual void inBroadcast_GameServiceSigned (bool trgState)
{
	gameServiceSigned = trgState;
}
}
