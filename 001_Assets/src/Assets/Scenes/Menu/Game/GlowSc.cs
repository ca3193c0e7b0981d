/*
 * Turns this object each frame to face the main camera, or SpecificCam when one is assigned, then
 * adds 90 degrees of pitch so a flat plane faces the camera.
 */
using System;

using UnityEngine;

using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;

[System.Serializable]
public class GlowSc : MonoBehaviour
{
	private Transform TrgT;

	public Transform SpecificCam;

	private bool Spec;

	public virtual void Start (  )
	{
		TrgT = GameObject.Find("Main Camera").transform;
		if ( SpecificCam ) Spec = true;
	}

	public virtual void Update (  )
	{
		if ( !SpecificCam ) transform.LookAt(TrgT);
		else transform.LookAt(SpecificCam);
		float pitch = transform.eulerAngles.x+90;
		Vector3 angles = transform.eulerAngles;
		angles.x = pitch;
		transform.eulerAngles = angles;
	}

	public virtual void Main (  )
	{
	}

}
