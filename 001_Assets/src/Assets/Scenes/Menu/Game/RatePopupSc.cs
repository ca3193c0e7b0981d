/*
 * Polls two buttons on a rating popup. The first only closes the popup through the shared popup
 * controller. The second opens a store page with Application.OpenURL and then closes the popup.
 */
using System;

using UnityEngine;

using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;

[System.Serializable]
public class RatePopupSc : MonoBehaviour
{
	private PopUpControlSc PopC;

	private Core_SesStatControlSc SSC;

	public Menu_BtnPopSc[] Btns;

	public virtual void Start (  )
	{
		PopC = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
	}

	public virtual void Update (  )
	{
		BtnUpdate();
	}

	public virtual void BtnUpdate (  )
	{
		if ( Btns[0].Active )
		{
			Btns[0].Active = false;
			StartCoroutine_Auto(PopC.ClosePopUp());
		}
		if ( Btns[1].Active )
		{
			Btns[1].Active = false;
			Application.OpenURL("market://details?id=com.EllebexGames.SpiritRun&hl/");
			StartCoroutine_Auto(PopC.ClosePopUp());
		}
	}

	public virtual void Main (  )
	{
	}

}
