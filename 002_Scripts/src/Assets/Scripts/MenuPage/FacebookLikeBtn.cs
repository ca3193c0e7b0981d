/*
 * Shows a like-reward button only when the current challenge's difficulty is at least 3, and
 * removes it once FaceBookLiked is 1. With no challenge the difficulty counts as 0, so the button
 * stays hidden; Check rereads both values every second and reveals and animates a hidden button
 * once the difficulty reaches 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookLikeBtn : MonoBehaviour {

	private UnityEngine.Animation myAnimation;
	
	private bool isShow = true;
	// Use this for initialization
	void Awake () {
		myAnimation = GetComponent<Animation> ();
		int diff = 0;
		if(Singleton<ChallengeController>.Instance.challenge != null)
			diff = Singleton<ChallengeController>.Instance.challenge.difficulty;

		if (SPlayerPrefs.GetInt ("FaceBookLiked", 0) == 1) {
			gameObject.SetActive (false);
		} else if (diff < 3) {
			isShow = false;
			gameObject.GetComponent<Image>().enabled = false;
			gameObject.GetComponent<Button>().enabled = false;
		} else {
			Invoke ("ShowWithDelay", 1);
		}
		InvokeRepeating ("Check", 1, 1);
	}

	void Check()
    {
		int diff = 0;
		if(Singleton<ChallengeController>.Instance.challenge != null)
			diff = Singleton<ChallengeController>.Instance.challenge.difficulty;
        
		if (SPlayerPrefs.GetInt ("FaceBookLiked", 0) == 1) {
			gameObject.SetActive (false);
		}
		else if(diff >= 3 && !isShow)
        {
			isShow = true;
			gameObject.GetComponent<Image>().enabled = true;
			gameObject.GetComponent<Button>().enabled = true;
			myAnimation.enabled = true;
			myAnimation.Play(PlayMode.StopAll);	
		}
	}
	void ShowWithDelay()
    {
		myAnimation.Play (PlayMode.StopAll);
	}
}
