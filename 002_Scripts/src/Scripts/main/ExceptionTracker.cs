/*
 * Collects exception and error log messages in debug builds. Once per frame it sends the pending
 * batch as one mail and one analytics message, then clears the batch.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExceptionTracker : MonoBehaviour 
{
	private List<string> mMessageList = new List<string>();

	public void OnEnable ()
	{
		if(UnityEngine.Debug.isDebugBuild)
			Application.RegisterLogCallback(HandleLog);
	}

	public void Update()
	{
		if(mMessageList.Count == 0)
			return;

		// All queued entries are joined into a single report, so each frame sends at most one
		// mail.
		string msg = string.Empty;
		foreach(string s in mMessageList)
			msg += s;

		MailSender.Send("Spirit Run Exception Message", msg);
		AnaliticsProxy.SendExceptionMessage(msg);
		mMessageList.Clear();
	}


	
	private void HandleLog(string logString, string stackTrace, LogType type) 
	{
		// Only Exception and Error entries are kept, each prefixed with the time since startup;
		// warnings and plain logs are dropped.
		if(type == LogType.Exception) 
			mMessageList.Add(
				"TimeSinceStart: " + Time.realtimeSinceStartup + "\n" +
				logString+"\n"+
				stackTrace+"\n\n");
		else if(type == LogType.Error)
			mMessageList.Add(
				"TimeSinceStart: " + Time.realtimeSinceStartup + "\n" + 
				logString+"\n"+
				stackTrace+"\n\n");
	}
}
