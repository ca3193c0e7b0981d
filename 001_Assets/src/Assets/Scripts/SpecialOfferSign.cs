/*
 * Shows or hides a sign depending on whether the in-app controller reports a special offer. It
 * rechecks every 3 seconds from Awake and swaps the sprite between opaque and fully transparent
 * white.
 */
using System;
[Serializable]
public class SpecialOfferSign : UnityEngine.MonoBehaviour
{
	public Core_InAppControlSc innappController;
	public bool isAvtive;
	public UnityEngine.SpriteRenderer spriteRenderer;
	public float bipFactor;
	UnityEngine.Color cacheTransp;
	UnityEngine.Color cacheSolid;
	float time;
	
	public SpecialOfferSign()
	{
		this.bipFactor = 0.32f;
		this.cacheTransp = new UnityEngine.Color(1f, 1f, 1f, 0f);
		this.cacheSolid = new UnityEngine.Color(1f, 1f, 1f, 1f);
	}
	
	public virtual void  Awake()
	{
		// CheckSpecialOffer is invoked by name, so renaming it stops the polling. The first check
		// runs immediately.
		this.InvokeRepeating("CheckSpecialOffer", 0f, 3f);
		((UnityEngine.Animation)this.GetComponent(typeof(UnityEngine.Animation))).Play("iSignAnim");
	}
	
	public virtual void  CheckSpecialOffer()
	{
		this.isAvtive = this.innappController.IsSpecialInApp();
		if (this.isAvtive)
		{
			this.spriteRenderer.color = cacheSolid;
		}
		else
		{
			this.spriteRenderer.color = cacheTransp;
		}
	}
	
	public virtual void  Update()
	{
	}
}
