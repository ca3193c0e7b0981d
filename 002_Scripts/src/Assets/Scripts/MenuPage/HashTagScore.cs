using UnityEngine;

public class HashTagScore : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // The object deactivates itself on its first active frame.
        gameObject.SetActive(false);
	}

}
