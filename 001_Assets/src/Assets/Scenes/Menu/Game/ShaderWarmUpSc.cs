/*
 * Shows each listed shader for one frame on a child plane in front of trgCam, so each one is used
 * once, then destroys its own object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;

[System.Serializable]
public class ShaderWarmUpSc : MonoBehaviour
{
	public Camera trgCam;

	private Transform warmPlane;

	public Shader[] Shaders;

	public virtual void Start (  )
	{
		warmPlane = transform.FindChild("warmPlane");
	}

	public virtual IEnumerator WarmUp (  )
	{
		// Called directly so warmPlane is found even if WarmUp starts before Unity has run Start.
		Start();
		// Viewport (0.5, 0.5) at depth 0.5 is the screen center, half a unit in front of the
		// camera.
		warmPlane.position = trgCam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.5f));
		warmPlane.LookAt(trgCam.transform);
		float pitch = warmPlane.eulerAngles.x+90;
		Vector3 angles = warmPlane.eulerAngles;
		angles.x = pitch;
		warmPlane.eulerAngles = angles;
		int i = 0;
		Shader[] shaderList = Shaders;
		int shaderCount = shaderList.Length;
		while ( i < shaderCount )
		{
			warmPlane.renderer.material.shader = shaderList[i];
			yield return null;
			i++;
		}
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void Main (  )
	{
	}

}
