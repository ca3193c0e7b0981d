using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the Player does: its start, its commands, its screen; and keeps what the game printed.
public static class Game
{
	public static string Prefs;
	static StringWriter s_Log;

	public static string Log
	{
		get { return s_Log.ToString(); }
	}

	public static string NewFolder()
	{
		return Path.Combine(Path.GetTempPath(), "spiritrun-test-" + Path.GetRandomFileName());
	}

	// Starts the game on a PlayerPrefs folder (a new one when none is given) and runs it for the given time.
	public static void Boot(string prefs = null, float seconds = 15f)
	{
		Prefs = prefs ?? NewFolder();
		s_Log = new StringWriter();
		Console.SetOut(s_Log);
		UnityEngine.Random.seed = 1;
		Program.Start(Prefs);
		PlayerLoop.Run(seconds);
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Program.Command(c);
	}

	public static string Screen()
	{
		return Program.Screenshot();
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static void NoExceptions()
	{
		Assert.DoesNotContain("EXCEPTION", Log);
		Assert.DoesNotContain("ERROR", Log);
	}
}
