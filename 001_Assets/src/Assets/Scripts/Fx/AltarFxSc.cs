/*
 * Drives an altar glow. Outside a session, Anim_Layer1 eases toward a slowly pulsing level; during
 * a session it fades toward zero. The material's _Blend receives Anim_Layer1 plus Anim_Layer2, and
 * AnimateCharChange, run as a coroutine, fills Anim_Layer2 from a curve for about one second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AltarFxSc : MonoBehaviour {
	#region Constructor
	#endregion
	
	#region Variables
	private Material AltarLightMat;
	private Renderer AltarLightRen;
	public float Anim_Layer1;
	public float Anim_Layer2;
	public AnimationCurve CharChangeAnim;
	#endregion
	
	#region MonoBehaviour Functions
	public virtual void Start () {
		AltarLightRen = transform.FindChild("Fx_AltarLight").renderer;
		AltarLightMat = transform.FindChild("Fx_AltarLight").renderer.material;
	}
	
	public virtual void Update () {
		// PingPong over 0.2 swings the target between 0.3 and 0.1. For example, at Time.time 0.5
		// the ping value is 0.1, so the target is 0.2.
		if (!GameInfo.SessionInProgress) 
			Anim_Layer1 = Mathf.Lerp(Anim_Layer1,  			0.3f - Mathf.PingPong(Time.time * 0.2f, 0.2f), Time.deltaTime * 2 ); 
		else	
			Anim_Layer1 = Mathf.Lerp(Anim_Layer1,  							0, Time.deltaTime * 3 );
		
		if (AltarLightRen.enabled    	&& !(Anim_Layer1 >= 0.01f))	AltarLightRen.enabled = false;
		if (!AltarLightRen.enabled 		&& !(Anim_Layer1 <= 0.001f))AltarLightRen.enabled = true;
		// _Blend is only written while the layer is above 0.001.
		if (!(Anim_Layer1 <= 0.001f))							AltarLightMat.SetFloat("_Blend", Anim_Layer1 + Anim_Layer2);
	}
	#endregion
	
	#region Coroutine Functions
	public virtual IEnumerator AnimateCharChange () {
		float Animf = 0;
		// Animf counts seconds, so the curve is sampled across its 0 to 1 range, and the last
		// sample can land slightly past 1.
		while(Animf < 1) {
			Animf += Time.deltaTime;
			Anim_Layer2 = CharChangeAnim.Evaluate(Animf);
			yield return null;
		}
	}
	#endregion
}
