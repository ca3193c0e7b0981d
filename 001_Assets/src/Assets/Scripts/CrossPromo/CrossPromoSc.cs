/*
 * Polls the flags of a two-button popup each frame and acts on a pressed button by clearing its
 * flag, then closing the popup through the shared popup controller. The second button first opens
 * an external store link. Start has to run before any press, because it finds the popup controller
 * by scene object name.
 */
using UnityEngine;

[System.Serializable]
public class CrossPromoSc : MonoBehaviour {
	#region Constructor
	#endregion
	
	#region Variables
	private PopUpControlSc PopC;
	private Core_SesStatControlSc SSC;
	
	public Menu_BtnPopSc[] Btns;
	public bool isExit = false;
	#endregion
	#region MonoBehaviour Functions
	public virtual void Start () {
		PopC = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
	}
	
	public virtual void Update () {
		if (isExit) return;
		BtnUpdate();
	}
	#endregion
	#region Functions
	public virtual void BtnUpdate () {
		if (Btns[0].Active) {
			// Clearing the flag first means a press acts once rather than on every frame the flag
			// stays set.
			Btns[0].Active = false;
			StartCoroutine(PopC.ClosePopUp());
		}
		if (Btns[1].Active) {
			Btns[1].Active = false;
			Application.OpenURL("market://details?id=com.torritix.ZombieRHD");
			StartCoroutine(PopC.ClosePopUp());
		}
	}
	#endregion
	
	#region Coroutine Functions
	public virtual void DelayBuy () {
		// SendMessage reaches whatever component on MenuControl has a FreeBuy method, passing 10.
		GameObject.Find("MenuControl").SendMessage("FreeBuy",10);
		StartCoroutine(PopC.ClosePopUp());
	}
	#endregion
}
