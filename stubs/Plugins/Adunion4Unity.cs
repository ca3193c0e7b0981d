// Stand-in for the Adunion4Unity ad plug-in: prints each full-screen ad request.
using UnityEngine;

public class Adunion4Unity
{
	public static readonly Adunion4Unity Instance = new Adunion4Unity();

	public void ShowFullScreenAd(string placement)
	{
		Debug.Log("[Adunion] ShowFullScreenAd(" + placement + ")");
	}
}
