/*
 * Starts the player's death coroutine, passing this obstacle's trigger type, whenever any collider
 * enters its trigger.
 */
using System;

using UnityEngine;

using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;

[System.Serializable]
public class ObstacleTriggerSc : MonoBehaviour
{
	public TriggerType MyTriggerType;

	public virtual void OnTriggerEnter (  )
	{
		StartCoroutine_Auto(GameInfo.PlayerSc.Death(MyTriggerType));
	}

	public virtual void Main (  )
	{
	}

}
