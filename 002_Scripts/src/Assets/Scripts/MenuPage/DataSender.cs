/*
 * Renders a screenshot for sharing, stamps a watermark on it and runs the page-like gem reward.
 * PreMakeScreenShoot renders the attached camera into renderTexure. ShareToTwitter then saves that
 * frame, watermarked by GetScreenshot, as a PNG and opens an Android share chooser, reporting to
 * the optional callback through ShareSucseesEvent or ShareCancelEvent. FaceBookLikePage opens the
 * page and records the time; OnApplicationPause judges the visit on resume by how long the user
 * was away, and Start settles a visit whose TryFB flag was never cleared.
 */
using UnityEngine;
using System.IO;
using System;
using UnityEngine.UI;

public class DataSender : MonoBehaviour {

	/// <summary>
	/// Callback answered once with true or false by ShareSucseesEvent or ShareCancelEvent, then
	/// cleared.
	/// </summary>
	public delegate void ConfirmReturn(bool isSucceed);
	protected ConfirmReturn _confirmReturn;

	[SerializeField]
	private RenderTexture renderTexure;
	private Camera _camera;

	[SerializeField]
	private Texture2D screenShot;

    public Texture2D watermark = null;

	private string _text = string.Empty;

    public RenderTexture lastPreMakeRenderTex = null;

	private bool isScreenRendered = false;
	private bool isMakePreShoot = false;
	/// <summary>
	/// Seconds the user must stay away after opening the page for the like to count.
	/// </summary>
	private float timeToConfirmLike = 7f;

    // Use this for initialization
    void Awake () {
		_camera = GetComponent<Camera> ();
	}

	void Start () {
		// Both textures match the screen size at Start; PreMakeScreenShoot recreates them if they
		// are null.
		renderTexure = new RenderTexture (Screen.width, Screen.height, 24);
		screenShot = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		// A TryFB of 1 here means the flag set by FaceBookLikePage was never cleared by a resume,
		// so the reward is granted after 2 seconds.
		if (SPlayerPrefs.GetInt ("TryFB", 0) == 1) {
			SPlayerPrefs.SetInt ("TryFB", 0);
			Invoke ("CallStartFBLike", 2);
		}
	}

	void CallStartFBLike()
    {
		GameObject.Find ("SceneControl").BroadcastMessage ("AddGemsFromfaceBookLike", 1);
		SPlayerPrefs.SetInt ("FaceBookLiked", 1);
		GameObject.Find ("PopupControl").BroadcastMessage ("CallPopUp", 20);
		// Popup 20 is requested first; the text fill runs 0.05 s later and does nothing if no
		// PopUpMesh_CustomGiftGem(Clone) object exists by then.
		Invoke ("ShowGiftSuccsedPopUp", 0.05f);
		Debug.Log ("gems added for like");
	}

	/// <summary>
	/// Shares the last pre-rendered frame with the given text, so PreMakeScreenShoot must run
	/// first; GetScreenshot reads renderTexure as it was last rendered.
	/// </summary>
	public void ShareToTwitter(string text, ConfirmReturn confirmReturn =null)
    {
		_confirmReturn = confirmReturn;
		
		_text = text;
		isTwitter = true;
		SendTWMess ();
	}

	private bool isStartRate = false;
	private bool isShareCheck = false;
	private  DateTime dt;

	public  void PreMakeScreenShoot()
    {
		if (renderTexure == null) {
			renderTexure = new RenderTexture (Screen.width, Screen.height,24);
		}
		if (screenShot == null) {
			screenShot = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		}
        isMakePreShoot = true;
		// The camera is pointed at renderTexure only for this one Render call, then returned to
		// the screen.
		_camera.targetTexture = renderTexure;
		_camera.Render();
		_camera.targetTexture = null;
        lastPreMakeRenderTex = renderTexure;
    }

	private bool isFaceBook = false;
	private bool isTwitter = false;
	private void RateTheGame(string androidId, string iosID)
	{
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse",new object[]{"market://details?id="+androidId});
		
		AndroidJavaClass intentClass	= new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		
		intentObject.Call<AndroidJavaObject>("setAction",intentClass.GetStatic<string> ("ACTION_VIEW"));
		intentObject.Call<AndroidJavaObject>("setData",uriObject);

		AndroidJavaClass UnityPlayerClass	= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity 	= UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("startActivity", intentObject);
	}

