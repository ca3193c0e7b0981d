/*
 * A position together with a single float rotation value.
 */
using System;
using UnityEngine;

[Serializable]
public class StepInfo
{
	public Vector3 position;

	public float rotation;
}
