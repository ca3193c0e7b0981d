/*
 * Checks that, in a debug build, error and exception log lines are queued and reported once while
 * plain lines are not. Each report shows up in the game's log as one "[Analytics]" line and goes
 * out over one mail connection, received by a loopback listener.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ExceptionReportTests
{
	[Fact]
	public async Task ErrorsAndExceptionsAreQueuedAndSentOnceAndPlainLinesAreNot()
	{
		// Port 0 lets the system pick a free port; the two environment variables then point the
		// game's mail settings at that listener.
		TcpListener mail = new TcpListener(IPAddress.Loopback, 0);
		mail.Start();
		Environment.SetEnvironmentVariable("SPIRITRUN_SMTP_HOST", "127.0.0.1");
		Environment.SetEnvironmentVariable("SPIRITRUN_SMTP_PORT", ((IPEndPoint)mail.LocalEndpoint).Port.ToString());
		Debug.isDebugBuild = true;
		try
		{
			Game.Boot(null, 2f);
			Debug.Log("a plain line");
			Debug.LogError("an error line");
			Debug.LogException(new InvalidOperationException("an exception line"));
			PlayerLoop.Run(1f);
			MatchCollection sent = Regex.Matches(Game.Log, @"\[Analytics\] .*stackTrace=TimeSinceStart: .*");
			Assert.Single(sent);
			Assert.Contains("an error line", Game.Log.Substring(sent[0].Index));
			Assert.Contains("an exception line", Game.Log.Substring(sent[0].Index));
			Assert.DoesNotContain("a plain line", Game.Log.Substring(sent[0].Index));
			Task<TcpClient> accepted = mail.AcceptTcpClientAsync();
			Assert.Same(accepted, await Task.WhenAny(accepted, Task.Delay(5000)));
			// A second send would open another connection; after half a second none may be
			// waiting.
			await Task.Delay(500);
			Assert.False(mail.Pending());
		}
		finally
		{
			// Resetting the flag in finally keeps later tests on a non-debug build even when an
			// assertion fails.
			Debug.isDebugBuild = false;
			mail.Stop();
		}
	}
}
