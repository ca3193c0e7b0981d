using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class Core_CoinControlSc : MonoBehaviour
{
	public float CoinSpwnRate;
	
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
	
	private float Path_Pos;
	
	public float CoinDispence_Distanse;
	
	public float CoinDispence_RotSpeed;
	
	public bool CoinDispence_CurveAffectRot;
	
	public float CoinDispence_LineChangeSpeed;
	
	public float CoinDispence_SpinDifference;
	
	public AnimationCurve CoinDispence_DefaultJump;
	
	private Core_CoinSc LastCoin;
	
	private Core_CoinSc LastCoinL;
	
	private Core_CoinSc LastCoinR;
	
	private int LastPickUp;
	
	private float LastMovment;
	
	private int CoinXPos;
	
	private int CoinXPosL;
	
	private int CoinXPosR;
	
	private int TrgXPos;
	
	private float RoadWith;
	
	private bool ChangePos;
	
	private float LastCoinSpawn;
	
	private GUIText CoinsDebugDisp;
	
	public bool PickUpPending;
	
	public int CoinsForPlasement;
	
	public Core_PickUpMasterSc PickUpM;
	
	private float coinTimer;
	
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
		GameObject gameObject = new GameObject();
		this.CoinDispenser = gameObject.transform;
		this.CoinDispenser.name = "MainBranch Coin Dispenser";
		this.RoadWith = ((Core_ControlsSc)GameObject.Find("GameControls").GetComponent(typeof(Core_ControlsSc))).ZWidth;
		this.InvokeRepeating("PlacePickUp", 40f, 20f);
	}
	
	public virtual void Update()
	{
		if (!(this.coinTimer >= Time.time))
		{
			this.coinTimer = Time.time + this.CoinSpwnRate + UnityEngine.Random.Range(-1f, 1f);
			this.RandomCoins();
		}
	}
	
	public virtual void PlacePickUp()
	{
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
			this.CoinsForPlasement += UnityEngine.Random.Range(25, 45);
		}
	}
	
	public virtual void ReturnAllCoins()
	{
		foreach (Transform transform in this.transform)
		{
			if (transform.gameObject.active)
			{
				this.ReturnCoin((Core_CoinSc)transform.GetComponent(typeof(Core_CoinSc)));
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
			Transform transform = (Transform)UnityEngine.Object.Instantiate(this.CoinPref);
			transform.parent = this.transform;
			transform.name = this.CoinPref.name;
			result = (Core_CoinSc)transform.GetComponent(typeof(Core_CoinSc));
			result.MyMesh = transform.GetChild(0);
			result.RotSpeed = this.CoinDispence_RotSpeed;
		}
		result.SetLevel(this.GetCoinLevel());
		return result;
	}
	
	public virtual int GetCoinLevel()
	{
		int currentLevel = this.BD.PickUpData[4].CurrentLevel;
		int num = 0;
		int result = 0;
		if (currentLevel == 0)
		{
			num = 1;
		}
		else
		{
			if (currentLevel == 1)
			{
				if (this.SSC.Distance > 2000f)
				{
					num = 2;
				}
				else
				{
					num = 1;
				}
			}
			else
			{
				if (currentLevel == 2)
				{
					if (this.SSC.Distance > 1500f)
					{
						num = 2;
					}
					else
					{
						num = 1;
					}
				}
				else
				{
					if (currentLevel == 3)
					{
						if (this.SSC.Distance > 1000f)
						{
							num = 2;
						}
						else
						{
							num = 1;
						}
					}
					else
					{
						if (currentLevel == 4)
						{
							if (this.SSC.Distance > 2000f)
							{
								num = 3;
							}
							else
							{
								if (this.SSC.Distance > 1000f)
								{
									num = 2;
								}
								else
								{
									num = 1;
								}
							}
						}
						else
						{
							if (currentLevel == 5)
							{
								if (this.SSC.Distance > 1500f)
								{
									num = 3;
								}
								else
								{
									if (this.SSC.Distance > 1000f)
									{
										num = 2;
									}
									else
									{
										num = 1;
									}
								}
							}
						}
					}
				}
			}
		}
		if (num == 1)
		{
			result = 1;
		}
		else
		{
			if (num == 2)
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
				if (num == 3)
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
			Transform transform = (Transform)UnityEngine.Object.Instantiate(this.ShardPref);
			transform.parent = this.transform;
			transform.name = this.ShardPref.name;
			result = transform.gameObject;
		}
		return result;
	}
	
	public virtual bool GetSoulShardsMod()
	{
		if (!this.LC)
		{
			this.LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
		}
		MainTask mainTask = null;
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
		return mainTask != null && !(mainTask.limmit <= mainTask.counter);
	}
	
	public virtual void ProcessTile(Tile TrgTile, int CoinPlacement)
	{
		bool flag = default(bool);
		Quaternion quaternion = default(Quaternion);
		if (this.PickUpPending && !this.PickUpM.gameObject.active && TrgTile.TileInfo.PickUp)
		{
			if ((int)TrgTile.TileInfo.PickUpMod == 0)
			{
				flag = true;
			}
			this.PickUpPending = false;
			this.PickUpM.transform.position = TrgTile.TileInfo.PickUpSpawn.position;
			float y = TrgTile.TileInfo.PickUpSpawn.eulerAngles.y + 90f;
			Vector3 eulerAngles = this.PickUpM.transform.eulerAngles;
			float y2;
			eulerAngles.y = y2 = y;
			Vector3 vector;
			this.PickUpM.transform.eulerAngles = vector = eulerAngles;
			this.PickUpM.gameObject.SetActive(true);
		}
		else
		{
			if (this.GetSoulShardsMod() && UnityEngine.Random.Range(0, 10) > 5)
			{
				if (TrgTile.TileInfo.SoulShard || TrgTile.TileInfo.PickUp)
				{
					GameObject gameObject = this.FetchShard();
					if (TrgTile.TileInfo.SoulShard)
					{
						gameObject.transform.position = TrgTile.TileInfo.SoulShardPos.position;
					}
					else
					{
						gameObject.transform.position = TrgTile.TileInfo.PickUpSpawn.position;
					}
				}
			}
		}
		if (this.BP.PendingBirds > 0 && TrgTile.TileInfo.BirdPos)
		{
			this.BP.FetchBird(TrgTile);
		}
		if (this.CoinsForPlasement < 4)
		{
			this.CoinsForPlasement = 0;
		}
		if (this.CoinsForPlasement >= 4 && this.CoinsForPlasement < 10)
		{
			this.CoinsForPlasement = 10;
		}
		if (!flag && CoinPlacement != 4 && this.CoinsForPlasement > 0)
		{
			Vector3[] array = null;
			Core_CoinSc core_CoinSc = null;
			if (TrgTile.TileInfo.Branch == 2 && this.LastCoinL)
			{
				core_CoinSc = this.LastCoinL;
			}
			else
			{
				if (TrgTile.TileInfo.Branch == 3 && this.LastCoinR)
				{
					core_CoinSc = this.LastCoinR;
				}
				else
				{
					if (this.LastCoin)
					{
						core_CoinSc = this.LastCoin;
					}
				}
			}
			int num;
			if (TrgTile.TileInfo.Branch == 2)
			{
				num = this.CoinXPosL;
			}
			else
			{
				if (TrgTile.TileInfo.Branch == 3)
				{
					num = this.CoinXPosR;
				}
				else
				{
					num = this.CoinXPos;
				}
			}
			bool flag3;
			if (TrgTile.TileInfo.CurrentCoinRails != null && TrgTile.TileInfo.CurrentCoinRails.Length > 1)
			{
				flag3 = true;
			}
			else
			{
				flag3 = false;
			}
			int num3 = CoinPlacement - 1;
			bool flag5 = false;
			if (flag3)
			{
				array = TrgTile.TileInfo.CurrentCoinRails;
			}
			else
			{
				array = TrgTile.TileInfo.CurrentRails;
			}
			this.CoinDispenser.position = array[0];
			this.Path_Pos = 0f;
			while (!((this.CoinDispenser.position - array[array.Length - 1]).magnitude <= this.CoinDispence_Distanse) && this.CoinsForPlasement > 0 && (!flag5 || (flag5 && this.Path_Pos < 0.3f)))
			{
				quaternion = default(Quaternion);
				this.CoinDispenser.position = Spline.MoveOnPath((Spline.Path)array, this.CoinDispenser.position, ref this.Path_Pos, ref quaternion, (this.CoinDispence_Distanse - this.LastMovment) / UnityEngine.Time.deltaTime, 100f, EasingType.Sine, true, true);
				this.LastMovment = 0f;
				Core_CoinSc core_CoinSc2 = this.FetchCoin();
				this.CoinsForPlasement--;
				core_CoinSc2.transform.position = this.CoinDispenser.position + new Vector3(0f, 0.15f, 0f);
				if (flag5)
				{
					core_CoinSc2.transform.position = core_CoinSc2.transform.position + new Vector3(0f, this.CoinDispence_DefaultJump.Evaluate(this.Path_Pos), 0f);
				}
				if (this.CoinDispence_CurveAffectRot)
				{
					core_CoinSc2.transform.eulerAngles = quaternion.eulerAngles;
				}
				else
				{
					float y3 = quaternion.eulerAngles.y;
					Vector3 eulerAngles2 = core_CoinSc2.transform.eulerAngles;
					float y4;
					eulerAngles2.y = y4 = y3;
					Vector3 vector2;
					core_CoinSc2.transform.eulerAngles = vector2 = eulerAngles2;
				}
				Vector3 vector3 = default(Vector3);
				vector3 = core_CoinSc2.transform.TransformPoint(-num3 * this.RoadWith, 0f, 0f);
				core_CoinSc2.transform.position = core_CoinSc2.transform.position + (core_CoinSc2.transform.position - vector3);
				core_CoinSc2.MyLastPos = core_CoinSc2.transform.position;
				if (core_CoinSc)
				{
					float y5 = core_CoinSc.MyMesh.localEulerAngles.y + this.CoinDispence_SpinDifference;
					Vector3 localEulerAngles = core_CoinSc2.MyMesh.localEulerAngles;
					float y6;
					localEulerAngles.y = y6 = y5;
					Vector3 vector4;
					core_CoinSc2.MyMesh.localEulerAngles = vector4 = localEulerAngles;
				}
				core_CoinSc = core_CoinSc2;
			}
			num = num3;
			this.LastMovment = (this.CoinDispenser.position - array[array.Length - 1]).magnitude;
			if (TrgTile.TileInfo.Branch == 2)
			{
				this.LastCoinL = core_CoinSc;
			}
			else
			{
				if (TrgTile.TileInfo.Branch == 3)
				{
					this.LastCoinR = core_CoinSc;
				}
				else
				{
					this.LastCoin = core_CoinSc;
				}
			}
			if (TrgTile.TileInfo.Branch == 2)
			{
				this.CoinXPosL = num;
			}
			else
			{
				if (TrgTile.TileInfo.Branch == 3)
				{
					this.CoinXPosR = num;
				}
				else
				{
					this.CoinXPos = num;
				}
			}
			bool flag6 = false;
			bool flag7 = false;
			if (TrgTile.TileInfo.CurrentRails_SubR != null && TrgTile.TileInfo.CurrentRails_SubR.Length > 1)
			{
				flag6 = true;
			}
			if (TrgTile.TileInfo.CurrentRails_SubL != null && TrgTile.TileInfo.CurrentRails_SubL.Length > 1)
			{
				flag7 = true;
			}
			if (flag6)
			{
				if (flag7)
				{
					if (UnityEngine.Random.Range(0, 10) > 5)
					{
						flag6 = false;
					}
					else
					{
						flag7 = false;
					}
				}
			}
			if (flag7)
			{
				this.CoinsForPlasement += 5;
				this.LastMovment = -0.15f;
				array = TrgTile.TileInfo.CurrentRails_SubL;
				if (this.CoinsForPlasement > 0)
				{
					this.CoinDispenser.position = array[0];
					this.Path_Pos = 0f;
					while (!((this.CoinDispenser.position - array[array.Length - 1]).magnitude <= this.CoinDispence_Distanse) && this.CoinsForPlasement > 0)
					{
						this.CoinDispenser.position = Spline.MoveOnPath((Spline.Path)array, this.CoinDispenser.position, ref this.Path_Pos, ref quaternion, (this.CoinDispence_Distanse - this.LastMovment) / UnityEngine.Time.deltaTime, 100f, EasingType.Sine, true, true);
						this.LastMovment = 0f;
						Core_CoinSc core_CoinSc3 = this.FetchCoin();
						this.CoinsForPlasement--;
						core_CoinSc3.transform.position = this.CoinDispenser.position + new Vector3(0f, 0.15f, 0f);
						if (this.CoinDispence_CurveAffectRot)
						{
							core_CoinSc3.transform.eulerAngles = quaternion.eulerAngles;
						}
						else
						{
							float y7 = quaternion.eulerAngles.y;
							Vector3 eulerAngles3 = core_CoinSc3.transform.eulerAngles;
							float y8;
							eulerAngles3.y = y8 = y7;
							Vector3 vector5;
							core_CoinSc3.transform.eulerAngles = vector5 = eulerAngles3;
						}
						Vector3 vector6 = default(Vector3);
						vector6 = core_CoinSc3.transform.TransformPoint(-this.CoinXPosL * this.RoadWith, 0f, 0f);
						core_CoinSc3.transform.position = core_CoinSc3.transform.position + (core_CoinSc3.transform.position - vector6);
						if (this.LastCoinL)
						{
							float y9 = this.LastCoinL.MyMesh.localEulerAngles.y + this.CoinDispence_SpinDifference;
							Vector3 localEulerAngles2 = core_CoinSc3.MyMesh.localEulerAngles;
							float y10;
							localEulerAngles2.y = y10 = y9;
							Vector3 vector7;
							core_CoinSc3.MyMesh.localEulerAngles = vector7 = localEulerAngles2;
						}
						this.LastCoinL = core_CoinSc3;
					}
					this.LastMovment = (this.CoinDispenser.position - array[array.Length - 1]).magnitude;
				}
			}
			if (flag6)
			{
				this.CoinsForPlasement += 5;
				this.LastMovment = -0.15f;
				array = TrgTile.TileInfo.CurrentRails_SubR;
				if (this.CoinsForPlasement > 0)
				{
					this.CoinDispenser.position = array[0];
					this.Path_Pos = 0f;
					while (!((this.CoinDispenser.position - array[array.Length - 1]).magnitude <= this.CoinDispence_Distanse) && this.CoinsForPlasement > 0)
					{
						this.CoinDispenser.position = Spline.MoveOnPath((Spline.Path)array, this.CoinDispenser.position, ref this.Path_Pos, ref quaternion, (this.CoinDispence_Distanse - this.LastMovment) / UnityEngine.Time.deltaTime, 100f, EasingType.Sine, true, true);
						this.LastMovment = 0f;
						Core_CoinSc core_CoinSc4 = this.FetchCoin();
						this.CoinsForPlasement--;
						core_CoinSc4.transform.position = this.CoinDispenser.position + new Vector3(0f, 0.15f, 0f);
						if (this.CoinDispence_CurveAffectRot)
						{
							core_CoinSc4.transform.eulerAngles = quaternion.eulerAngles;
						}
						else
						{
							float y11 = quaternion.eulerAngles.y;
							Vector3 eulerAngles4 = core_CoinSc4.transform.eulerAngles;
							float y12;
							eulerAngles4.y = y12 = y11;
							Vector3 vector8;
							core_CoinSc4.transform.eulerAngles = vector8 = eulerAngles4;
						}
						Vector3 vector9 = default(Vector3);
						vector9 = core_CoinSc4.transform.TransformPoint(-this.CoinXPosR * this.RoadWith, 0f, 0f);
						core_CoinSc4.transform.position = core_CoinSc4.transform.position + (core_CoinSc4.transform.position - vector9);
						if (this.LastCoinR)
						{
							float y13 = this.LastCoinR.MyMesh.localEulerAngles.y + this.CoinDispence_SpinDifference;
							Vector3 localEulerAngles3 = core_CoinSc4.MyMesh.localEulerAngles;
							float y14;
							localEulerAngles3.y = y14 = y13;
							Vector3 vector10;
							core_CoinSc4.MyMesh.localEulerAngles = vector10 = localEulerAngles3;
						}
						this.LastCoinR = core_CoinSc4;
					}
					this.LastMovment = (this.CoinDispenser.position - array[array.Length - 1]).magnitude;
				}
			}
			if (this.CoinsForPlasement == 0)
			{
				this.LastMovment = 0f;
			}
		}
	}
	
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