	Button faceBookLikeBtn;
	/// <summary>
	/// Marks TryFB, records the open time in dt and opens the page in an external ACTION_VIEW
	/// intent; the outcome is decided when the app resumes.
	/// </summary>
	public  void FaceBookLikePage(Button faceBookLikeBtn)
    {
		SPlayerPrefs.SetInt ("TryFB", 1);
		PlayerPrefs.Save ();
		this.faceBookLikeBtn = faceBookLikeBtn;

		dt = System.DateTime.Now;

		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse",new object[]{"https://www.facebook.com/torritix"});
		
		AndroidJavaClass intentClass	= new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		
		intentObject.Call<AndroidJavaObject>("setAction",intentClass.GetStatic<string> ("ACTION_VIEW"));
		intentObject.Call<AndroidJavaObject>("setData",uriObject);
		
		AndroidJavaClass UnityPlayerClass	= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity 	= UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("startActivity", intentObject);
		isStartRate = true;
		isShareCheck = true;
	}

	/// <summary>
	/// Unity passes true on pause and false on resume, so the check below only runs on a resume
	/// after FaceBookLikePage.
	/// </summary>
	void OnApplicationPause(bool focusStatus)
    {
		DateTime _dt = System.DateTime.Now;
		TimeSpan _ts = _dt - dt;
		// isStartRate is cleared in both branches, so each page visit is judged once, and a resume
		// counts only when more than 0.1 s has passed since dt.
		if (isShareCheck && !focusStatus && _ts.TotalSeconds > 0.1f && isStartRate) {
			SPlayerPrefs.SetInt ("TryFB", 0);
			// Example: returning after 9 s grants the gem and hides the button; returning after 3
			// s shows the failure popup with no gems.
			if (_ts.TotalSeconds >= timeToConfirmLike) {
				isStartRate = false;
				GameObject.Find ("SceneControl").BroadcastMessage ("AddGemsFromfaceBookLike", 1);
				SPlayerPrefs.SetInt ("FaceBookLiked", 1);
				if (faceBookLikeBtn != null) {
					faceBookLikeBtn.gameObject.SetActive (false);
				}
				GameObject.Find ("PopupControl").BroadcastMessage ("CallPopUp", 20);
				Invoke ("ShowGiftSuccsedPopUp", 0.05f);
				Debug.Log ("gems added for like");
			} else {
				isStartRate = false;
				GameObject.Find ("PopupControl").BroadcastMessage ("CallPopUp", 20);
				Invoke ("ShowGiftFailedPopUp", 0.05f);
				Debug.Log ("gems NOT added for like. NO LIKE");
			}
		}
	}

	void ShowGiftSuccsedPopUp () {
		if (GameObject.Find ("PopUpMesh_CustomGiftGem(Clone)")) 
		{
			GameObject.Find ("PopUpMesh_CustomGiftGem(Clone)").transform.FindChild ("Pop_Text").GetComponent<TextMesh> ().text = LocalizationController.Instance.GetStr ("FACEBOOK_PAGE_WAS_LIKED");
			GameObject.Find ("PopUpMesh_CustomGiftGem(Clone)").transform.FindChild ("Pop_Text2").GetComponent<TextMesh> ().text = LocalizationController.Instance.GetStr ("1_GEMS");
		} 
	}

	void ShowGiftFailedPopUp () {
		if (GameObject.Find ("PopUpMesh_CustomGiftGem(Clone)")) 
		{
			GameObject.Find ("PopUpMesh_CustomGiftGem(Clone)").transform.FindChild ("Pop_Text").GetComponent<TextMesh> ().text = LocalizationController.Instance.GetStr ("FACEBOOK_PAGE_FAILED");
			GameObject.Find ("PopUpMesh_CustomGiftGem(Clone)").transform.FindChild ("Pop_Text2").GetComponent<TextMesh> ().text = LocalizationController.Instance.GetStr ("0_GEMS");
		} 
	}
	
	/// <summary>
	/// Whichever of this and ShareSucseesEvent runs first consumes the callback; the later one
	/// finds it null and does nothing.
	/// </summary>
	void ShareCancelEvent()
    {
		if (_confirmReturn != null) {
			_confirmReturn (false);
			_confirmReturn = null;
		}
	}

