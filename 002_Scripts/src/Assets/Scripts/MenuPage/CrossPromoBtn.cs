using UnityEngine;
using UnityEngine.UI;

public class CrossPromoBtn : MonoBehaviour {

	private UnityEngine.Animation myAnimation;

	private string bundle = "com.torritix.spiritrunonline";

	public CountryTest countryTest;

	private Image cI;
	private Button cb;

	private ParticleSystem cPS;

    public MeshRenderer offerwallMeshRenderer;
    public BoxCollider offerwallBoxCollider;

	private bool isShow = true;
	// Use this for initialization
	void Awake () {
		Invoke ("ShowWithDelay", 1);
		cI = gameObject.GetComponent<Image> ();
		cb = gameObject.GetComponent<Button> ();
		cPS = gameObject.GetComponentInChildren<ParticleSystem>();
		myAnimation = GetComponent<Animation> ();
		if(PlayerPrefs.GetInt ("cp" + bundle) == 1)
        {
			cI.enabled = false;
			cb.enabled = false;
			cPS.Stop();
            offerwallMeshRenderer.transform.localPosition = new Vector3(offerwallMeshRenderer.transform.localPosition.x,offerwallMeshRenderer.transform.localPosition.y,-0.2825f);
		}
		InvokeRepeating ("Check", 1, 1);
	}

	void Check()
    {
		if (PlayerPrefs.GetInt ("cp" + bundle, 0) == 1 || !countryTest.isCountryAwailable)
        {
            cI.enabled = false;
			cb.enabled = false;
			cPS.Stop(); 
            offerwallMeshRenderer.transform.localPosition = new Vector3(offerwallMeshRenderer.transform.localPosition.x, offerwallMeshRenderer.transform.localPosition.y, -0.2825f);
            isShow = false;
		}
		else if(!isShow)
        {
            isShow = true;

            cI.enabled = true;
            cb.enabled = true;
            cPS.Play();
            myAnimation.enabled = true;
            myAnimation.Play(PlayMode.StopAll);
		}
	}
	void ShowWithDelay()
    {
		myAnimation.Play (PlayMode.StopAll);
	}
}
