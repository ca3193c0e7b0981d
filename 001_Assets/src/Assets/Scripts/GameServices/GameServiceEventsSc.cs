/*
 * Receives game service callbacks and turns them into popups, stat changes and broadcasts.
 * QuestAccepted and ProcessQuestReward open popups through PopUpControlSc, and the reward
 * coroutine adds to the session stats and saves them. ReportEvent forwards run events as messages
 * to this object and its children.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameServiceEventsSc : MonoBehaviour
{

	private Core_SesStatControlSc SSC;

	private PopUpControlSc PopC;

	public GameServiceEventsSc()
	{
	}

	public virtual void Start()
	{
		this.SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		this.PopC = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
	}

	public virtual void QuestAccepted()
	{
		this.PopC.CallPopUp(18);
	}

	public virtual System.Collections.IEnumerator ProcessQuestReward(string Reward)
	{
		// Only this one reward string grants anything: 500 souls and 3 gems.
		if (Reward == "bG9s")
		{
			this.SSC.Cur_Souls = this.SSC.Cur_Souls + (IntEnc)500;
			this.SSC.Cur_Gems = this.SSC.Cur_Gems + (IntEnc)3;
			this.PopC.CallPopUp(17);
			// The short wait lets the popup instance appear before its text is looked up by name.
			yield return new WaitForSeconds(0.05f);
			((TextMesh)GameObject.Find("PopUpMesh_QuestReward(Clone)").transform.FindChild("Pop_Text2").GetComponent(typeof(TextMesh))).text = Singleton<LocalizationController>.Instance.GetStr("500_SOULS_GEMS");
		}
		// Stats are saved even when the reward string did not match.
		this.SSC.SaveCurrentStats();
	}

	public virtual void ReportEvent(GSEventType type, int val)
	{
		// Each event type maps to its own message name and passes val as the argument.
		if (type == GSEventType.RunStarted)
		{
			this.gameObject.BroadcastMessage("inBroadcast_ReportEvent_RunStarted", val);
		}
		if (type == GSEventType.SoulsCollected)
		{
			this.gameObject.BroadcastMessage("inBroadcast_ReportEvent_SoulsCollected", val);
		}
		if (type == GSEventType.DistanceRunned)
		{
			this.gameObject.BroadcastMessage("inBroadcast_ReportEvent_DistanceRunned", val);
		}
	}

	public virtual void Main()
	{
	}
}
