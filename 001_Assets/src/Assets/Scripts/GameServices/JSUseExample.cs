/*
 * A debug GUI with a Connect button that sends ConnectToPlaySertivce to this GameObject. Two
 * handlers only log player connect and disconnect events.
 */
using UnityEngine;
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
