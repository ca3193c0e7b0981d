/*
 * Fades out a full-screen splash image after Activate is called by driving the material's _Blend
 * value from 16 down to 0 over about 1.4 seconds. It then deactivates the object and, on odd
 * session counts with IntroSuperDone and GC_connected both 1, broadcasts ConnectToPlaySertivce to
 * inAppControll.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSplashScreen : MonoBehaviour {

	public GameObject inAppControll;
    private float anim;

    private Material material;
    private Image image;
    private bool isActivate = false;
	// Use this for initialization

    [SerializeField]
    Sprite iphoneSplash;

	void Awake () 
    {
        Debug.Log ("+++ splash awake");
        image = GetComponent<Image> ();
        material = image.material;

        anim = 0.0f;
        material.SetFloat("_Blend", 16.0f * (1.0f - anim));
        updateScale ();
	}
    
    protected virtual void updateScale()
    {
        float scaleX = ((float)Screen.width)/image.rectTransform.sizeDelta.x;
        float scaleY = ((float)Screen.height) / image.rectTransform.sizeDelta.y;
        // Uses the larger ratio so the image covers the screen: 1080x1920 over a 1024x768 rect
        // gives 1.05 and 2.5, so the scale is 2.5.
        float scale = (scaleX > scaleY)? scaleX:scaleY;
        image.rectTransform.localScale = new Vector3(scale,scale,1.0f);
    }

    public void Activate()
    {
        isActivate = true;
        anim = 0;
        material.SetFloat("_Blend", 16.0f * (1.0f - anim));
    }

    // Update is called once per frame
    void Update () {
        if (!isActivate)
            return;
        updateScale();
        if (anim < 1.0f)
        {
            // Rising at 0.7 per second, anim reaches 1 after about 1.43 s.
            anim += Time.deltaTime*0.7f;
            material.SetFloat("_Blend", 16.0f * (1.0f - anim));
        }
        else
        {
            isActivate = false;
            material.SetFloat("_Blend", 16.0f);
            gameObject.SetActive(false);
            int session = PlayerPrefs.GetInt("SessionCount", 1);
            if ((session % 2 != 0) && PlayerPrefs.GetInt("IntroSuperDone") == 1 && PlayerPrefs.GetInt("GC_connected", 0) == 1)
			{
				inAppControll.BroadcastMessage("ConnectToPlaySertivce");
			}
		}
	}
}
