/*
 * Shows or hides a cross-promotion button built from an Image, a Button, child particles and an
 * Animation. A value of 1 under "cp" plus the bundle field in PlayerPrefs, or an unavailable
 * country from countryTest, hides the button and pushes the offerwall renderer back on z. Awake
 * applies the stored flag at once, and Check re-evaluates both conditions every second, restoring
 * the button and replaying its animation once they clear.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossPromoBtn : MonoBehaviour {

	private UnityEngine.Animation myAnimation;

	private string bundle = "com.torritix.spiritrunonline";

	public CountryTest countryTest;

	private Image promoImage;
	private Button promoButton;

	private ParticleSystem promoParticles;

    public MeshRenderer offerwallMeshRenderer;
    public BoxCollider offerwallBoxCollider;

	private bool isShow = true;
	// Use this for initialization
	void Awake () {
		Invoke ("ShowWithDelay", 1);
		promoImage = gameObject.GetComponent<Image> ();
		promoButton = gameObject.GetComponent<Button> ();
		promoParticles = gameObject.GetComponentInChildren<ParticleSystem>();
		myAnimation = GetComponent<Animation> ();
		if(PlayerPrefs.GetInt ("cp" + bundle) == 1)
        {
			promoImage.enabled = false;
			promoButton.enabled = false;
			promoParticles.Stop();
            offerwallMeshRenderer.transform.localPosition = new Vector3(offerwallMeshRenderer.transform.localPosition.x,offerwallMeshRenderer.transform.localPosition.y,-0.2825f);
		}
		InvokeRepeating ("Check", 1, 1);
	}

	void Check()
    {
		if (PlayerPrefs.GetInt ("cp" + bundle, 0) == 1 || !countryTest.isCountryAwailable)
        {
            promoImage.enabled = false;
			promoButton.enabled = false;
			promoParticles.Stop(); 
            offerwallMeshRenderer.transform.localPosition = new Vector3(offerwallMeshRenderer.transform.localPosition.x, offerwallMeshRenderer.transform.localPosition.y, -0.2825f);
            isShow = false;
		}
		else if(!isShow)
        {
            isShow = true;

            promoImage.enabled = true;
            promoButton.enabled = true;
            promoParticles.Play();
            myAnimation.enabled = true;
            myAnimation.Play(PlayMode.StopAll);
		}
	}
	void ShowWithDelay()
    {
		myAnimation.Play (PlayMode.StopAll);
	}
}
