/*
 * Singleton wrapper over a native Android notification class. AfterInitInstance creates the Java
 * object once, and each public method forwards its arguments to a static method of that class. The
 * install checks also remember a positive answer in PlayerPrefs under the bundle id.
 */
using UnityEngine;
using ProxyToNative;

public class Notification : Singleton<Notification> {

	private AndroidJavaObject nativeObj;

    public override void AfterInitInstance()
    {
        if (nativeObj == null)
			nativeObj = new AndroidJavaObject ("com.retroplugin.localnotify.Notification");
    }

    public void RequestForLocalNotify()
    {
        Debug.Log("RequestForLocalNotify");
    }

    void Awake()
    {
        InitInstance();
    }

	// Use this for initialization
	void Start () {
		
	}

    void IOSNotify(string name, string title, string label, int millisecond, int notifyID)
    {
        
    }

    public void MakeNotification(string name,string title,string label, int millisecond, int notifyID)
	{
		// Arguments pass positionally as name, title, label, millisecond and notifyID, so their
		// order must match the native method.
		nativeObj.CallStatic ("SheduleNotification", new object[] {name, title, label, millisecond, notifyID});
	}
    public void SheduleOnLockNotification(string name, string title, string label, int millisecond, int notifyID)
    {
        nativeObj.CallStatic("SheduleOnLockNotification", new object[] { name, title, label, millisecond, notifyID });
    }

    public void ClearNotification()
	{
		nativeObj.CallStatic ("ClearNotification", new object[]{});
	}

    public void SetLockNotifyDelay(long delay)
    {
        nativeObj.CallStatic("SetLockTimeDelay", new object[] { delay });
    }
    public void SetLockRandomStr(string[] array)
    {
        // The native list is cleared first, so each call replaces the previous strings rather than
        // adding to them.
        nativeObj.CallStatic("ClearRandomNotificationArray", new object[] { });
        for (int i = 0; i < array.Length; i++)
        {
            nativeObj.CallStatic("SetRandomNotification", new object[] { array[i] });
        }
    }

    public bool IsPromoAppInstaled(string bundleID)
    {
        bool isInstall = false;
        isInstall = nativeObj.CallStatic<bool>("isAppInstalled", new object[] { bundleID });
        // The native check always runs, but a stored 1 overrides it: once an app has been seen
        // installed, this returns true even if the native answer is now false. IsAppInstaled
        // shares the same key.
        if (UnityEngine.PlayerPrefs.GetInt(bundleID,0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt(bundleID, (isInstall) ? 1 : 0);
        }
        else
            isInstall = true;
        if (isInstall)
        {
            AnaliticsProxy.SendCrossPromoInstall();
        }
        return isInstall;
    }

    public bool IsAppInstaled(string bundleID)
    {
        bool isInstall = false;
        isInstall = nativeObj.CallStatic<bool>("isAppInstalled", new object[] { bundleID });
        if (UnityEngine.PlayerPrefs.GetInt(bundleID, 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt(bundleID, (isInstall) ? 1 : 0);
        }
        else
            isInstall = true;
        // Unlike IsPromoAppInstaled, a positive result marks Ch_17 and Ch_18 instead of sending
        // the analytics event.
        if (isInstall)
        {
            PlayerPrefs.SetInt("Ch_17", 1);
            PlayerPrefs.SetInt("Ch_18", 1);
        }
        return isInstall;
    }
}
