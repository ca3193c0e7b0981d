// Stand-in for the MOGA controller plug-in's Moga_Input with no controller attached: keys, axes, touches and tilt answer from UnityEngine.Input.
using System.Collections.Generic;
using UnityEngine;

public class Moga_Input : MonoBehaviour
{
	private static readonly HashSet<string> controllerAxes = new HashSet<string>();

	public static void RegisterInputKey(KeyCode key, int mogaKeyCode)
	{
	}

	public static void RegisterInputAxis(string axisName, int mogaAxis)
	{
		controllerAxes.Add(axisName);
	}

	public static bool GetKeyDown(KeyCode key)
	{
		return Input.GetKeyDown(key);
	}

	public static float GetAxis(string axisName)
	{
		return controllerAxes.Contains(axisName) ? 0f : Input.GetAxis(axisName);
	}

	public static float GetAxisRaw(string axisName)
	{
		return controllerAxes.Contains(axisName) ? 0f : Input.GetAxisRaw(axisName);
	}

	public static Vector3 acceleration
	{
		get { return Input.acceleration; }
	}

	public static int touchCount
	{
		get { return Input.touchCount; }
	}

	public static Touch GetTouch(int index)
	{
		return Input.GetTouch(index);
	}
}
