/*
 * Runs a three-button popup by polling. Each frame BtnUpdate reads and clears the Active flags.
 * Btns[0] closes the popup. Btns[1] closes it and calls OpenOfferWall. Btns[2] closes it and plays
 * a rewarded video, whose result goes to SSC.FreePopUpVireoCallBack. Btns[2] sits at one of two
 * heights depending on whether a video is loaded.
 */
using UnityEngine;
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
		PopC = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		mMenu = (Menu_MainSc)GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc));
	}
	/// <summary>
	/// OnEnable can run before Start on the first activation, so any controller that is not yet set
	/// is looked up here too.
	/// </summary>
	public virtual void OnEnable ()
	{
		if (!PopC)
		{
			PopC = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		}
		if (!SSC)
		{
			SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		}
		if (!mMenu)
		{
			mMenu = (Menu_MainSc)GameObject.Find("MenuControl").GetComponent(typeof(Menu_MainSc));
		}
		tmpLocapos = Btns[1].transform.localPosition;
		tmpLocapos.y = -0.005f;
		Btns[1].transform.localPosition = tmpLocapos;
		tmpLocapos = Btns[2].transform.localPosition;
		// -0.005 when a rewarded video is loaded, -0.2 when it is not. BtnUpdate repeats this each
		// frame so the button follows the ad's state.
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
		// While the parent has more than one child, its first child is turned off on every frame.
		if (this.transform.parent.childCount > 1)
		{
			this.transform.parent.GetChild(0).gameObject.SetActive(false);
		}
		if (Btns[0].Active)
		{
			Btns[0].Active = false;
			MakeCloseCurrentWindow();
		}
		// The else places Btns[2] behind Btns[1]. If both are Active in the same frame, only
		// Btns[1] is handled, and Btns[2] waits for the next frame.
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
				// With no video loaded, a press only clears the flag and the popup stays open.
				if (Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded)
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
