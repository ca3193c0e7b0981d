using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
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
		// Each boot without a folder starts as a new player.
		Prefs = prefs ?? NewFolder();
		s_Log = new StringWriter();
		// Log holds only what the game printed since this boot.
		Console.SetOut(s_Log);
		// A fixed seed makes the level layout repeat from run to run.
		UnityEngine.Random.seed = 1;
		Program.Start(Prefs);
		PlayerLoop.Run(seconds);
	}

	// A player who has seen the intro (and whose old prefs were already moved), at this level with these souls and gems,
	// and these flags set, stored as the game stores them; the folder is left as the PlayerPrefs folder.
	public static string Saved(int level = 1, int souls = 0, int gems = 0, params string[] flags)
	{
		string prefs = NewFolder();
		Directory.CreateDirectory(prefs);
		// Set before any PlayerPrefs write, so the keys land in this folder.
		Application.SetPaths(prefs);
		PlayerPrefs.SetInt("InroDone", 1);
		PlayerPrefs.SetInt("KarnelSd", 1);
		foreach (string f in flags)
			PlayerPrefs.SetInt(f, 1);
		new IntEnc(level).SerializeStr("Player_Level");
		new IntEnc(souls).SerializeStr("Player_Souls");
		new IntEnc(gems).SerializeStr("Player_Gems");
		PlayerPrefs.Save();
		return prefs;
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
		// Checks the whole log since the last Boot, so a test that expects an error line can't
		// call this.
		Assert.DoesNotContain("EXCEPTION", Log);
		Assert.DoesNotContain("ERROR", Log);
	}
}

// The reachability check's URL answered by a server on this machine, for the length of a test.
public sealed class Online : IDisposable
{
	readonly HttpListener http = new HttpListener();

	public Online()
	{
		// Binding to port 0 and stopping borrows a free port number for the HTTP listener.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		http.Prefixes.Add(InternetReachabilityVerifier.CheckUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/");
		probe.Stop();
		http.Start();
		// Every request gets an empty answer until the listener closes. The exception that closing
		// causes ends the loop quietly.
		Task.Run(() => { while (http.IsListening) try { http.GetContext().Response.Close(); } catch (Exception) { } });
	}

	// The check's answer comes on the wall clock: run the game until it has come, and the billing's answer after it.
	public static void Wait()
	{
		for (int i = 0; i < 200 && !Game.Get<Core_InAppControlSc>("InAppControl").connectionEstablished; i++)
		{
			// The check runs on the wall clock, hence the real sleep. This waits at most 200 × 10
			// ms = 2 s real and 20 s of game time.
			System.Threading.Thread.Sleep(10);
			Game.Do("wait 0.1");
		}
		Game.Do("wait 1.5");
	}

	public void Dispose()
	{
		// A null URL takes the game back to its own check.
		InternetReachabilityVerifier.CheckUrl = null;
		http.Close();
	}
}
