// Stand-in for the InternetReachabilityVerifier plug-in: while status is PendingVerification it makes a real HTTP request to CheckUrl; NetVerified on a success answer, Error otherwise.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

public class InternetReachabilityVerifier : MonoBehaviour
{
	public enum Status
	{
		PendingVerification,
		Error,
		NetVerified
	}

	// No URL set: no request, the check fails (offline).
	public static string CheckUrl = Environment.GetEnvironmentVariable("SPIRITRUN_REACHABILITY_URL");

	private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

	public Status status = Status.PendingVerification;

	private Task<bool> check;
	private Status lastResult = Status.PendingVerification;

	private void Update()
	{
		if (check == null)
		{
			if (status == Status.PendingVerification)
			{
				check = Check(CheckUrl);
			}
			return;
		}
		if (!check.IsCompleted)
		{
			return;
		}
		Status result = check.Result ? Status.NetVerified : Status.Error;
		check = null;
		if (result != lastResult)
		{
			Debug.Log("[Reachability] " + CheckUrl + ": " + result);
			lastResult = result;
		}
		if (status == Status.PendingVerification)
		{
			status = result;
		}
	}

	private static async Task<bool> Check(string url)
	{
		try
		{
			using (HttpResponseMessage answer = await http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
			{
				return answer.IsSuccessStatusCode;
			}
		}
		catch (Exception)
		{
			return false;
		}
	}
}
