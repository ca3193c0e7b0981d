/*
 * Polls the two popup buttons each frame. Button 0 just closes the popup, while button 1
 * broadcasts the disconnect message to the InAppControl object before closing.
 */
using System;
using UnityEngine;

[Serializable]
public class GSPDisconnectPopupSc1 : MonoBehaviour
{

	private PopUpControlSc PopC;

	private Core_SesStatControlSc SSC;

	public Menu_BtnPopSc[] Btns;

	public GSPDisconnectPopupSc1()
	{
	}

	public virtual void Start()
	{
		this.PopC = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		this.SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
	}

	public virtual void Update()
	{
		this.BtnUpdate();
	}

	public virtual void BtnUpdate()
	{
		if (this.Btns[0].Active)
		{
			// Resetting Active first stops the same press from firing again next frame.
			this.Btns[0].Active = false;
			this.StartCoroutine_Auto(this.PopC.ClosePopUp());
		}
		if (this.Btns[1].Active)
		{
			this.Btns[1].Active = false;
			// Every component on InAppControl or its children that has this method name receives
			// the call.
			GameObject.Find("InAppControl").BroadcastMessage("DisconnectToPlaySertivce");
			this.StartCoroutine_Auto(this.PopC.ClosePopUp());
		}
	}

	public virtual void Main()
	{
	}
}
