/*
 * Coroutines that animate a material's _Blend value along GlowAnim. The in-splash activates every
 * listed object and then animates; the out-splash animates and then deactivates them. Each runs
 * about a sixth of a second, because the timer grows at three times real time until it reaches
 * 0.5.
 */
using System;
[Serializable]
public class BlendControlSc : UnityEngine.MonoBehaviour
{
	public UnityEngine.Material blandMat;
	public UnityEngine.GameObject[] Objects;
	public UnityEngine.AnimationCurve GlowAnim;
	
	public virtual System.Collections.IEnumerator AnimateSplashIn()
	{
		int i = 0;
		UnityEngine.GameObject[] objects = this.Objects;
		int count = objects.Length;
		while (i < count)
		{
			objects[i].SetActive(true);
			++i;
		}
		float timer;
		timer = default(float);
		while (timer < 0.5f)
		{
			timer += UnityEngine.Time.deltaTime * 3;
			this.blandMat.SetFloat("_Blend", this.GlowAnim.Evaluate(timer));
			yield return null;
		}
	}
	
	public virtual System.Collections.IEnumerator AnimateSplashOut()
	{
		float timer;
		timer = default(float);
		while (timer < 0.5f)
		{
			timer += UnityEngine.Time.deltaTime * 3;
			// Samples the curve backwards, from 0.7 down to roughly 0.2.
			this.blandMat.SetFloat("_Blend", this.GlowAnim.Evaluate(0.7f - timer));
			yield return null;
		}
		int i = 0;
		UnityEngine.GameObject[] objects = this.Objects;
		int count = objects.Length;
		while (i < count)
		{
			objects[i].SetActive(false);
			++i;
		}
	}
}
