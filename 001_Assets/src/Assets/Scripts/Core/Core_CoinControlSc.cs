/*
 * Places coins, soul shards and pickups along each track tile as it is processed, and takes coins
 * and shards from reusable pools parented under this object. A timer in Update and a repeating
 * PlacePickUp call only raise a shared coin budget and a pending-pickup flag. ProcessTile then
 * spends them: it walks a dispenser transform along the tile's rails and drops a coin every
 * CoinDispence_Distanse. Trackers for the main path, branch 2 and branch 3 carry the last coin,
 * its lane and the leftover distance from tile to tile, so rows continue across tiles, and
 * SelectSpin copies a branch's trackers into the main ones. Start must run before ProcessTile,
 * because it looks up the collaborators and creates the dispenser.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class Core_CoinControlSc : MonoBehaviour
{
	public float CoinSpwnRate;
	
	/// <summary>
	/// Inactive coins waiting for reuse; FetchCoin takes from the front and ReturnCoin appends.
	/// </summary>
	private List<Core_CoinSc> CoinPool;
	
	private List<GameObject> ShardPool;
	
	private Core_SesStatControlSc SSC;
	
	private Core_TutorialControlSc TC;
	
	private Core_BoostDataSc BD;
	
	private BirdPoolSc BP;
	
	private Core_LevelControlSc LC;
	
	public Transform CoinPref;
	
	public Transform ShardPref;
	
	private Transform CoinDispenser;
	
	/// <summary>
	/// Spline progress along the current rail, reset to 0 at each rail start and advanced by
	/// reference inside Spline.MoveOnPath.
	/// </summary>
	private float Path_Pos;
	
	public float CoinDispence_Distanse;
	
	public float CoinDispence_RotSpeed;
	
	public bool CoinDispence_CurveAffectRot;
	
	public float CoinDispence_LineChangeSpeed;
	
	public float CoinDispence_SpinDifference;
	
	public AnimationCurve CoinDispence_DefaultJump;
	
	/// <summary>
	/// Last coin placed on the main path, branch 2 and branch 3; each new coin's mesh yaw is offset
	/// from it so the spin pattern carries across tiles.
	/// </summary>
	private Core_CoinSc LastCoin;
	
	private Core_CoinSc LastCoinL;
	
	private Core_CoinSc LastCoinR;
	
	private int LastPickUp;
	
	/// <summary>
	/// Gap left between the dispenser and the end of the previous rail; it is subtracted from the
	/// first step on the next rail so spacing stays even across tile joins.
	/// </summary>
	private float LastMovment;
	
	private int CoinXPos;
	
	private int CoinXPosL;
	
	private int CoinXPosR;
	
	private int TrgXPos;
	
	/// <summary>
	/// Lateral lane spacing, copied from Core_ControlsSc.ZWidth in Start.
	/// </summary>
	private float RoadWith;
	
	private bool ChangePos;
	
	private float LastCoinSpawn;
	
	private GUIText CoinsDebugDisp;
	
	public bool PickUpPending;
	
	/// <summary>
	/// Coins still to be laid; raised by RandomCoins and by side rails, decremented once per coin
	/// in ProcessTile.
	/// </summary>
	public int CoinsForPlasement;
	
	public Core_PickUpMasterSc PickUpM;
	
	private float coinTimer;
	
	/// <summary>
	/// Cycling indices into c_PatternLevel1 and c_PatternLevel2, wrapped to 0 at array length by
	/// GetCoinLevel.
	/// </summary>
	private int c_level_1Counter;
	
	private int c_level_2Counter;
	
	public int[] c_PatternLevel1;
	
	public int[] c_PatternLevel2;
	
	public Core_CoinControlSc()
	{
		this.CoinSpwnRate = 8f;
		this.CoinPool = new List<Core_CoinSc>();
		this.ShardPool = new List<GameObject>();
	}
	
	public virtual void Start()
	{
		this.SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		this.TC = (Core_TutorialControlSc)GameObject.Find("TutorialControl").GetComponent(typeof(Core_TutorialControlSc));
		this.BD = (Core_BoostDataSc)GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
		this.BP = (BirdPoolSc)GameObject.Find("BirdPool").GetComponent(typeof(BirdPoolSc));
		this.LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
		// An empty scene object that is moved along rails only to compute coin positions.
		this.CoinDispenser = new GameObject().transform;
		this.CoinDispenser.name = "MainBranch Coin Dispenser";
		this.RoadWith = ((Core_ControlsSc)GameObject.Find("GameControls").GetComponent(typeof(Core_ControlsSc))).ZWidth;
		// PlacePickUp first fires 40 s after Start, then every 20 s.
		this.InvokeRepeating("PlacePickUp", 40f, 20f);
	}
	
	public virtual void Update()
	{
		// coinTimer starts at 0, so the first frame adds a batch at once; later batches follow
		// every CoinSpwnRate ±1 s, e.g. 7 to 9 s with the default 8.
		if (!(this.coinTimer >= Time.time))
		{
			this.coinTimer = Time.time + this.CoinSpwnRate + UnityEngine.Random.Range(-1f, 1f);
			this.RandomCoins();
		}
	}
	
	public virtual void PlacePickUp()
	{
		// Range(0, 10) > 3 passes for 4..9, so six in ten eligible calls try a spawn;
		// PickUpPending is set only if PrepereSpawn accepts the index 0..4, and ProcessTile later
		// consumes it.
		if (!this.TC.TutorialActive && GameInfo.SessionInProgress && !this.PickUpM.gameObject.active && UnityEngine.Random.Range(0, 10) > 3)
		{
			if (this.PickUpM.PrepereSpawn(UnityEngine.Random.Range(0, 5)))
			{
				this.PickUpPending = true;
			}
		}
	}
	
	public virtual void RandomCoins()
	{
		if (!this.TC.TutorialActive && GameInfo.SessionInProgress)
		{
			// The integer Range excludes its upper bound, so each batch adds 25 to 44 coins, and
			// unspent coins accumulate.
			this.CoinsForPlasement += UnityEngine.Random.Range(25, 45);
		}
	}
	
	public virtual void ReturnAllCoins()
	{
		// Shards are children here too; a child without a Core_CoinSc gives null, which ReturnCoin
		// ignores.
		foreach (Transform child in this.transform)
		{
			if (child.gameObject.active)
			{
				this.ReturnCoin((Core_CoinSc)child.GetComponent(typeof(Core_CoinSc)));
			}
		}
		this.BP.ReturnAllBirds();
	}
	
	public virtual void ReturnCoin(Core_CoinSc TrgCoin)
	{
		if (TrgCoin != null)
		{
			this.CoinPool.Add(TrgCoin);
			TrgCoin.gameObject.SetActive(false);
		}
	}
	
	public virtual void ReturnShard(GameObject TrgShard)
	{
		this.ShardPool.Add(TrgShard);
		TrgShard.SetActive(false);
	}
	
	public virtual Core_CoinSc FetchCoin()
	{
		Core_CoinSc result = null;
		if (this.CoinPool.Count > 0)
		{
			result = (Core_CoinSc)this.CoinPool[0];
			this.CoinPool.RemoveAt(0);
			result.gameObject.SetActive(true);
			this.LastCoinSpawn = Time.time;
		}
		else
		{
			// With the pool empty, a new coin is parented under this object so ReturnAllCoins can
			// find it, and its first child becomes the spinning mesh.
			Transform newCoin = (Transform)UnityEngine.Object.Instantiate(this.CoinPref);
			newCoin.parent = this.transform;
			newCoin.name = this.CoinPref.name;
			result = (Core_CoinSc)newCoin.GetComponent(typeof(Core_CoinSc));
			result.MyMesh = newCoin.GetChild(0);
			result.RotSpeed = this.CoinDispence_RotSpeed;
		}
		// The level is chosen again on every fetch, reused coins included.
		result.SetLevel(this.GetCoinLevel());
		return result;
	}
	
	public virtual int GetCoinLevel()
	{
		// The upgrade level of boost slot 4 sets how far into the run richer patterns begin; e.g.
		// level 4 gives pattern 2 at distance 1200 and pattern 3 at 2500.
		int currentLevel = this.BD.PickUpData[4].CurrentLevel;
		int pattern = 0;
		int result = 0;
		if (currentLevel == 0)
		{
			pattern = 1;
		}
		else
		{
			if (currentLevel == 1)
			{
				if (this.SSC.Distance > 2000f)
				{
					pattern = 2;
				}
				else
				{
					pattern = 1;
				}
			}
			else
			{
				if (currentLevel == 2)
				{
					if (this.SSC.Distance > 1500f)
					{
						pattern = 2;
					}
					else
					{
						pattern = 1;
					}
				}
				else
				{
					if (currentLevel == 3)
					{
						if (this.SSC.Distance > 1000f)
						{
							pattern = 2;
						}
						else
						{
							pattern = 1;
						}
					}
					else
					{
						if (currentLevel == 4)
						{
							if (this.SSC.Distance > 2000f)
							{
								pattern = 3;
							}
							else
							{
								if (this.SSC.Distance > 1000f)
								{
									pattern = 2;
								}
								else
								{
									pattern = 1;
								}
							}
						}
						else
						{
							if (currentLevel == 5)
							{
								if (this.SSC.Distance > 1500f)
								{
									pattern = 3;
								}
								else
								{
									if (this.SSC.Distance > 1000f)
									{
										pattern = 2;
									}
									else
									{
										pattern = 1;
									}
								}
							}
						}
					}
				}
			}
		}
		// Pattern 1 gives level 1; patterns 2 and 3 step through their arrays and wrap, e.g.
		// length 3 yields items 0,1,2,0; a CurrentLevel outside 0..5 leaves pattern 0 and returns
		// 0.
		if (pattern == 1)
		{
			result = 1;
		}
		else
		{
			if (pattern == 2)
			{
				result = this.c_PatternLevel1[this.c_level_1Counter];
				this.c_level_1Counter++;
				if (this.c_level_1Counter == this.c_PatternLevel1.Length)
				{
					this.c_level_1Counter = 0;
				}
			}
			else
			{
				if (pattern == 3)
				{
					result = this.c_PatternLevel2[this.c_level_2Counter];
					this.c_level_2Counter++;
					if (this.c_level_2Counter == this.c_PatternLevel2.Length)
					{
						this.c_level_2Counter = 0;
					}
				}
			}
		}
		return result;
	}
	
	public virtual GameObject FetchShard()
	{
		GameObject result = null;
		if (this.ShardPool.Count > 0)
		{
			result = (GameObject)this.ShardPool[0];
			this.ShardPool.RemoveAt(0);
			result.gameObject.SetActive(true);
		}
		else
		{
			Transform newShard = (Transform)UnityEngine.Object.Instantiate(this.ShardPref);
			newShard.parent = this.transform;
			newShard.name = this.ShardPref.name;
			result = newShard.gameObject;
		}
		return result;
	}
	
	public virtual bool GetSoulShardsMod()
	{
		// Unity's bool test also treats a destroyed component as missing, so LC is looked up again
		// then.
		if (!this.LC)
		{
			this.LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
		}
		MainTask mainTask = null;
		// Checks the first three tasks of the next level's challenge in order and takes the first
		// shard task.
		if (this.LC.GetLevelData(this.LC.PlayerLevel + 1).LevelChallange.tasks[0].type == MainTask.Type.TASK_SHARDS)
		{
			mainTask = (MainTask)this.LC.GetLevelData(this.LC.PlayerLevel + 1).LevelChallange.tasks[0];
		}
		else
		{
			if (this.LC.GetLevelData(this.LC.PlayerLevel + 1).LevelChallange.tasks[1].type == MainTask.Type.TASK_SHARDS)
			{
				mainTask = (MainTask)this.LC.GetLevelData(this.LC.PlayerLevel + 1).LevelChallange.tasks[1];
			}
			else
			{
				if (this.LC.GetLevelData(this.LC.PlayerLevel + 1).LevelChallange.tasks[2].type == MainTask.Type.TASK_SHARDS)
				{
					mainTask = (MainTask)this.LC.GetLevelData(this.LC.PlayerLevel + 1).LevelChallange.tasks[2];
				}
			}
		}
		// True only while such a task exists and its counter is below its limit.
		return mainTask != null && !(mainTask.limmit <= mainTask.counter);
	}
	
	/// <summary>
	/// CoinPlacement 4 means no coins on this tile; otherwise the lane offset is CoinPlacement - 1,
	/// e.g. 2 gives 1.
	/// </summary>
	public virtual void ProcessTile(Tile TrgTile, int CoinPlacement)
	{
		bool pickUpOnly = default(bool);
		Quaternion quaternion = default(Quaternion);
		// A pending pickup wins over shards, and on PickUpOnly tiles it also suppresses coins.
		if (this.PickUpPending && !this.PickUpM.gameObject.active && TrgTile.TileInfo.PickUp)
		{
			if (TrgTile.TileInfo.PickUpMod == PickUpMod.PickUpOnly)
			{
				pickUpOnly = true;
			}
			this.PickUpPending = false;
			this.PickUpM.transform.position = TrgTile.TileInfo.PickUpSpawn.position;
			float newY = TrgTile.TileInfo.PickUpSpawn.eulerAngles.y + 90f;
			Vector3 eulerAngles = this.PickUpM.transform.eulerAngles;
			eulerAngles.y = newY;
			this.PickUpM.transform.eulerAngles = eulerAngles;
			this.PickUpM.gameObject.SetActive(true);
		}
		else
		{
			// Shards appear only while a shard task is open, on 4 in 10 tiles, at the shard marker
			// if there is one, else at the pickup marker.
			if (this.GetSoulShardsMod() && UnityEngine.Random.Range(0, 10) > 5)
			{
				if (TrgTile.TileInfo.SoulShard || TrgTile.TileInfo.PickUp)
				{
					GameObject shard = this.FetchShard();
					if (TrgTile.TileInfo.SoulShard)
					{
						shard.transform.position = TrgTile.TileInfo.SoulShardPos.position;
					}
					else
					{
						shard.transform.position = TrgTile.TileInfo.PickUpSpawn.position;
					}
				}
			}
		}
		if (this.BP.PendingBirds > 0 && TrgTile.TileInfo.BirdPos)
		{
			this.BP.FetchBird(TrgTile);
		}
		// Normalizes the budget: fewer than 4 coins are dropped and 4 to 9 become 10, e.g. 3
		// becomes 0 and 7 becomes 10.
		if (this.CoinsForPlasement < 4)
		{
			this.CoinsForPlasement = 0;
		}
		if (this.CoinsForPlasement >= 4 && this.CoinsForPlasement < 10)
		{
			this.CoinsForPlasement = 10;
		}
		if (!pickUpOnly && CoinPlacement != 4 && this.CoinsForPlasement > 0)
		{
			Vector3[] rails = null;
			Core_CoinSc previousCoin = null;
			// The spin chain continues from the last coin of this tile's branch, falling back to
			// the main path's.
			if (TrgTile.TileInfo.Branch == 2 && this.LastCoinL)
			{
				previousCoin = this.LastCoinL;
			}
			else
			{
				if (TrgTile.TileInfo.Branch == 3 && this.LastCoinR)
				{
					previousCoin = this.LastCoinR;
				}
				else
				{
					if (this.LastCoin)
					{
						previousCoin = this.LastCoin;
					}
				}
			}
			int coinXPos;
			if (TrgTile.TileInfo.Branch == 2)
			{
				coinXPos = this.CoinXPosL;
			}
			else
			{
				if (TrgTile.TileInfo.Branch == 3)
				{
					coinXPos = this.CoinXPosR;
				}
				else
				{
					coinXPos = this.CoinXPos;
				}
			}
			bool hasCoinRails;
			// Dedicated coin rails need at least two points; otherwise the tile's ordinary rails
			// are used.
			if (TrgTile.TileInfo.CurrentCoinRails != null && TrgTile.TileInfo.CurrentCoinRails.Length > 1)
			{
				hasCoinRails = true;
			}
			else
			{
				hasCoinRails = false;
			}
			int laneOffset = CoinPlacement - 1;
			bool jumpCoins = false;
			if (hasCoinRails)
			{
				rails = TrgTile.TileInfo.CurrentCoinRails;
			}
			else
			{
				rails = TrgTile.TileInfo.CurrentRails;
			}
			this.CoinDispenser.position = rails[0];
			this.Path_Pos = 0f;
			while (!((this.CoinDispenser.position - rails[rails.Length - 1]).magnitude <= this.CoinDispence_Distanse) && this.CoinsForPlasement > 0 && (!jumpCoins || (jumpCoins && this.Path_Pos < 0.3f)))
			{
				quaternion = default(Quaternion);
				// The step argument is the spacing minus the carried gap, over deltaTime;
				// LastMovment is then cleared so only the first coin of a rail gets that
				// correction.
				this.CoinDispenser.position = Spline.MoveOnPath((Spline.Path)rails, this.CoinDispenser.position, ref this.Path_Pos, ref quaternion, (this.CoinDispence_Distanse - this.LastMovment) / UnityEngine.Time.deltaTime, 100f, EasingType.Sine, true, true);
				this.LastMovment = 0f;
				Core_CoinSc coin = this.FetchCoin();
				this.CoinsForPlasement--;
				coin.transform.position = this.CoinDispenser.position + new Vector3(0f, 0.15f, 0f);
				if (jumpCoins)
				{
					coin.transform.position = coin.transform.position + new Vector3(0f, this.CoinDispence_DefaultJump.Evaluate(this.Path_Pos), 0f);
				}
				if (this.CoinDispence_CurveAffectRot)
				{
					coin.transform.eulerAngles = quaternion.eulerAngles;
				}
				else
				{
					float newY = quaternion.eulerAngles.y;
					Vector3 eulerAngles = coin.transform.eulerAngles;
					eulerAngles.y = newY;
					coin.transform.eulerAngles = eulerAngles;
				}
				// Mirrors the coin across a point laneOffset*RoadWith along its local -x, which
				// moves it the same distance along +x; e.g. offset 1 with RoadWith 0.08 shifts it
				// 0.08 at unit scale.
				Vector3 lanePoint = coin.transform.TransformPoint(-laneOffset * this.RoadWith, 0f, 0f);
				coin.transform.position = coin.transform.position + (coin.transform.position - lanePoint);
				coin.MyLastPos = coin.transform.position;
				if (previousCoin)
				{
					// Each mesh yaw is the previous coin's plus CoinDispence_SpinDifference,
					// giving a twisting row.
					float newY = previousCoin.MyMesh.localEulerAngles.y + this.CoinDispence_SpinDifference;
					Vector3 localEulerAngles = coin.MyMesh.localEulerAngles;
					localEulerAngles.y = newY;
					coin.MyMesh.localEulerAngles = localEulerAngles;
				}
				previousCoin = coin;
			}
			coinXPos = laneOffset;
			// The remaining gap to the rail end is carried into the next rail's first step.
			this.LastMovment = (this.CoinDispenser.position - rails[rails.Length - 1]).magnitude;
			if (TrgTile.TileInfo.Branch == 2)
			{
				this.LastCoinL = previousCoin;
			}
			else
			{
				if (TrgTile.TileInfo.Branch == 3)
				{
					this.LastCoinR = previousCoin;
				}
				else
				{
					this.LastCoin = previousCoin;
				}
			}
			if (TrgTile.TileInfo.Branch == 2)
			{
				this.CoinXPosL = coinXPos;
			}
			else
			{
				if (TrgTile.TileInfo.Branch == 3)
				{
					this.CoinXPosR = coinXPos;
				}
				else
				{
					this.CoinXPos = coinXPos;
				}
			}
			bool useSubR = false;
			bool useSubL = false;
			if (TrgTile.TileInfo.CurrentRails_SubR != null && TrgTile.TileInfo.CurrentRails_SubR.Length > 1)
			{
				useSubR = true;
			}
			if (TrgTile.TileInfo.CurrentRails_SubL != null && TrgTile.TileInfo.CurrentRails_SubL.Length > 1)
			{
				useSubL = true;
			}
			// When both side rails exist, only one is used: Range(0, 10) > 5 (4 in 10) keeps the
			// left, otherwise the right.
			if (useSubR)
			{
				if (useSubL)
				{
					if (UnityEngine.Random.Range(0, 10) > 5)
					{
						useSubR = false;
					}
					else
					{
						useSubL = false;
					}
				}
			}
			if (useSubL)
			{
				// A side rail adds five coins and starts with LastMovment -0.15, so its first step
				// argument uses the spacing plus 0.15.
				this.CoinsForPlasement += 5;
				this.LastMovment = -0.15f;
				rails = TrgTile.TileInfo.CurrentRails_SubL;
				if (this.CoinsForPlasement > 0)
				{
					this.CoinDispenser.position = rails[0];
					this.Path_Pos = 0f;
					while (!((this.CoinDispenser.position - rails[rails.Length - 1]).magnitude <= this.CoinDispence_Distanse) && this.CoinsForPlasement > 0)
					{
						this.CoinDispenser.position = Spline.MoveOnPath((Spline.Path)rails, this.CoinDispenser.position, ref this.Path_Pos, ref quaternion, (this.CoinDispence_Distanse - this.LastMovment) / UnityEngine.Time.deltaTime, 100f, EasingType.Sine, true, true);
						this.LastMovment = 0f;
						Core_CoinSc coin = this.FetchCoin();
						this.CoinsForPlasement--;
						coin.transform.position = this.CoinDispenser.position + new Vector3(0f, 0.15f, 0f);
						if (this.CoinDispence_CurveAffectRot)
						{
							coin.transform.eulerAngles = quaternion.eulerAngles;
						}
						else
						{
							float newY = quaternion.eulerAngles.y;
							Vector3 eulerAngles = coin.transform.eulerAngles;
							eulerAngles.y = newY;
							coin.transform.eulerAngles = eulerAngles;
						}
						// Left side-rail coins use the branch 2 lane, and they chain their spin
						// from LastCoinL and update it.
						Vector3 lanePoint = coin.transform.TransformPoint(-this.CoinXPosL * this.RoadWith, 0f, 0f);
						coin.transform.position = coin.transform.position + (coin.transform.position - lanePoint);
						if (this.LastCoinL)
						{
							float newY = this.LastCoinL.MyMesh.localEulerAngles.y + this.CoinDispence_SpinDifference;
							Vector3 localEulerAngles = coin.MyMesh.localEulerAngles;
							localEulerAngles.y = newY;
							coin.MyMesh.localEulerAngles = localEulerAngles;
						}
						this.LastCoinL = coin;
					}
					this.LastMovment = (this.CoinDispenser.position - rails[rails.Length - 1]).magnitude;
				}
			}
			if (useSubR)
			{
				this.CoinsForPlasement += 5;
				this.LastMovment = -0.15f;
				rails = TrgTile.TileInfo.CurrentRails_SubR;
				if (this.CoinsForPlasement > 0)
				{
					this.CoinDispenser.position = rails[0];
					this.Path_Pos = 0f;
					while (!((this.CoinDispenser.position - rails[rails.Length - 1]).magnitude <= this.CoinDispence_Distanse) && this.CoinsForPlasement > 0)
					{
						this.CoinDispenser.position = Spline.MoveOnPath((Spline.Path)rails, this.CoinDispenser.position, ref this.Path_Pos, ref quaternion, (this.CoinDispence_Distanse - this.LastMovment) / UnityEngine.Time.deltaTime, 100f, EasingType.Sine, true, true);
						this.LastMovment = 0f;
						Core_CoinSc coin = this.FetchCoin();
						this.CoinsForPlasement--;
						coin.transform.position = this.CoinDispenser.position + new Vector3(0f, 0.15f, 0f);
						if (this.CoinDispence_CurveAffectRot)
						{
							coin.transform.eulerAngles = quaternion.eulerAngles;
						}
						else
						{
							float newY = quaternion.eulerAngles.y;
							Vector3 eulerAngles = coin.transform.eulerAngles;
							eulerAngles.y = newY;
							coin.transform.eulerAngles = eulerAngles;
						}
						// Same as the left side rail, with CoinXPosR and LastCoinR.
						Vector3 lanePoint = coin.transform.TransformPoint(-this.CoinXPosR * this.RoadWith, 0f, 0f);
						coin.transform.position = coin.transform.position + (coin.transform.position - lanePoint);
						if (this.LastCoinR)
						{
							float newY = this.LastCoinR.MyMesh.localEulerAngles.y + this.CoinDispence_SpinDifference;
							Vector3 localEulerAngles = coin.MyMesh.localEulerAngles;
							localEulerAngles.y = newY;
							coin.MyMesh.localEulerAngles = localEulerAngles;
						}
						this.LastCoinR = coin;
					}
					this.LastMovment = (this.CoinDispenser.position - rails[rails.Length - 1]).magnitude;
				}
			}
			// An empty budget clears the carry-over, so the next row's first step gets no
			// correction.
			if (this.CoinsForPlasement == 0)
			{
				this.LastMovment = 0f;
			}
		}
	}
	
	/// <summary>
	/// Dir 1 adopts branch 2's trackers into the main path, and any other value adopts branch 3's;
	/// LastCoin is replaced only if that branch has a coin, but the lane is always copied.
	/// </summary>
	public virtual void SelectSpin(int Dir)
	{
		if (Dir == 1 && this.LastCoinL)
		{
			this.LastCoin = this.LastCoinL;
		}
		else
		{
			if (Dir != 1 && this.LastCoinR)
			{
				this.LastCoin = this.LastCoinR;
			}
		}
		if (Dir == 1)
		{
			this.CoinXPos = this.CoinXPosL;
		}
		else
		{
			this.CoinXPos = this.CoinXPosR;
		}
	}
}
