using UnityEngine;

public class WaterFallAnimSc : MonoBehaviour {

	Vector2 AnimUV = Vector2.zero;
	Material Mat;
	public float Speed;
	// Use this for initialization
	void Start () {
		Mat = transform.renderer.material;
	}
	
	// Update is called once per frame
	void Update () {
		AnimUV.y += Time.deltaTime * Speed;
		Mat.SetTextureOffset("_MainTex", AnimUV);
		// The texture repeats every 1 UV, so wrapping the offset leaves no visible jump.
		if(AnimUV.y > 1) AnimUV.y -= 1;
	}
}
