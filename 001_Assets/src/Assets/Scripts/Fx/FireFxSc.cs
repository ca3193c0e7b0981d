/*
 * Animates fire by cycling the material's main texture through TextureSequence. It moves one frame
 * every FrameStep seconds and wraps back to the first frame.
 */
using UnityEngine;
[System.Serializable]
public class FireFxSc : MonoBehaviour
{
	public Texture2D[] TextureSequence;

	private int CurTex;

	public float FrameStep;

	private float timer;

	public virtual void Start ()
	{
		// Random.Range with ints excludes its upper bound, so the last texture is never the
		// starting frame.
		CurTex = Random.Range(0, TextureSequence.Length - 1);
	}
	public virtual void Update ()
	{
		if (timer < Time.time)
		{
			timer = FrameStep + Time.time;
			CurTex++;
			if (CurTex > TextureSequence.Length - 1)
			{
				CurTex = 0;
			}
			this.transform.renderer.material.SetTexture("_MainTex", TextureSequence[CurTex]);
		}
	}
}
