/*
 * Drives a gift popup that lets the player pick gems or souls and an amount, then broadcasts the
 * send request and closes through the shared popup controller. Six buttons are polled each frame:
 * send, cancel, increase, decrease and the two type switches. After every change the amount is
 * clamped between zero and the player's current balance from the session stats.
 */
using System;

using UnityEngine;

using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;

[System.Serializable]
public class GiftPopupSc : MonoBehaviour
{
	private PopUpControlSc PopC;

	private Core_SesStatControlSc SSC;

	public Menu_BtnPopSc[] Btns;

	/// <summary>
	/// Starts at a value matching neither type, so the ChangeGiftType(2) call in Start passes its
	/// inequality check and sets up the souls view.
	/// </summary>
	public int TrgGem = -10;

	public int TrgValue = -100;

	public TextMesh Headettext;

	public TextMesh valueText;

	public Material[] Mats;

	public Transform[] trans;

	public virtual void Start (  )
	{
		PopC = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		ChangeGiftType(2);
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
			// Nothing is sent when the amount is zero, but the popup still closes.
			if ( TrgValue > 0 )
			{
				if ( TrgGem == 2 ) GameObject.Find("InAppControl").BroadcastMessage("inBroadcast_SendGiftSoul", TrgValue);
				if ( TrgGem == 1 ) GameObject.Find("InAppControl").BroadcastMessage("inBroadcast_SendGiftGem", TrgValue);
			}
			StartCoroutine_Auto(PopC.ClosePopUp());
		}
		if ( Btns[1].Active )
		{
			Btns[1].Active = false;
			StartCoroutine_Auto(PopC.ClosePopUp());
		}
		if ( Btns[2].Active )
		{
			Btns[2].Active = false;
			// Gems step by 1 and souls by 100; with 250 souls held, 200 plus 100 is clamped down
			// to 250.
			if ( TrgGem == 1 )
			{
				TrgValue++;
				TrgValue = Mathf.Clamp(TrgValue, 0, SSC.Cur_Gems.GetValue());
			}
			if ( TrgGem == 2 )
			{
				TrgValue+=100;
				TrgValue = Mathf.Clamp(TrgValue, 0, SSC.Cur_Souls.GetValue());
			}
			UpdateValue();
		}
		if ( Btns[3].Active )
		{
			Btns[3].Active = false;
			if ( TrgGem == 1 )
			{
				TrgValue-=1;
				TrgValue = Mathf.Clamp(TrgValue, 0, SSC.Cur_Gems.GetValue());
			}
			if ( TrgGem == 2 )
			{
				TrgValue-=100;
				TrgValue = Mathf.Clamp(TrgValue, 0, SSC.Cur_Souls.GetValue());
			}
			UpdateValue();
		}
		if ( Btns[4].Active )
		{
			Btns[4].Active = false;
			ChangeGiftType(2);
		}
		if ( Btns[5].Active )
		{
			Btns[5].Active = false;
			ChangeGiftType(1);
		}
	}

	public virtual void ChangeGiftType ( int giftType )
	{
		// Does nothing when the type is already selected, so pressing the active type button keeps
		// the current amount.
		if ( TrgGem != giftType )
		{
			TrgGem = giftType;
			if ( giftType == 1 )
			{
				Headettext.text = Singleton<LocalizationController>.Instance.GetStr("SEND_GEMS");
				// Defaults to 1 gem, which the clamp lowers to 0 when the gem balance is 0.
				TrgValue = 1;
				TrgValue = Mathf.Clamp(TrgValue, 0, SSC.Cur_Gems.GetValue());
				// The chosen type's icon gets blend 1 and the larger scale, the other gets blend
				// 0.5 and the smaller scale; for gems that is trans[1], for souls trans[0].
				trans[0].renderer.material.SetFloat("_Blend", 0.5f);
				trans[1].renderer.material.SetFloat("_Blend", 1f);
				trans[0].localScale = new Vector3(0.006f, 0.006f, 0.006f);
				trans[1].localScale = new Vector3(0.008f, 0.008f, 0.008f);
			}
			if ( giftType == 2 )
			{
				Headettext.text = Singleton<LocalizationController>.Instance.GetStr("SEND_SOULS");
				TrgValue = 500;
				TrgValue = Mathf.Clamp(TrgValue, 0, SSC.Cur_Souls.GetValue());
				trans[0].renderer.material.SetFloat("_Blend", 1f);
				trans[1].renderer.material.SetFloat("_Blend", 0.5f);
				trans[1].localScale = new Vector3(0.006f, 0.006f, 0.006f);
				trans[0].localScale = new Vector3(0.008f, 0.008f, 0.008f);
			}
			UpdateValue();
		}
	}

	public virtual void UpdateValue (  )
	{
		valueText.text = TrgValue.ToString();
	}

	public virtual void Main (  )
	{
	}

}
