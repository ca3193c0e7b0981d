// Stand-in for the game's ad manager plug-in (CommercialController): shows no ads, prints what was asked; a requested rewarded video loads and, when shown, is watched to the end.
using System;
using UnityEngine;

public class CommercialController : Singleton<CommercialController>
{
	public bool isInternetConnectionValid = true;
	public bool isRewardedVideoAdvertisementLoaded;
	public bool videoToken;
	public int lifetimeInterstitialsShows;

	private void Awake()
	{
		InitInstance();
	}

	public void Initialize()
	{
		Debug.Log("[Ads] Initialize");
	}

	public void RequestAdvertisements()
	{
		if (!isRewardedVideoAdvertisementLoaded)
		{
			Debug.Log("[Ads] RequestAdvertisements: rewarded video loaded");
		}
		isRewardedVideoAdvertisementLoaded = true;
	}

	public void ShowInterstitialOrSkippableAdvertisement()
	{
		Debug.Log("[Ads] ShowInterstitialOrSkippableAdvertisement");
	}

	public void ShowBannerAdvertisement(bool top)
	{
		Debug.Log("[Ads] ShowBannerAdvertisement(" + top + ")");
	}

	public void HideBannerAdvertisement()
	{
		Debug.Log("[Ads] HideBannerAdvertisement");
	}

	public void ShowRewardedVideoAdvertisement(bool giveToken)
	{
		if (WatchRewardedVideo("ShowRewardedVideoAdvertisement(" + giveToken + ")") && giveToken)
		{
			videoToken = true;
		}
	}

	public void ShowRewardedVideoAdvertisement(Action<bool> callback)
	{
		bool watched = WatchRewardedVideo("ShowRewardedVideoAdvertisement(callback)");
		if (callback != null)
		{
			callback(watched);
		}
	}

	private bool WatchRewardedVideo(string asked)
	{
		if (!isRewardedVideoAdvertisementLoaded)
		{
			Debug.Log("[Ads] " + asked + ": no rewarded video loaded");
			return false;
		}
		isRewardedVideoAdvertisementLoaded = false;
		Debug.Log("[Ads] " + asked + ": rewarded video watched to the end");
		return true;
	}
}