	void ShareSucseesEvent(string type)
	{
		if (_confirmReturn != null) {
			_confirmReturn (true);
			_confirmReturn = null;
		}
	}

	private void SendTWMess()
	{
		Texture2D ss = GetScreenshot ();
        lastPreMakeRenderTex = null;
        byte[] dataToSave = ss.EncodeToPNG();
		string destination = ScreenShotName();


		File.WriteAllBytes (destination, dataToSave);

        // Unless ShareSucseesEvent runs within 1.5 s, the callback receives false.
        Invoke ("ShareCancelEvent", 1.5f);

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse",new object[]{"file:///"+destination});


		// Create package intent
		AndroidJavaClass intentClass	= new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

		intentObject.Call<AndroidJavaObject>("setAction",intentClass.GetStatic<string> ("ACTION_SEND"));


		//set share info
		intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string> ("EXTRA_SUBJECT"),_text);
		intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string> ("EXTRA_TEXT"),_text);
		intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string> ("EXTRA_STREAM"),uriObject);

		intentObject.Call<AndroidJavaObject>("setType","image/*");

		AndroidJavaClass UnityPlayerClass	= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity 	= UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject jChooser			= intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "share via");
        currentActivity.Call("startActivity", jChooser );
	}

	public string ScreenShotName()
    {
		return Path.Combine(Application.persistentDataPath, "screen.png");
	}
	
	/// <summary>
	/// Copies the active renderTexure into screenShot, so the result is whatever PreMakeScreenShoot
	/// last rendered, then optionally stamps the watermark in place and returns the shared
	/// screenShot texture rather than a copy.
	/// </summary>
	public Texture2D GetScreenshot()
	{
        RenderTexture.active = renderTexure;
        
        screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        
        screenShot.Apply();

        Camera.main.targetTexture = null;

        RenderTexture.active = null; //can help avoid errors 

        if (watermark != null)
        {
            // The watermark asset is copied before resizing, and the copy destroyed afterwards, so
            // the original keeps its size.
            Texture2D twatermark = Instantiate(watermark) as Texture2D;
            if (Screen.width > Screen.height)
            {
                // Example: a 1920x1080 screen and a 400x200 watermark give min(4.8, 5.4) = 4.8;
                // divided by 3.5 that resizes the copy to 548x274.
                float waterSc = Mathf.Min(Screen.width/ (float)twatermark.width, Screen.height/(float)twatermark.height);
                TextureScale.Bilinear(twatermark, (int)(twatermark.width * waterSc / 3.5f), (int)(twatermark.height * waterSc / 3.5f));
            }
            else
            {
                float waterSc = Mathf.Min(Screen.width / (float)twatermark.width, Screen.height / (float)twatermark.height);
                TextureScale.Bilinear(twatermark, (int)(twatermark.width * waterSc / 2.75f), (int)(twatermark.height * waterSc / 2.75f));
            }
            // Continuing the example: x = max(1015, 1372) = 1372 and y = min(594 + 274, 806) =
            // 806, so the copy ends flush with the right and top edges.
            Vector2 start = new Vector2(Mathf.Max(screenShot.width / 2f +55, screenShot.width - twatermark.width), Mathf.Min(1.1f* screenShot.height / 2 + twatermark.height, screenShot.height - twatermark.height));
            for (int x = 0; x < twatermark.width;x++)
            {
                for (int y = 0; y < twatermark.height; y++)
                {
                    Color _twatermark = twatermark.GetPixel(x,y);
                    Color tscreenShot = screenShot.GetPixel(x+(int)start.x,y+(int)start.y);
                    // Fully transparent pixels are skipped; others have alpha cut to 85% and blend
                    // over the screenshot, so an opaque white pixel over black gives 0.85.
                    if (_twatermark.a != 0)
                    {
                        _twatermark.a *= 0.85f;
                        _twatermark.r = _twatermark.r * _twatermark.a + tscreenShot.r* (1-_twatermark.a);
                        _twatermark.g = _twatermark.g * _twatermark.a + tscreenShot.g* (1 - _twatermark.a);
                        _twatermark.b = _twatermark.b * _twatermark.a + tscreenShot.b* (1 - _twatermark.a);
                        screenShot.SetPixel(x + (int)start.x, y + (int) start.y,_twatermark);
                    }
                }
            }
            screenShot.Apply();
            Destroy(twatermark);
        }
		return screenShot;
	}
}
