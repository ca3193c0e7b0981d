/*
 * Receives game-service and gift messages by method name. The inBroadcast_ receivers change the
 * session's soul and gem balances. Gift receipts also open a popup and write the amount into it.
 * The Get, Commit and Report methods pass each request on as an inBroadcast_ message to every
 * component on this GameObject and its children. gameServiceSigned holds the latest sign-in state
 * delivered through inBroadcast_GameServiceSigned.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class AndroidNativeReciverJs : MonoBehaviour
{
	private Core_InAppControlSc InApp;

	public bool gameServiceSigned;

	public virtual void Start ()
	{
		InApp = (Core_InAppControlSc)this.gameObject.GetComponent(typeof(Core_InAppControlSc));
	}
	/// <summary>
	/// Subtracts trgValue from the souls balance through the IntEnc conversion, then saves right
	/// away so the lower balance persists.
	/// </summary>
	public virtual void inBroadcast_GiftPay_Souls (int trgValue)
	{
		((Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc))).Cur_Souls -= (IntEnc)trgValue;
		((Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc))).SaveCurrentStats();
	}
	public virtual void inBroadcast_GiftPay_Gems (int trgValue)
	{
		((Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc))).Cur_Gems -= (IntEnc)trgValue;
		((Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc))).SaveCurrentStats();
	}
	/// <summary>
	/// Adds the gems, then opens popup 11. The 0.05 s wait gives the popup's clone time to appear
	/// before its Pop_Text2 line is filled. For trgValue 5 the line reads "5 " followed by the
	/// localized label. If the clone is not found, only the balance changes.
	/// </summary>
	public virtual IEnumerator inBroadcast_ReciveGift_Gems (int trgValue)
	{
		((Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc))).Cur_Gems += (IntEnc)trgValue;
		((PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc))).CallPopUp(11);
		yield return new WaitForSeconds(0.05f);
		if (GameObject.Find("PopUpMesh_RecivedGiftGem(Clone)"))
		{
			((TextMesh)GameObject.Find("PopUpMesh_RecivedGiftGem(Clone)").transform.FindChild("Pop_Text2").GetComponent(typeof(TextMesh))).text = trgValue.ToString()+" "+Singleton<LocalizationController>.Instance.GetStr("GEMS_ID_IN_RECIVE_POPUP");
		}
	}
	/// <summary>
	/// Same flow as the gem gift, but for souls and popup 12.
	/// </summary>
	public virtual IEnumerator inBroadcast_ReciveGift_Souls (int trgValue)
	{
		((Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc))).Cur_Souls += (IntEnc)trgValue;
		((PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc))).CallPopUp(12);
		yield return new WaitForSeconds(0.05f);
		if (GameObject.Find("PopUpMesh_RecivedGiftSoul(Clone)"))
		{
			((TextMesh)GameObject.Find("PopUpMesh_RecivedGiftSoul(Clone)").transform.FindChild("Pop_Text2").GetComponent(typeof(TextMesh))).text = trgValue.ToString()+" "+Singleton<LocalizationController>.Instance.GetStr("SOULS_ID_IN_RECIVE_POPUP");
		}
	}
	public virtual void GetLeaderboards ()
	{
		// BroadcastMessage reaches this GameObject and all its children. With the default options
		// it logs an error when no component has the method.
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
		// The score travels as the message argument, so the receiver must take one int parameter.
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
		// Only records the state; nothing here reacts to it.
		gameServiceSigned = trgState;
	}
}
