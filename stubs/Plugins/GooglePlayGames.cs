// Stand-in for the Google Play games bridge plug-in (its receivers on "InAppControl"): connecting signs in and tells AndroidNativeReciverJs, disconnecting signs out, the rest print what was asked.
using UnityEngine;

public class GooglePlayGamesBridge : MonoBehaviour
{
	public bool signedIn;

	public void ConnectToPlaySertivce()
	{
		SetSignedIn(true);
	}

	public void DisconnectToPlaySertivce()
	{
		SetSignedIn(false);
	}

	private void SetSignedIn(bool state)
	{
		signedIn = state;
		PlayerPrefs.SetInt("GC_connected", state ? 1 : 0);
		Debug.Log("[PlayGames] " + (state ? "signed in" : "signed out"));
		GameObject target = GameObject.Find("InAppControl");
		(target != null ? target : gameObject).BroadcastMessage("inBroadcast_GameServiceSigned", state);
	}

	private void Asked(string what)
	{
		Debug.Log("[PlayGames] " + what + (signedIn ? "" : " (not signed in)"));
	}

	public void inBroadcast_GetLeaderboards()
	{
		Asked("show leaderboards");
	}

	public void inBroadcast_GetAchievements()
	{
		Asked("show achievements");
	}

	public void inBroadcast_GetGiftBox()
	{
		Asked("show gift box");
	}

	public void inBroadcast_GetQuestUI()
	{
		Asked("show quests");
	}

	public void inBroadcast_CommitScoreTo_ScoreBoard(int score)
	{
		Asked("commit score " + score);
	}

	public void inBroadcast_CommitDistanceTo_DistanceBoard(int distance)
	{
		Asked("commit distance " + distance);
	}

	public void inBroadcast_CompleteAchivement(string achievementId)
	{
		Asked("complete achievement " + achievementId);
	}

	public void inBroadcast_SendGiftSoul(int value)
	{
		Asked("send gift of " + value + " souls");
	}

	public void inBroadcast_SendGiftGem(int value)
	{
		Asked("send gift of " + value + " gems");
	}

	public void inBroadcast_ReportEvent_RunStarted(int value)
	{
		Asked("event RunStarted " + value);
	}

	public void inBroadcast_ReportEvent_SoulsCollected(int value)
	{
		Asked("event SoulsCollected " + value);
	}

	public void inBroadcast_ReportEvent_DistanceRunned(int value)
	{
		Asked("event DistanceRunned " + value);
	}
}
