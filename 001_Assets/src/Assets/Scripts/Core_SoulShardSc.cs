/*
 * Spins a collectible shard one degree every 0.02 s and returns it to CoinControl once it is below
 * -1 on the player's local x axis or no session is running; on touch it adds one to the saved
 * SoulShards count.
 */
using UnityEngine;

[System.Serializable]
public class Core_SoulShardSc : MonoBehaviour {
	
	public Core_SoulShardSc ()
	{
	}
	
	public new virtual void Start ()
	{
		// The random first delay keeps shards from all ticking on the same frame.
		InvokeRepeating ("SlowUpdate", Random.Range (0f, 0.02f), 0.02f);
	}
	
	public new virtual void SlowUpdate ()
	{
		float localX;
		float angleY = transform.eulerAngles.y + 1;
		Vector3 angles = transform.eulerAngles;
		angles.y = angleY;
		transform.eulerAngles = angles;
		if (gameObject.active)
		{
			localX = GameInfo.PlayerT.InverseTransformPoint (transform.position).x;
			if (!(localX >= -1))
			{
				GameInfo.CoinControl.ReturnShard (gameObject);
			}
		}
		if (gameObject.active && !GameInfo.SessionInProgress)
		{
			GameInfo.CoinControl.ReturnShard (gameObject);
		}
	}
	
	public new virtual void OnTriggerEnter (
		Collider other
	)
	{
		int shards;
		shards = PlayerPrefs.GetInt ("Obj SoulShards");
		PlayerPrefs.SetInt ("Obj SoulShards", shards + 1);
		Sound.PlayPickUp (
		);
		GameInfo.CoinControl.ReturnShard (gameObject);
	}
	
	public new virtual void Main ()
	{
	}
}
