/*
 * Plays a one-shot spiral at the character pivot. CallPickUp sets PickAnim to 1, and LateUpdate
 * counts it down over two seconds while the spiral grows, spins and takes its _Blend from a curve.
 * The renderer is hidden once PickAnim reaches 0.
 */
using UnityEngine;

[System.Serializable]
public class PickUpFx : MonoBehaviour {
	#region Constructor
	#endregion
	
	#region variables
	public AnimationCurve BlendAnim;
	private Transform SpyralTr;
	private Material SpyralMt;
	private Renderer SpyralRen;
	private float PickAnim;
	private FxControlSc FX;
	private Transform CharPivot;
	private Core_CharacterControllerSc CC;
	#endregion
	#region MonoBehaviour Functions
	public virtual void Start () {
		CharPivot = GameObject.Find("CharacterPivot").transform;
		SpyralTr = transform.FindChild("Fx_Spiral").transform;
		SpyralRen = SpyralTr.renderer;
		SpyralMt = SpyralRen.material;
		FX = (FxControlSc)transform.parent.GetComponent(typeof(FxControlSc));
		CC = (Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
	}
	
	public virtual void CallPickUp () {
		PickAnim = 1;
	}
	
	public virtual void LateUpdate () {
		if (PickAnim > 0) {
			// The position is reset every frame so the spiral follows the moving character, 0.1
			// above the pivot.
			transform.position = CharPivot.position + new Vector3(0, 0.1f, 0);
			PickAnim -= Time.deltaTime * 0.5f;
			if (!SpyralRen.enabled) SpyralRen.enabled = true;
			// Scale grows with progress: at PickAnim 0.5 it is 0.85 + 0.4 × 0.5 = 1.05.
			float Scalef = (Mathf.Lerp(0.85f,1.25f,(1-PickAnim)));
			SpyralTr.localScale = new Vector3(Scalef,Scalef,Scalef);
			Vector3 spyralRot = SpyralTr.localEulerAngles;
			spyralRot.y +=  Time.deltaTime * 600;
			SpyralTr.localEulerAngles = spyralRot;
			SpyralMt.SetFloat("_Blend",BlendAnim.Evaluate(1-PickAnim));
			// A death ends the effect at once, and the next frame hides the renderer.
			if (CC.Dead) PickAnim = 0;
		} else {
			if (SpyralRen.enabled) SpyralRen.enabled = false;
		}
	}
	#endregion
}
