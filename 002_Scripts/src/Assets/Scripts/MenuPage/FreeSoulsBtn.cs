/*
 * Each frame slides the button toward x 0.0978 when the connection is valid and a rewarded video
 * is loaded, otherwise toward -0.116.
 */
using UnityEngine;

public class FreeSoulsBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	void Update()
	{

        UpdateStatusPositionX();
    }

    void UpdateStatusPositionX()
    {
        bool statusUP = Singleton<CommercialController>.Instance.isInternetConnectionValid && Singleton<CommercialController>.Instance.isRewardedVideoAdvertisementLoaded;
        float newX = statusUP ? 0.0978f : -0.116f;

        // At 60 fps the factor is about 0.033, closing about 3% of the remaining gap per frame.
        float newX1 = Mathf.Lerp(gameObject.transform.localPosition.x, newX, Time.deltaTime * 2.0f);
        gameObject.transform.localPosition = new Vector3(newX1, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
    }
}
