/*
 * Flashes a glow at the first anchor of the FxControlSc on the parent. AnimateSpwn, run as a
 * coroutine, shows the glow, ramps _Blend up and then fades it out, while Update keeps the glow on
 * the anchor with a fixed rotation offset.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FxSpwn : MonoBehaviour {
	#region Constructor
	#endregion
	
	#region Variables
	private FxControlSc FX;
	public Transform GlowTr;
	public Material GlowMat;
	
	public Vector3 vecTEST;
	public bool animated;
	#endregion
	#region MonoBehaviour Functions
	
	
	public virtual void Start () {
		FX = (FxControlSc)transform.parent.GetComponent(typeof(FxControlSc));
		GlowMat = GlowTr.renderer.material;
		// Queue 3005 draws after Unity's default transparent queue of 3000.
		GlowMat.renderQueue = 3005;
	}
	#endregion
	#region Coroutine Functions
	public virtual IEnumerator AnimateSpwn () {
		
		GlowTr.gameObject.SetActive(true);
		animated = true;
		float changeAnim = 0f;
		// The ramp-up takes a quarter second: changeAnim climbs at 2 per second to 0.5 and _Blend
		// is twice that, ending near 1. The fade that follows lasts about 1.4 seconds (1 / 0.7).
		while (changeAnim < 0.5f) {
			GlowMat.SetFloat("_Blend",changeAnim * 2);
			changeAnim += Time.deltaTime * 2;
			yield return null;
		}
		
		changeAnim = 0f;
		while (changeAnim < 1f) {
			GlowMat.SetFloat("_Blend",Mathf.Lerp(1,0,changeAnim));
			changeAnim += Time.deltaTime * 0.7f;
			yield return null;
		}
		GlowTr.gameObject.SetActive(false);
		animated = false;
	}
	
	public virtual void Update () {
		if (animated) {
			GlowTr.position = FX.GetAnchorPos(0);
			GlowTr.eulerAngles = FX.GetAnchorRot(0) + new Vector3(50,60,90);
		}
	}
	#endregion
}
