/*
 * Pulses a sprite's alpha along a sine wave. The pulse fades in again each time the renderer is
 * enabled.
 */
using UnityEngine;

public class SpriteSineAnimation : MonoBehaviour
{
	private SpriteRenderer mRenderer;
	public float mAnimShift;
	
	float mActivityAnimation;
	
	public SpriteSineAnimation()
	{
	}
	

	public void Start()
	{
		mRenderer = (SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer));
		
		if(mRenderer==null)
		{
			Debug.LogError("Sprite Animator: Unable to get SpriteRenderer component");
		}
		
	}

	
	void Update ()
	{
		
		// Alpha swings between 0.4 and 0.8 times mActivityAnimation. mAnimShift offsets the phase
		// of each sprite.
		float fadeValue = mActivityAnimation * (0.6f + Mathf.Sin((Time.time + mAnimShift) * 1.1f) * 0.2f);
		Color sprCol = mRenderer.color;
		sprCol.a = fadeValue;
		mRenderer.color = sprCol;
		
		if(!mRenderer.enabled)
		{
			mActivityAnimation = 0;
		}
		else
		if(mActivityAnimation < 1) mActivityAnimation = Mathf.Lerp(mActivityAnimation, 1, Time.deltaTime * 1.2f);
		
	}
}
