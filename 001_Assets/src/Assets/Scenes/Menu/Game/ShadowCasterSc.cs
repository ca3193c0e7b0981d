/*
 * On any trigger entry, hands this object's position and sphere collider radius to the player sub
 * script. It registers them as a heat caster with heatPow when castHeat is set, and as a shadow
 * caster otherwise.
 */
using System;

using UnityEngine;

using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;

[System.Serializable]
public class ShadowCasterSc : MonoBehaviour
{
	public bool castHeat;

	public float heatPow;

	public virtual void OnTriggerEnter (  )
	{
		if ( !castHeat )
		{
			GameInfo.PlayerSubSc.ShadowCasterPos = transform.position;
			GameInfo.PlayerSubSc.ShadowCasterR = ((SphereCollider)transform.collider).radius;
		}
		if ( castHeat )
		{
			GameInfo.PlayerSubSc.HeatCasterPos = transform.position;
			GameInfo.PlayerSubSc.HeatCasterR = ((SphereCollider)transform.collider).radius;
			GameInfo.PlayerSubSc.HeatCasterPow = heatPow;
		}
	}

	public virtual void Main (  )
	{
	}

}
