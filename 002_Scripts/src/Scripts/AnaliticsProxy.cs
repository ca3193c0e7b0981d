/*
 * Sends named custom events to Unity Analytics. Each public sender first starts the SDK once per
 * run. It then fills the shared cachedAttributes dictionary and passes it to SendCustomAtribute,
 * which posts the event and empties the dictionary. The dictionary is shared and is cleared only
 * after a send, so sends must not interleave: a key left over from an earlier call would make the
 * next Add throw on a duplicate key. The install event is sent at most once per device, tracked by
 * a PlayerPrefs flag.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class AnaliticsProxy {
	
	/// <summary>
	/// Set by Awake on its first call, so StartSDK runs only once per run no matter how many
	/// senders call Awake.
	/// </summary>
	static bool isinit=false;
	
	static void Awake(){
		if(isinit)
		{
			return;
		}
		isinit=true;
		UnityAnalytics.StartSDK ("YOUR_UNITY_ANALYTICS_PROJECT_ID");
	}	
	
	static string tag_endRace="RaceEnd";
	static string tag_cross_PromoS="CrossPromoStartScreen";
	static string tag_cross_PromoG="CrossPromoGameScreen";
	static string tag_cross_install="CrossPromoInstall";
	
	
	public static Dictionary<string,object> cachedAttributes=new Dictionary<string, object> ();
	
	static bool isInstalled=false;
	
	/// <summary>
	/// Clearing after the send lets the next sender Add the same keys again without a duplicate-key
	/// exception.
	/// </summary>
	public static void SendCustomAtribute(string tagEvent, ref Dictionary<string,object> cachedAttributes)
	{
		Awake ();
		UnityAnalytics.CustomEvent (tagEvent,cachedAttributes);
		cachedAttributes.Clear ();
	}
	public static void SendRaceEnd(string character, int souls, int gems, int totalSouls, int totalGems)
	{
		Awake ();
		cachedAttributes.Add ("character", character);
		cachedAttributes.Add ("souls", souls);
		cachedAttributes.Add ("gems", gems);
		cachedAttributes.Add ("totalSouls", totalSouls);
		cachedAttributes.Add ("totalGems", totalGems);
		SendCustomAtribute (tag_endRace, ref cachedAttributes);
		
		Debug.Log ("SendRaceEnd: ch="+character+" s="+souls+" g="+gems+" ts="+totalSouls+" tg="+totalGems);
	}
	
	public static void SendTapCrossPromoOnStart(string name, bool isPressed, bool isReward)
	{
		Awake ();
		cachedAttributes.Add ("promoName", name);
		// Booleans go out as "Y"/"N" strings rather than as bool values.
		cachedAttributes.Add ("isPressed", isPressed?"Y":"N");
		cachedAttributes.Add ("isReward", isReward?"Y":"N");
		SendCustomAtribute (tag_cross_PromoS, ref cachedAttributes);
		
		Debug.Log ("ANALYTIC: tag="+tag_cross_PromoS+" name="+name+" ispressed="+isPressed+" isReward="+isReward);
	}
	
	public static void SendTapCrossPromoOnGame(string name, bool isPressed, bool isReward)
	{
		Awake ();
		cachedAttributes.Add ("promoName", name);
		cachedAttributes.Add ("isPressed", isPressed?"Y":"N");
		cachedAttributes.Add ("isReward", isReward?"Y":"N");
		SendCustomAtribute (tag_cross_PromoG, ref cachedAttributes);
		
		Debug.Log ("ANALYTIC: tag="+tag_cross_PromoG+" name="+name+" ispressed="+isPressed+" isReward="+isReward);
	}
	public static void SendCrossPromoInstall()
	{
		// isInstalled skips the PlayerPrefs lookup after the first call in a run, and the stored
		// flag stops the event on later launches. The event carries whatever is in
		// cachedAttributes, which is normally empty at this point.
		if (!isInstalled) {
			isInstalled = true;
			if (PlayerPrefs.GetInt ("srmisInstalled",0)==0) {
				PlayerPrefs.SetInt ("srmisInstalled",1);
				Awake ();
				SendCustomAtribute (tag_cross_install, ref cachedAttributes);
				Debug.Log ("srmisInstalled");
			}
		}
	}
	static string tag_exception="ExceptionMessage";		
	public static void SendExceptionMessage(string stackTrace)
	{
		
		
		Awake ();
		cachedAttributes.Add ("stackTrace", stackTrace);
		SendCustomAtribute (tag_exception, ref cachedAttributes);		
	}
}
