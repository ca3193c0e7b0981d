using UnityEngine;

public class FitScaleText : MonoBehaviour {

	public TextMesh textMesh;
	
	private Vector3 originalScale;
	
	private Vector3 tmpScale = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		originalScale = transform.localScale;
		
		if (textMesh == null) {
			textMesh = GetComponentInChildren<TextMesh>();
			Update ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Scale is reset before measuring, so the text bounds aren't taken under last frame's
		// scale. Otherwise the result would compound each frame.
		transform.localScale = originalScale;
		
		Vector3 tSize = textMesh.renderer.bounds.size;

		transform.localScale = tSize;
		
	}
}
