/*
 * Decides whether the game counts as available in the player's country. It downloads a page and
 * looks for any allowed country string in the SET-COOKIE or LOCATION response header. A match sets
 * isCountryAwailable and the "CountryTest" PlayerPrefs key. StartCountryCheck sets availability to
 * true directly.
 */
using System.Collections;
using UnityEngine;

public class CountryTest : MonoBehaviour
{
	[SerializeField] string[] allowedCountry;
	[SerializeField] SystemLanguage[] allowedLanguage;

	public bool isCountryAwailable { get; protected set; }

	/// <summary>
	/// Coroutine that polls once per frame until the download finishes. A response is examined only
	/// when it is longer than 80 characters and contains the given text; otherwise availability
	/// becomes false.
	/// </summary>
	IEnumerator GetHtmlFromUri(string resource, string contain)
	{
		WWW web = new WWW(resource);
		while (!web.isDone)
		{
			yield return null;
		}

		// If the response passes this test but neither header matches, isCountryAwailable keeps
		// whatever value it had before.
		if(web.text.Length > 80 && web.text.Contains(contain))
		{
			string redirection = null;
			if(web.responseHeaders.TryGetValue("SET-COOKIE", out redirection))
			{
				Debug.Log("redirection: " + redirection);
				foreach(string s in allowedCountry)
				{
					if(redirection.Contains(s))
					{
						PlayerPrefs.SetInt("CountryTest", 1);
						isCountryAwailable = true;
						break;
					}
				}
			}

			if(web.responseHeaders.TryGetValue("LOCATION", out redirection))
			{
				Debug.Log("redirection: " + redirection);
				foreach(string s in allowedCountry)
				{
					if(redirection.Contains(s))
					{
						PlayerPrefs.SetInt("CountryTest", 1);
						PlayerPrefs.Save();
						isCountryAwailable = true;
						break;
					}
				}
			}
		}else
		{
			isCountryAwailable = false;
		}
		Debug.Log("isCountryAwailable : " + isCountryAwailable);
		// Cancels pending Invoke calls first, so at most one delayed restart is queued after a
		// failed check.
		CancelInvoke();
		if(!isCountryAwailable)
		{
			Invoke("restart", 3f);
		}else
		{
			EndNetworkCheck();
		}
	}

	public void StartCountryCheck()
	{
		isCountryAwailable = true;
	}

	public void EndNetworkCheck()
	{
		CancelInvoke();
	}

	void restart()
	{
	}
}
