/*
 * Shows three trails at the character's FX anchors while the controller's invincible-run boost is
 * above 0.01. activeAnim eases up at rate 2 and down at rate 4, and it scales the trail times.
 * When it falls to 0.001 or less, all trail objects are turned off.
 */
using System;
using UnityEngine;

[Serializable]
public class SuperRunFx : MonoBehaviour
{

	public GameObject[] TrilesArr;

	private TrailRenderer[] TrilesArrComp;

	private FxControlSc FX;

	private Core_CharacterControllerSc CC;

	private float activeAnim;

	public SuperRunFx()
	{
	}

	public virtual void Start()
	{
		// TrilesArrComp is filled in the same order as TrilesArr, so each index pairs an object
		// with its TrailRenderer.
		this.TrilesArrComp = new TrailRenderer[this.TrilesArr.Length];
		for (int i = 0; i < this.TrilesArr.Length; i++)
		{
			this.TrilesArrComp[i] = (TrailRenderer)this.TrilesArr[i].GetComponent(typeof(TrailRenderer));
		}
		this.FX = (FxControlSc)transform.parent.GetComponent(typeof(FxControlSc));
		this.CC = (Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
	}

	public virtual void LateUpdate()
	{
		if (!(this.CC.Boost_InviRun <= 0.01f))
		{
			this.activeAnim = Mathf.Lerp(this.activeAnim, 1f, Time.deltaTime * 2);
		}
		else
		{
			this.activeAnim = Mathf.Lerp(this.activeAnim, 0f, Time.deltaTime * 4);
		}
		if (!(this.activeAnim <= 0.001f))
		{
			int i;
			// The first trail's state stands for the whole array.
			if (!this.TrilesArr[0].active)
			{
				i = 0;
				for (; i < this.TrilesArr.Length; i++)
				{
					this.TrilesArr[i].SetActive(true);
				}
			}
			// Anchors 1, 2 and 0 feed trails 0, 1 and 2, so the array needs at least three
			// entries.
			this.TrilesArr[0].transform.position = this.FX.GetAnchorPos(1);
			this.TrilesArr[1].transform.position = this.FX.GetAnchorPos(2);
			this.TrilesArr[2].transform.position = this.FX.GetAnchorPos(0);
			float trailFactor = Mathf.Clamp01(this.activeAnim);
			// At activeAnim 0.5 the first two trails last 0.05 seconds and the third lasts 0.075.
			this.TrilesArrComp[0].time = 0.1f * trailFactor;
			this.TrilesArrComp[1].time = 0.1f * trailFactor;
			this.TrilesArrComp[2].time = 0.15f * trailFactor;
		}
		else if (this.TrilesArr[0].active)
		{
			for (int i = 0; i < this.TrilesArr.Length; i++)
			{
				this.TrilesArr[i].SetActive(false);
			}
		}
	}

	public virtual void Main()
	{
	}
}
