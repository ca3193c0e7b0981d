/*
 * Draws a shield bubble around the player while the character controller reports a shield boost.
 * Each LateUpdate eases a blend value toward shown or hidden, writes it to both shield materials,
 * toggles the "Shield" child and places it with UpdatePos. When the shield value rises from near
 * zero, the AnimateActivathion coroutine takes over. While it runs, animLock keeps LateUpdate from
 * touching scale and blend until its curves have played.
 */
using System;
using UnityEngine;

[Serializable]
public class ShieldFx : MonoBehaviour
{

	public Material ShieldMat;

	public Material ShieldGlowMat;

	private GameObject Root;

	private FxControlSc FX;

	private Core_CharacterControllerSc CC;

	private Core_CharacteReaderSc CR;

	private Transform CharPivot;

	private float activeAnim;

	private float lastValue;

	private bool animLock;
	private Color myFxColor;

	public AnimationCurve ActiveateAnimGlow;

	public AnimationCurve ActiveateScale;

	public ShieldFx()
	{
	}

	public virtual void Start()
	{
		this.FX = (FxControlSc)transform.parent.GetComponent(typeof(FxControlSc));
		this.CC = (Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
		if (!this.CR)
		{
			this.CR = (Core_CharacteReaderSc)GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
		}
		this.Root = transform.FindChild("Shield").gameObject;
		this.CharPivot = GameObject.Find("CharacterPivot").transform;
		// Queues 3006 and 3007 sit in the transparent range, so the glow material draws after the
		// shield surface.
		this.ShieldMat.renderQueue = 3006;
		this.ShieldGlowMat.renderQueue = 3007;
	}

	public virtual void LateUpdate()
	{
		// Fires only on the frame the shield value rises from below 0.1, e.g. lastValue 0 and
		// Boost_Shield 5. Because lastValue is updated next, later frames with the same value do
		// not restart it.
		if (!(this.lastValue - 0.1f >= 0) && !(this.lastValue >= this.CC.Boost_Shield))
		{
			this.StartCoroutine_Auto(this.AnimateActivathion());
		}
		this.lastValue = this.CC.Boost_Shield;
		float shieldScale = this.FX.FxScale;
		if (!(this.CC.ActiveBoostTime <= 0.001f))
		{
			shieldScale *= 1.15f;
		}
		if (!this.animLock)
		{
			this.Root.transform.localScale = new Vector3(shieldScale, shieldScale, shieldScale);
			if (!(this.CC.Boost_Shield <= 0.01f) && !this.CC.Dead)
			{
				// The shield appears at rate 2 but fades at rate 10, so hiding is quicker than
				// showing.
				this.activeAnim = Mathf.Lerp(this.activeAnim, 1f, Time.deltaTime * 2);
			}
			else
			{
				this.activeAnim = Mathf.Lerp(this.activeAnim, 0f, Time.deltaTime * 10);
			}
			if (!(this.activeAnim <= 0.001f))
			{
				this.UpdatePos();
				if (!this.Root.active)
				{
					this.Root.SetActive(true);
				}
				this.ShieldMat.SetFloat("_Blend", this.activeAnim);
				this.ShieldGlowMat.SetFloat("_Blend", this.activeAnim);
			}
		}
		// This runs even while animLock is set; the coroutine holds activeAnim at 1, so the shield
		// stays visible then.
		if (!(this.activeAnim >= 0.001f) && this.Root.active)
		{
			this.Root.SetActive(false);
		}
	}

	public virtual void UpdatePos()
	{
		// Without a boost the shield sits on FX anchor 0, moved lower for characters 8, 9 and 14.
		// With a boost it follows the character pivot 0.3 units up and is turned about another
		// axis.
		if (!(this.CC.ActiveBoostTime >= 0.001f))
		{
			this.Root.transform.localPosition = new Vector3(0f, -0.025f, 0f);
			this.Root.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
			transform.position = this.FX.GetAnchorPos(0);
			transform.eulerAngles = this.FX.GetAnchorRot(0);
			if (this.CR.ActiveChar == 8)
			{
				this.Root.transform.localPosition = new Vector3(0f, -0.05f, 0f);
			}
			else if (this.CR.ActiveChar == 9)
			{
				this.Root.transform.localPosition = new Vector3(0f, -0.05f, 0f);
			}
			else if (this.CR.ActiveChar == 14)
			{
				this.Root.transform.localPosition = new Vector3(0f, -0.05f, 0f);
			}
		}
		else
		{
			transform.position = this.CharPivot.position + new Vector3(0f, 0.3f, 0f);
			transform.eulerAngles = this.CharPivot.eulerAngles;
			this.Root.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.Root.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		}
	}

	public virtual System.Collections.IEnumerator AnimateActivathion()
	{
		this.animLock = true;
		// activeAnim is set to 1 so LateUpdate resumes from fully shown once the lock is released.
		this.activeAnim = 1;
		if (!this.Root.active)
		{
			this.Root.SetActive(true);
		}
		float actAnim = default(float);
		float startScale = this.Root.transform.localScale.z;
		while (actAnim < 1)
		{
			// At half a unit per second the loop lasts about two seconds.
			actAnim += Time.deltaTime * 0.5f;
			this.UpdatePos();
			this.ShieldMat.SetFloat("_Blend", actAnim);
			this.ShieldGlowMat.SetFloat("_Blend", this.ActiveateAnimGlow.Evaluate(actAnim));
			// Only the z scale follows the curve, relative to the z scale at the start, which is
			// restored after the loop.
			float scale = startScale * this.ActiveateScale.Evaluate(actAnim);
			Vector3 localScale = this.Root.transform.localScale;
			localScale.z = scale;
			this.Root.transform.localScale = localScale;
			yield return null;
		}
		Vector3 finalScale = this.Root.transform.localScale;
		finalScale.z = startScale;
		this.Root.transform.localScale = finalScale;
		this.animLock = false;
	}

	public virtual void Main()
	{
	}
}
