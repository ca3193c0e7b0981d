/*
 * Runs one pickup slot that shows one of several pooled pickup models and applies that pickup's
 * effect when touched. Start builds the pool, with one hidden instance per prefab. PrepereSpawn
 * then decides whether to spawn and stores the chosen type in Mod, which OnTriggerEnter reads to
 * apply the effect before ResRemove hides everything.
 */
using UnityEngine;

[System.Serializable]
public class Core_PickUpMasterSc : MonoBehaviour {
	/// <summary>
	/// Same order as PickPrefabRef, and Mod indexes it, so there must be an entry for every type
	/// code in use (0 to 4).
	/// </summary>
	private GameObject[] MiniPool;
	public Transform[] PickPrefabRef;
	private int Mod;
	private Core_BoostDataSc BD;
	private Core_SesStatControlSc SSC;
	private PickUpFx Pfx;
	private Core_SesStatControlSc CC;
	public Core_TutorialControlSc Tutorial;
	
	public Core_PickUpMasterSc ()
	{
	}
	
	public new virtual void Start ()
	{
		BD = (GameObject.Find ("BoostData").GetComponent (typeof(Core_BoostDataSc))) as Core_BoostDataSc;
		Pfx = (GameObject.Find ("Fx_PickUp").GetComponent (typeof(PickUpFx))) as PickUpFx;
		SSC = (GameObject.Find ("SceneControl").GetComponent (typeof(Core_SesStatControlSc))) as Core_SesStatControlSc;
		MiniPool = new GameObject[PickPrefabRef.Length];
		for (int i = 0; i < PickPrefabRef.Length; i++)
		{
			MiniPool [i] = (Instantiate (PickPrefabRef [i]) as Transform).gameObject;
			MiniPool [i].SetActive (false);
		}
		InvokeRepeating ("SlowUpdate", 0f, 0.02f);
	}
	
	public new virtual void OnTriggerEnter ()
	{
		// Each of types 0 to 4 adds one to PickupsCollected. Any other Mod grants nothing but
		// still plays the sound and effect and is removed.
		if (Mod == 0)
		{
			GameInfo.PlayerSc.Boost_AddMagnet ((BD.GetPickUpPower (Mod)));
			SSC.PickupsCollected += 1;
		} else
		{
			if (Mod == 1)
			{
				GameInfo.PlayerSc.Boost_AddShield ((BD.GetPickUpPower (Mod)));
				SSC.PickupsCollected += 1;
			} else
			{
				if (Mod == 2)
				{
					GameInfo.PlayerSc.Boost_AddInviRun ((BD.GetPickUpPower (Mod)));
					SSC.PickupsCollected += 1;
				} else
				{
					if (Mod == 3)
					{
						GameInfo.PlayerSc.Boost += BD.GetPickUpPower (Mod);
						SSC.PickupsCollected += 1;
					} else
					{
						if (Mod == 4)
						{
							SSC.Cur_Gems = SSC.Cur_Gems + 1;
							SSC.PickupsCollected += 1;
						}
					}
				}
			}
		}
		Sound.PlayPickUp ();
		Pfx.CallPickUp ();
		ResRemove ();
	}
	
	public new virtual void ResRemove ()
	{
		int i;
		int hiddenY;
		hiddenY = -1000;
		Vector3 position = transform.position;
		float posY;
		position.y = posY = hiddenY;
		transform.position = position;
		i = 0;
		transform.DetachChildren ();
		for (i = 0; i < PickPrefabRef.Length; i++)
		{
			MiniPool [i].SetActive (false);
		}
		gameObject.SetActive (false);
	}
	
	public new virtual void SlowUpdate ()
	{
		if (gameObject.active)
		{
			float localX;
			// Deactivates the pickup once it is below -1 on the player's local x axis, without
			// going through ResRemove.
			localX = GameInfo.PlayerT.InverseTransformPoint (transform.position).x;
			if (!(localX >= -1))
			{
				gameObject.SetActive (false);
			}
		}
	}
	
	public new virtual bool PrepereSpawn (
		int _mod
	)
	{
		bool spawn;
		spawn = false;
		// Gems (4) always spawn during the tutorial. Otherwise they spawn 6 times in 10, since
		// Random.Range(0, 10) gives 0 to 9 and only 4 to 9 pass. Other types spawn only when their
		// CurrentLevel is not 0.
		if (_mod == 4)
		{
			if (Tutorial.TutorialActive)
			{
				spawn = true;
			} else
			{
				if (Random.Range (0, 10) > 3)
					spawn = true;
			}
		} else
		{
			if (BD.PickUpData [_mod].CurrentLevel != 0)
			{
				spawn = true;
			}
		}
		int result;
		if (spawn)
		{
			Mod = _mod;
			int i;
			for (i = 0; i < PickPrefabRef.Length; i++)
			{
				MiniPool [i].SetActive (false);
			}
			if (CC == null)
				CC = (GameObject.Find ("SceneControl").GetComponent (typeof(Core_SesStatControlSc))) as Core_SesStatControlSc;
			try
			{
				// When InviRunBoost is the first active boost power, an InviRun pickup becomes
				// type 3 unless the roll is 0.2 or less, so about 80% of the time. Any exception
				// here is swallowed and Mod is kept.
				if (Mod == 2 && CC.CC.ActiveBoostPowers [0] == BoostPower.InviRunBoost && !(Random.Range (0f, 1f) <= 0.2f))
					Mod = 3;
			} catch
			{
			}
			// The old model is detached before the root is parked at y -1000. The new model is
			// then attached at the root's origin, turned 180 degrees about y, so it moves with the
			// root.
			transform.DetachChildren ();
			int hiddenY;
			hiddenY = -1000;
			Vector3 position = transform.position;
			float posY;
			position.y = posY = hiddenY;
			transform.position = position;
			MiniPool [Mod].SetActive (true);
			MiniPool [Mod].transform.parent = transform;
			MiniPool [Mod].transform.localPosition = Vector3.zero;
			MiniPool [Mod].transform.localEulerAngles = new Vector3 (0f, 180f, 0f);
			result = 1;
		} else
		{
			result = 0;
		}
		return result != 0;
	}
	
	public new virtual void Main ()
	{
	}
}
