/*
 * Quit-confirmation popup. On Start it shows a full-screen ad and finds the popup and session
 * controllers by scene object name. Each frame it then polls two buttons: button 0 or the Escape
 * key closes the popup, and button 1 quits the application.
 */
using System;
[Serializable]
public class AndroidQuitPop : UnityEngine.MonoBehaviour
{
	PopUpControlSc PopC;
	Core_SesStatControlSc SSC;
	public Menu_BtnPopSc[] Btns;
	
	public virtual void  Start()
	{
		UnityEngine.Debug.Log("+++ game exit");
		Adunion4Unity.Instance.ShowFullScreenAd("10");
		this.PopC = (PopUpControlSc)UnityEngine.GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		this.SSC = (Core_SesStatControlSc)UnityEngine.GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
	}
	
	public virtual void  Update()
	{
		this.BtnUpdate();
	}
	
	public virtual void  BtnUpdate()
	{
		// Active flags are cleared before acting, so one press is handled once rather than on
		// every frame.
		if (this.Btns[0].Active || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			this.Btns[0].Active = false;
			this.StartCoroutine_Auto(this.PopC.ClosePopUp());
		}
		if (this.Btns[1].Active)
		{
			this.Btns[1].Active = false;
			UnityEngine.Application.Quit();
			this.StartCoroutine_Auto(this.PopC.ClosePopUp());
		}
	}
}
