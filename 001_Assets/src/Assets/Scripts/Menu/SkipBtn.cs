/*
 * Runs a popup that skips a challenge task. Btns[0] closes the popup. Btns[1] pays gemsCost gems,
 * or can start a gem purchase when the player has too few. Btns[2] plays a rewarded video. The
 * paid route and a successful video both end in DefaultRewardCallBack, which completes the
 * selected task and serializes the challenge. When tempPauseBtn is set, closing only hides this
 * object and the challenge window reopens through the pause button rather than the main menu.
 */
using UnityEngine;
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
		PopC = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		SSC = (((Core_SesStatControlSc)(GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc)))));
		mMenu = (Menu_MainSc)GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc));
		if (!(Singleton<ChallengeController>.Instance.challenge == null))
		{
			// Integer division adds one gem for each full 40 of difficulty. Difficulty 0–39 costs
			// 1 gem; difficulty 85 costs 1 + 2 = 3.
			gemsCost = 1 + (Singleton<ChallengeController>.Instance.challenge.difficulty / 40);
		}
	}
	public virtual void OnEnable ()
	{
		if (!PopC)
		{
			PopC = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		}
		if (!(SSC))
		{
			SSC = (((Core_SesStatControlSc)(GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc)))));
		}
		if (!mMenu)
		{
			mMenu = (Menu_MainSc)GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc));
		}
		if (!(Singleton<ChallengeController>.Instance.challenge == null))
		{
			gemsCost = 1 + (Singleton<ChallengeController>.Instance.challenge.difficulty / 40);
		}
		// With a pause button, Btns[1] drops to -0.2 when the gems don't cover the cost. In the
		// menu it stays at -0.005, and a short-balance press goes to the purchase path in
		// BtnUpdate.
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
		tmpLocapos.y = Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded ? -0.005f : -0.2f;
		Btns[2].transform.localPosition = tmpLocapos;
	}
	public virtual void Update ()
	{
		BtnUpdate();
	}
	public virtual void BtnUpdate ()
	{
		tmpLocapos = Btns[2].transform.localPosition;
		tmpLocapos.y = Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded ? -0.005f : -0.2f;
		Btns[2].transform.localPosition = tmpLocapos;
		// Rewritten every frame, so the label follows the cost that OnEnable recomputes.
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
		// Checked before paying, so a press never spends gems the player lacks. With gemsCost 3, a
		// balance of 2 lands here, while a balance of 3 pays and leaves 0.
		if ((Btns[1].Active && SSC.Cur_Gems < gemsCost))
		{
			Btns[1].Active = false;
			// A purchase is offered only from the menu and only when in-app billing is ready and
			// connected. Otherwise the press is simply cleared.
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
				// Pays and saves first, then completes the task through
				// DefaultRewardCallBack(true), just as a successful video would.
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
					if (Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded)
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
	/// <summary>
	/// A false result, such as a video that failed, leaves the task unchanged.
	/// </summary>
	public virtual void DefaultRewardCallBack (bool isOk)
	{
		if (isOk)
		{
			// Clamped to 0–2, so it always indexes one of the first three tasks and isSkiped
			// entries. For example, an ID of 5 skips task 2.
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
	/// <summary>
	/// Looks up PopC again each time. In menu mode with a found popup control, it runs the popup's
	/// close coroutine. Otherwise it only deactivates this GameObject.
	/// </summary>
	public virtual void MakeCloseCurrentWindow ()
	{
		PopC = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		if (tempPauseBtn == null && PopC != null)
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
