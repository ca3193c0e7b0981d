/*
 * Keeps this object's AudioSource enabled exactly when Sound.SounActive is true, checking every
 * frame and writing only when the two differ.
 */
using System;

using UnityEngine;

using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;

[System.Serializable]
public class SoundMuteSc : MonoBehaviour
{
	private AudioSource mySurce;

	public virtual void Start (  )
	{
		mySurce = transform.audio;
	}

	public virtual void Update (  )
	{
		if ( mySurce.enabled && !Sound.SounActive ) mySurce.enabled = false;
		if ( !mySurce.enabled && Sound.SounActive ) mySurce.enabled = true;
	}

	public virtual void Main (  )
	{
	}

}
