/*
 * Shows a spinning spiral and two particle systems at the first body anchor while the character's
 * magnet boost is on. Each LateUpdate eases activeAnim toward 1 when Boost_Magnet is above 0.01
 * and the character is alive, and toward 0 otherwise. That value scales the spin speed, both
 * material blends and the particle alpha, and the spiral object is switched off once activeAnim
 * falls to 0.001.
 */
using UnityEngine;

[System.Serializable]
public class MagnetFx : MonoBehaviour {
	#region Constructor
	#endregion
	
	#region variables
	private Transform spiralTrails;
	private GameObject spiralTrailsR;
	private float rot;
	private Material mat;
	private Material mat2;
	private FxControlSc FX;
	private Core_CharacterControllerSc CC;
	
	public ParticleSystem[] Parcticles;
	public AnimationCurve BlendAnim;
	public float activeAnim;
	#endregion
	#region MonoBehaviour Functions
	public virtual void Start () {
		spiralTrails = transform.FindChild("Fx_Magnet_Spiral");
		spiralTrailsR = spiralTrails.gameObject;
		mat = transform.FindChild("Fx_Magnet_Spiral").renderer.material;
		mat2 = transform.FindChild("Fx_Magnet_Spiral").FindChild("Fx_Magnet_Spiral_Sub").renderer.material;
		FX = (FxControlSc)transform.parent.GetComponent(typeof(FxControlSc));
		CC = (Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
		mat.renderQueue = 3005;
		mat2.renderQueue = 3005;
	}
	
	public virtual void LateUpdate () {
		// Fading out runs four times faster than fading in (rate 8 against 2).
		if (CC.Boost_Magnet > 0.01f && !CC.Dead) 	
			activeAnim = Mathf.Lerp(activeAnim, 1,Time.deltaTime * 2);
		else 
			activeAnim = Mathf.Lerp(activeAnim, 0,Time.deltaTime * 8);
		
		if (activeAnim > 0.001f) {
			if (!spiralTrailsR.active)
				spiralTrailsR.SetActive(true);
			// This runs in LateUpdate, after the frame's animation, so the anchor bones are
			// current.
			transform.position = FX.GetAnchorPos(0);
			transform.eulerAngles = FX.GetAnchorRot(0);
			// At full strength the spin is 400 degrees per second. rot wraps to stay within 0 to
			// 360 and is also the time fed to BlendAnim, so the curve is keyed in degrees.
			rot += 400*Time.deltaTime * activeAnim;
			if (rot > 360) rot -= 360;
			mat.SetFloat("_Blend",BlendAnim.Evaluate(rot) * activeAnim);
			mat2.SetFloat("_Blend",activeAnim);
			Vector3 spiralRot = spiralTrails.localEulerAngles;
			spiralRot.y = rot;
			spiralTrails.localEulerAngles = spiralRot;
			// Parcticles needs at least two entries; only their start alpha is changed.
			Color firstColor = Parcticles[0].startColor;
			firstColor.a = activeAnim;
			Parcticles[0].startColor = firstColor;
			Color secondColor = Parcticles[1].startColor;
			secondColor.a = activeAnim;
			Parcticles[1].startColor = secondColor;
		} else {
			if (spiralTrailsR.active)
				spiralTrailsR.SetActive(false);
		}
	}
	#endregion
}
