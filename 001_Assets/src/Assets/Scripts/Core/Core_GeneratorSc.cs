using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Core_GeneratorSc : MonoBehaviour
{
	/// <summary>
	/// While either flag is set, Step adds nothing, until BranchSelection clears both.
	/// </summary>
	private bool[] Branch = new bool[2];
	
	private Transform GenHelper;
	
	private Transform[] BranchHelper = new Transform[2];
	
	private Transform VisibilityCheckHelper;
	
	private Core_PoolSc PC;
	
	private Core_CoinControlSc CoinC;
	
	private Vector3[] nextChainInBranch = new Vector3[3];
	
	private List<Vector3> TileOrder = new List<Vector3>();
	
	private List<int> TileCoinOrder = new List<int>();
	
	/// <summary>
	/// These are the last four picks from TileRepCheckF, newest first. Start sets their x to -1 so
	/// nothing matches until four real picks have been made.
	/// </summary>
	private Vector3[] TileRepCheck = new Vector3[4];
	
	private Core_TutorialControlSc TC;
	
	public int DoubleCleanTileChance;
	
	public AnimationCurve DoubleCleanTileProgress;
	
	private int DoubleCleanTileCounter;
	
	public int CornerRate;
	
	public bool TestBranchRight;
	
	public bool TestBranchLeft;
	
	private bool Active;
	
	public Material[] Skyboxes;
	
	public int curentZone;
	
	private Core_SesStatControlSc SSC;
	
	public int RockZoneFromM;
	
	public int LavaZoneFromM;

	public virtual void Start(
	)
	{
		CoinC = (Core_CoinControlSc)GameObject.Find("CoinControl").GetComponent(typeof(Core_CoinControlSc));
		GameObject gameObject = new GameObject();
		GenHelper = gameObject.transform;
		GenHelper.name = "MainBranch";
		BranchHelper[0] = ((Transform)(UnityEngine.Object.Instantiate(
			(UnityEngine.Object)gameObject.transform)));
		BranchHelper[0].name = "LeftBranch";
		BranchHelper[1] = ((Transform)(UnityEngine.Object.Instantiate(
			(UnityEngine.Object)gameObject.transform)));
		BranchHelper[1].name = "RightBranch";
		VisibilityCheckHelper = ((Transform)(UnityEngine.Object.Instantiate(
			(UnityEngine.Object)gameObject.transform)));
		VisibilityCheckHelper.name = "VisibilityCheck";
		PC = (Core_PoolSc)GameObject.Find("PoolControl").GetComponent(typeof(Core_PoolSc));
		TC = (Core_TutorialControlSc)GameObject.Find("TutorialControl").GetComponent(typeof(Core_TutorialControlSc));
		(TileRepCheck[0]).x = -1;
		(TileRepCheck[1]).x = -1;
		(TileRepCheck[2]).x = -1;
		(TileRepCheck[3]).x = -1;
	}

	/// <summary>
	/// Set the basic points to operate off of
	/// </summary>
	public virtual void ActivateGen(
	)
	{
		GenHelper.position = new Vector3(0.35f, 0f, 0f);
		GenHelper.eulerAngles = Vector3.zero;
		BranchHelper[0].position = Vector3.zero;
		BranchHelper[1].position = Vector3.zero;
		BranchHelper[0].eulerAngles = Vector3.zero;
		BranchHelper[1].eulerAngles = Vector3.zero;
		Active = true;
		nextChainInBranch[0] = new Vector3(1, 1, 1);
		curentZone = 0;
		// The first set gets four clear tiles and starts with the fixed (0,0,3) entry instead of
		// the zone marker. Step then places the first tile at once.
		GenSet(NextZone(), true, true);
		Step();
	}

	/// <summary>
	/// Generation Upadte looks how far is GenHelper fron player and at what angle, then invokes Step at
	/// selected ranges to spawn new tiles to keep the player inside an illussion of infinite path
	/// </summary>
	public virtual void Update(
	)
	{
		if (Active)
		{
			if (TestBranchLeft)
			{
				TestBranchLeft = false;
				BranchSelection(1);
			}
			if (TestBranchRight)
			{
				TestBranchRight = false;
				BranchSelection(2);
			}
			bool NextStepCheck_1 = false;
			bool NextStepCheck_2 = false;
			// NextStepCheck_1 is to check the distance between player and path,
			// Step is processed when player is close to
			// the escissors tile near the path end
			if ((GenHelper.position - GameInfo.PlayerT.position).sqrMagnitude < 70)
			{
				NextStepCheck_1 = true;
			}
			// Next step is checked at specific angles to player transform,
			// cause player could just look away from
			// established path, and generation would keep up pointlessly,
			// if not for this check
			VisibilityCheckHelper.position = GameInfo.PlayerT.position;
			VisibilityCheckHelper.LookAt(GenHelper.position);
			if (NextStepCheck_1)
			{
				// LookAt gives the yaw towards the path end. The check passes when that end lies
				// within 20 degrees of the player's local +x direction.
				if ((Mathf.Abs(Mathf.DeltaAngle(GameInfo.PlayerT.eulerAngles.y, 
					(VisibilityCheckHelper.eulerAngles.y - 90))) < 20))
				{
					NextStepCheck_2 = true;
				}
			}
			if (NextStepCheck_1)
			{
				if (NextStepCheck_2)
				{
					Step();
				}
			}
		}
	}

	/// <summary>
	/// Check current heat even to decide ehat skybox to set to
	/// </summary>
	public virtual void ChangeSkybox(
		skyboxChangeType trgType
	)
	{
		if (trgType == skyboxChangeType.HeatSkybox)
		{
			RenderSettings.skybox = Skyboxes[0];
			RenderSettings.fogColor = new Color32(162, 121, 88, 255);
		}
		if (trgType == skyboxChangeType.IceSkybox)
		{
			RenderSettings.skybox = Skyboxes[1];
			RenderSettings.fogColor = new Color32(101, 141, 174, 255);
		}
	}

	/// <summary>
	/// Step is activated when player is close to last step of the path, it takes first item
	/// of the tilequeue and orders tile generation from that position
	/// </summary>
	public virtual void Step(
	)
	{
		if ((TC.TutorialActive == false))
		{
			if ((Branch[0] == false))
			{
				if ((Branch[1] == false))
				{
					// next step is taken from the queue
					Vector3 tq;
					// find out what kind of step to generate next by its x y z values
					tq = TileOrder[0];
					// Queue entries are stored one lower than used. x is Config-1, so the corner y
					// values 1 to 3 become StepType 2 to 4, which CreateCorner gets as CornerType
					// 1 to 3.
					int StepConfig = ((int)(tq.x + 1));
					int StepType = ((int)(tq.y + 1));
					int StepId = ((int)(tq.z + 1));
					int stepCoin;
					stepCoin = TileCoinOrder[0];
					// remove taken step from queue
					TileOrder.RemoveAt(0);
					TileCoinOrder.RemoveAt(0);
					// on last step activate transition to another pool, so we need to refill queue
					if ((TileOrder.Count == 0))
					{
						GenSet(NextZone());
					}
					// if side path is about to spawn, route is taken from queue in different way
					if (StepType == 2 || StepType == 3 || StepType == 4)
					{
						CreateCorner(StepType - 1, StepConfig, StepType, GenHelper, stepCoin);
					}
					else
					{
						// in usual case generate next type of step
						FetchPart(StepConfig, StepType, StepId, 1, GenHelper, stepCoin);
					}
				}
			}
		}
		// Tutorial check
		if ((TC.TutorialActive == true))
		{
			// Tutorial has virtual queue, reference tile is always centered on 0 of the Tile 5 which is escissors,
			// so all path calculations look like they are from one place, that way it has only on piece of code
			// looking for paths and sliding them if tiles are needed
			if ((Branch[0] == false))
			{
				if ((Branch[1] == false))
				{
					Vector4 TQ;
					TQ = TC.GetTile(GenHelper);
					if ((TQ.y == 2 || TQ.y == 3 || TQ.y == 4))
					{
						CreateCorner((int)(TQ.y - 1), (int)TQ.x, (int)TQ.y, GenHelper, (int)TQ.w);
					}
					else
					{
						FetchPart((int)TQ.x, (int)TQ.y, (int)TQ.z, 1, GenHelper, (int)TQ.w);
					}
				}
			}
		}
	}

	/// <summary>
	/// Fetches tile from pool, pass it to coin processing, and passes to tile awake, coin processing sets up decorations and coins on tile
	/// </summary>
	public virtual void FetchPart(
		int Config, 
		int Type, 
		int Id, 
		int Branch, 
		Transform GenTransform
	)
	{
		// 4 is the value ProcessCoinPath writes for tiles that get no lane of their own.
		FetchPart(Config, Type, Id, Branch, GenTransform, 4);
	}

	public virtual void FetchPart(
		int Config, 
		int Type, 
		int Id, 
		int Branch, 
		Transform GenTransform, 
		int CoinData
	)
	{
		Tile currentTile;
		currentTile = new Tile();
		// retrieve desired tile from tile pool
		if ((Id == 0))
		{
			PC.FetchPart(currentTile, Config, Type);
		}
		else
		{
			PC.FetchPart(currentTile, Config, Type, Id);
		}
		currentTile.TileInfo.Branch = Branch;
		if (currentTile.TileInfo.TileChain!=null && currentTile.TileInfo.TileChain.Length > 0)
		{
			// With no chain entries the value for this branch is zero.
			nextChainInBranch[(Branch - 1)] = currentTile.TileInfo.TileChain[UnityEngine.Random.Range(0, currentTile.TileInfo.TileChain.Length)];
		}
		else
		{
			nextChainInBranch[(Branch - 1)] = Vector3.zero;
		}
		currentTile.Trans.position = GenTransform.position;
		float TmpRotY;
		TmpRotY = GenTransform.eulerAngles.y;
		Vector3 TmpVect;
		TmpVect = currentTile.Trans.eulerAngles;
		TmpVect.y = TmpRotY;
		currentTile.Trans.eulerAngles = TmpVect;
		// there is a tile Awake method, that is executed after spawning tile and before we generate a list of step points to be used
		MoveNextStep(GenTransform, currentTile.TileInfo.TileAwake());
		// put tile for processing to tile coin processor
		CoinC.ProcessTile(currentTile, CoinData);
	}

	/// <summary>
	/// Generate set of assets, if CornerType is none = 0, else processes coins if coindata passed
	/// corner type specifies if corner have 2, 3 or 4 crossrouds
	/// </summary>
	public virtual void CreateCorner(
		int CornerType, 
		int Config, 
		int Type, 
		Transform GenTransform
	)
	{
		CreateCorner(CornerType, Config, Type, GenTransform, 4);
	}
	
	public virtual void CreateCorner(
		int CornerType, 
		int Config, 
		int Type, 
		Transform GenTransform, 
		int CoinData
	)
	{
		Tile currentTile;
		currentTile = new Tile();
		PC.FetchPart(currentTile, Config, Type);
		// Corner tiles carry branch 0, so only ReturnBranch(0) takes them back.
		currentTile.TileInfo.Branch = 0;
		currentTile.Trans.position = GenTransform.position;
		float TmpRotY;
		TmpRotY = GenTransform.eulerAngles.y;
		Vector3 TmpVect;
		TmpVect = currentTile.Trans.eulerAngles;
		TmpVect.y = TmpRotY;
		currentTile.Trans.eulerAngles = TmpVect;
		currentTile.TileInfo.TileAwake();
		CoinC.ProcessTile(currentTile, CoinData);
		// CornerType 1 opens left, 2 right and 3 both. For type 3 the player is given the left
		// corner point.
		if ((CornerType == 1))
		{
			MoveNextStep(BranchHelper[0], currentTile.TileInfo.Rails.GetStepPoint(1));
			BranchPath(Config, 1);
			GameInfo.PlayerSc.NextCornerPos = currentTile.TileInfo.Rails.CornerPathLocal_Left[0];
			GameInfo.PlayerSc.NextCorner = true;
			GameInfo.PlayerSc.NextCornerType = 1;
		}
		if ((CornerType == 2))
		{
			MoveNextStep(BranchHelper[1], currentTile.TileInfo.Rails.GetStepPoint(2));
			BranchPath(Config, 2);
			GameInfo.PlayerSc.NextCornerPos = currentTile.TileInfo.Rails.CornerPathLocal_Right[0];
			GameInfo.PlayerSc.NextCorner = true;
			GameInfo.PlayerSc.NextCornerType = 2;
		}
		if ((CornerType == 3))
		{
			MoveNextStep(BranchHelper[1], currentTile.TileInfo.Rails.GetStepPoint(2));
			BranchPath(Config, 2);
			MoveNextStep(BranchHelper[0], currentTile.TileInfo.Rails.GetStepPoint(1));
			BranchPath(Config, 1);
			GameInfo.PlayerSc.NextCornerPos = currentTile.TileInfo.Rails.CornerPathLocal_Left[0];
			GameInfo.PlayerSc.NextCorner = true;
			GameInfo.PlayerSc.NextCornerType = 3;
		}
	}

	/// <summary>
	/// Based on distance to end location selects next piece zone, deciding that is done from previously done events
	/// </summary>
	public virtual int NextZone(
	)
	{
		if ((!SSC))
		{
			SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		}
		bool zoneSelected_1;
		zoneSelected_1 = false;
		int zone;
		zone = 1;
		int safety;
		safety = 0;
		while (!zoneSelected_1)
		{
			// The int overload returns 1 to 4.
			zone = UnityEngine.Random.Range(1, 5);
			//TASK FOR LOCATION, with variable rand on half and in orde of tasks
			if (ChallengeController.Instance.challenge != null)
			{
				if (ChallengeController.Instance.challenge.tasks != null)
				{
					MainTask[] Tasks;
					Tasks = ChallengeController.Instance.challenge.tasks;
					foreach (MainTask task in Tasks)
					{
						if (task.isCompleted == false && task.GetLocation() > 0)
						{
							if (
								(task.GetLocation() == 1) || 
								(task.GetLocation() == 2 && SSC.Distance > ((float)RockZoneFromM)) || 
								(task.GetLocation() == 3 && SSC.Distance > ((float)LavaZoneFromM)) || 
								(task.GetLocation() == 4 && SSC.Distance > ((float)LavaZoneFromM))
							)
							{
								// The first pending task whose location is reachable wins the draw
								// about half the time. Later tasks are not considered.
								zone = UnityEngine.Random.Range(-1f, 1f) <= 0 ? task.GetLocation() : zone;
								break;
							}
						}
					}
				}
			}
			// Zones 3 and 4 need the lava distance, zone 2 the rock distance, and all must differ
			// from the current zone. Zone 1 may repeat only before either distance is passed.
			if (zone == 4 && zone != curentZone && SSC.Distance > ((float)LavaZoneFromM))
			{
				zoneSelected_1 = true;
			}
			if (zone == 3 && zone != curentZone && SSC.Distance > ((float)LavaZoneFromM))
			{
				zoneSelected_1 = true;
			}
			if (zone == 2 && zone != curentZone && SSC.Distance > ((float)RockZoneFromM))
			{
				zoneSelected_1 = true;
			}
			if (zone == 1)
			{
				if (zone == curentZone)
				{
					if (SSC.Distance > ((float)RockZoneFromM) || SSC.Distance > ((float)LavaZoneFromM))
					{
						zoneSelected_1 = false;
					}
					else
					{
						zoneSelected_1 = true;
					}
				}
				else
				{
					zoneSelected_1 = true;
				}
			}
			safety ++;
			// After 51 draws the last draw is returned even if it failed the checks.
			if ((safety > 50))
			{
				break;
			}
		}
		return zone;
	}

	/// <summary>
	/// GenSet(), TampleTransition  -  if set true, this qeue of tiles is
	/// used to transition to another config and it doesnt need trampoline tile at the start
	/// gensets pass IDs of tiles that are used for next path segment generation, they are processed then
	/// and generation continues from organised tiles
	/// </summary>
	public virtual void GenSet(
		int Config
	)
	{
		GenSet(Config, false, false);
	}
	
	public virtual void GenSet(
		int Config, 
		bool GenAddClearTiles
	)
	{
		GenSet(Config, GenAddClearTiles, false);
	}
	
	public virtual void GenSet(
		int Config, 
		bool GenAddClearTiles, 
		bool TampleTransition
	)
	{
		// A set is the marker, then 4 optional clear tiles, then 13 entries (a corner, or a clean
		// tile with 1 or 2 followers), then the closing y 5 tile.
		TileOrder.Clear();
		// cleantiles are config pool 6, we just take the quantity of that
		int cleanTiles;
		// Config is 1-based here, so it must be at least 1.
		cleanTiles = PC.TilePool[Config-1][6].Count;
		// here we set the quantity of tiles to be spawn
		int PathTilesQuantity;
		PathTilesQuantity = 13;
		// corner counter is reset
		int lastCornerStep;
		lastCornerStep = 3;
		int cornerStepCounter;
		cornerStepCounter = 0;
		curentZone = Config;
		if (!TampleTransition)
		{
			// at the start of every pool we have a queue marker tile that is processed the the way generation works
			TileOrder.Add(new Vector3(((Config - 1)), 4, 0));
		}
		else
		{
			// for Ice zone transitions trampoline is not needed, units dont like it
			TileOrder.Add(new Vector3(0,0,3));
		}
		if ((GenAddClearTiles == true))
		{
			// GenAddClearTiles is used for the spawn route from tutorial, and for some spawns from obstacle gen
			int j;
			for (j = 0; j < 4; j++)
			{
				TileOrder.Add(TileRepCheckF(new Vector3(((Config - 1)), 0, 0)));
			}
		}
		int i;
		// cycle for setting the path
		for (i = 0; i < PathTilesQuantity; i++)
		{
			// tile for adding genset
			Vector3 stepToSet;
			stepToSet = new Vector3();
			bool wasCleanTile;
			wasCleanTile = false;
			// when corner is about to spawn
			if ((lastCornerStep <= cornerStepCounter))
			{
				// the vector3 that sets tile =  config-1, 1+ random number between 1 and 3, id 0
				stepToSet = new Vector3((Config - 1), UnityEngine.Random.Range(1, 4), 0);
				// step counter is reset
				cornerStepCounter = 0;
				// new randomized corner step is set
				lastCornerStep = UnityEngine.Random.Range(1, CornerRate);
			}
			else
			{
				cornerStepCounter ++;
				// vector3 for randomized tile
				stepToSet = TileRepCheckF(new Vector3((Config - 1), 6, UnityEngine.Random.Range(1, cleanTiles)));
				wasCleanTile = true;
			}
			TileOrder.Add(stepToSet);
			if (wasCleanTile)
			{
				// after a randomized tile one or two more tiles follow, depending on the double clean tile chance
				if ((UnityEngine.Random.Range(0, 10) <= DoubleCleanTileChance))
				{
					cornerStepCounter ++;
					TileOrder.Add(TileRepCheckF(new Vector3((Config - 1), 0, 0)));
				}
				else
				{
					cornerStepCounter ++;
					TileOrder.Add(TileRepCheckF(new Vector3((Config - 1), 0, 0)));
					TileOrder.Add(TileRepCheckF(new Vector3((Config - 1), 0, 0)));
				}
			}
			DoubleCleanTileCounter ++;
			// after all repetitions it asks the curve again how many clean tiles it wants
			DoubleCleanTileChance = (int)DoubleCleanTileProgress.Evaluate((float)DoubleCleanTileCounter);
		}
		TileOrder.Add(new Vector3(((Config - 1)), 5, 0));
		ProcessCoinPath();
	}

	/// <summary>
	/// Processes ball path for every tile that has been ordered
	/// </summary>
	public virtual void ProcessCoinPath(
	)
	{
		int nextToProcess;
		nextToProcess = 0;
		int[] CheckCount;
		CheckCount = new int[3];
		int i;
		i = 0;
		Core_Tile_ControlSc tileSc;
		int fatcount;
		fatcount = 0;
		int WantedSetting;
		WantedSetting = 0;
		string Log;
		Log = null;
		int chainChance;
		chainChance = 7;
		bool fixJumpChainChance;
		fixJumpChainChance = false;
		// TileCoinOrder holds one entry per TileOrder entry, and Step removes both heads together,
		// so the lists must stay the same length.
		TileCoinOrder.Clear();
		for (; i < TileOrder.Count; i ++)
		{
			if (nextToProcess == i)
			{
				// Reset before calculation
				CheckCount[0] = CheckCount[1] = CheckCount[2] = 0;
				Log = (Log + (" " + "\n"));
				Log = (Log + ("Processing next on " + nextToProcess + "\n"));
				fixJumpChainChance = false;
				// Fix Step For Jump check
				for (int tc = 0; tc < 3; tc ++)
				{
					int parsePoint;
					parsePoint = i;
					tileSc = PC.TileScDic[(int)TileOrder[i].x][(int)TileOrder[i].y][(int)TileOrder[i].z];
					// For each lane, the scan runs ahead from this tile until an obstacle in that
					// lane, the end of the queue, or chainChance (7) tiles.
					while(tileSc.CoinSetup[tc] != CoinSet.Obstacle && parsePoint != TileOrder.Count - 1 && parsePoint - i < chainChance)
					{
						parsePoint ++;
						tileSc = PC.TileScDic[(int)TileOrder[parsePoint].x][(int)TileOrder[parsePoint].y][(int)TileOrder[parsePoint].z];
						if (parsePoint - i >= chainChance)
						{
							fixJumpChainChance = true;
						}
					}
					CheckCount[tc] = parsePoint - i;
				}
				// A chain may start only right after a tile marked 4, so consecutive chains are
				// separated by at least one tile marked 4.
				if (CheckCount[0] + CheckCount[1] + CheckCount[2] == 0 || 
					(i > 0 && TileCoinOrder[i - 1] != 4))
				{
					// if this next step is already used by path or all lengths 0, 1 tile 
					// goes by unchanged as not a chain
					Log = (Log + ("DeadLock on " + i + ", Skipped." + "\n"));
					WantedSetting = 4;
					nextToProcess = i + 1;
				}
				else
				{
					// read treck distances and take the widest path
					Log = (Log + ("Calculated Depth " + CheckCount[0] + " " + CheckCount[1] + " " + CheckCount[2] + " " + "\n"));
					fatcount = CheckCount[0];
					WantedSetting = 0;
					if ((fatcount < CheckCount[1]))
					{
						fatcount = CheckCount[1];
						WantedSetting = 1;
					}
					// The test is against the best so far, so lane 2 wins only if it is strictly
					// longer. Other ties keep the lower lane.
					if ((CheckCount[WantedSetting] < CheckCount[2]))
					{
						fatcount = CheckCount[2];
						WantedSetting = 2;
					}
					// and here we slightly play with even random, in case you are wondering
					// why middle lane is propagated that much, though it could
					// be normailzed way more if wanted, how middle lane more
					// taken at random, left lane more untill it comes to up most lenth
					// basically you could defick that value diffrence and this code could be
					// made waay more shiny
					if ((CheckCount[0] == CheckCount[1] && CheckCount[1] == CheckCount[2]))
					{
						// When all lanes are equal, Range(0,10) > 5 picks the middle 40% of the
						// time. Otherwise a uniform pick applies, so the middle comes out about
						// 60% overall.
						if ((UnityEngine.Random.Range(0, 10) > 5))
						{
							fatcount = CheckCount[1];
							WantedSetting = 1;
						}
						else
						{
							int randomLane;
							randomLane = UnityEngine.Random.Range(0, 3);
							fatcount = CheckCount[randomLane];
							WantedSetting = randomLane;
						}
					}
					Log = (Log + ("Selected Op " + WantedSetting + "\n"));
					// Main cut out that goes over calculated lenghts
					nextToProcess = i + fatcount;
				}
			}
			// if coins are on last tile and the effcount is higher than chain chance, we use this kind of algorythm
			// to give player an opportunity to get surprized
			if (fixJumpChainChance && nextToProcess == i + 1)
			{
				fixJumpChainChance = false;
				TileCoinOrder.Add(4);
			}
			else
			{
				TileCoinOrder.Add(WantedSetting);
			}
			Log = (Log + (i + " Path: " + TileCoinOrder[TileCoinOrder.Count-1] + " " + TileOrder[TileCoinOrder.Count - 1] + " " + " " + " " + PC.TileName[(int)TileOrder[TileCoinOrder.Count-1].x][(int)TileOrder[TileCoinOrder.Count-1].y][(int)TileOrder[TileCoinOrder.Count-1].z] + "\n"));
		}
	}

	/// <summary>
	/// TileRepCheck prohibits repetition of tiles, and also checks the same kind of tile in order
	/// tiles that  repeat cause wrong generation
	/// if there are tiles, TrgTile (Target Tile) set creates configurations, and if the same sequnce of Target Tile is incoming, we throw it away
	/// </summary>
	public virtual Vector3 TileRepCheckF(
		Vector3 TrgTile
	)
	{
		int tileCount;
		tileCount = PC.TilePool[(int)TrgTile.x][(int)TrgTile.y].Count;
		TrgTile = new Vector3(TrgTile.x, TrgTile.y, UnityEngine.Random.Range(0, tileCount));
		// Repetition is checked only when more than 4 tiles exist. With 4 or fewer, the loop could
		// never find a tile outside the four remembered ones.
		if (tileCount > 4)
		{
			while ((((TrgTile == TileRepCheck[0]) 
				|| (TrgTile == TileRepCheck[1])) 
				|| (TrgTile == TileRepCheck[2])) 
				|| (TrgTile == TileRepCheck[3]))
			{
				TrgTile = new Vector3(TrgTile.x, TrgTile.y, UnityEngine.Random.Range(0, tileCount));
			}
		}
		// The history is shared across every config and type, and x and y are part of the match.
		TileRepCheck[3] = TileRepCheck[2];
		TileRepCheck[2] = TileRepCheck[1];
		TileRepCheck[1] = TileRepCheck[0];
		TileRepCheck[0] = TrgTile;
		return TrgTile;
	}

	/// <summary>
	/// Move specified gen to the position of destination step
	/// </summary>
	public virtual void MoveNextStep(
		Transform Gen, 
		StepInfo NextStep
	)
	{
		Gen.position = NextStep.position;
		float TmpRotY;
		TmpRotY = NextStep.rotation;
		Vector3 TmpVect;
		TmpVect = Gen.eulerAngles;
		TmpVect.y = TmpRotY;
		Gen.eulerAngles = TmpVect;
	}

	/// <summary>
	/// Pick next iteration, set branch for animation creation and activate BranchHelper sign
	/// </summary>
	public virtual void BranchPath(
		int Config, 
		int Dir
	)
	{
		Branch[(Dir - 1)] = true;
		int PathLeng;
		PathLeng = 1;
		int e;
		e = 0;
		while ((e < PathLeng))
		{
			Vector3 NextStep;
			NextStep = TileRepCheckF(new Vector3(((Config - 1)), 1, 0));
			// NextStep.x + 1 restores the config. Branch number 1+Dir gives 2 or 3, which indexes
			// nextChainInBranch 1 or 2.
			FetchPart((int)(NextStep.x + 1), (int)NextStep.y, (int)NextStep.z, 1 + Dir, BranchHelper[Dir - 1]);
			e++;
		}
	}

	/// <summary>
	/// Activate path selected from branch
	/// </summary>
	public virtual void BranchSelection(
		int Dir
	)
	{
		Branch[0] = false;
		Branch[1] = false;
		GenHelper.position = BranchHelper[(Dir - 1)].position;
		float TmpRotY;
		TmpRotY = BranchHelper[(Dir - 1)].eulerAngles.y;
		Vector3 TmpVect;
		TmpVect = GenHelper.eulerAngles;
		TmpVect.y = TmpRotY;
		GenHelper.eulerAngles = TmpVect;
		CoinC.SelectSpin(Dir);
		if ((Dir == 1))
		{
			// The numbers follow what FetchPart stamps: 1 main path, 2 left branch, 3 right
			// branch. The branch not taken is returned along with the main path.
			PC.ReturnBranch(1);
			PC.ReturnBranch(3);
			PC.ChangeBranch(1);
		}
		else
		{
			if ((Dir == 2))
			{
				PC.ReturnBranch(1);
				PC.ReturnBranch(2);
				PC.ChangeBranch(1);
			}
		}
	}

	/// <summary>
	/// Deactivates path generation and resets it to level 1
	/// </summary>
	public virtual void DeactivateGen(
	)
	{
		PC.ReturnBranch(0);
		PC.ReturnBranch(1);
		PC.ReturnBranch(2);
		PC.ReturnBranch(3);
		Branch[0] = false;
		Branch[1] = false;
		GenHelper.position = new Vector3(0f, 0f, 0f);
		GenHelper.eulerAngles = Vector3.zero;
		Active = false;
		DoubleCleanTileCounter = 0;
		// The skybox is reset to heat together with the generator.
		ChangeSkybox(skyboxChangeType.HeatSkybox);
	}

	/// <summary>
	/// Generatin Reset is used for tutorial, and in tutorial we have two step point altered so it would
	/// feel more tutorially, in actual game everything stays just the same as in tutorial
	/// </summary>
	public virtual void ResetGen(
	)
	{
		PC.ReturnBranch(0);
		PC.ReturnBranch(1);
		PC.ReturnBranch(2);
		PC.ReturnBranch(3);
		Branch[0] = false;
		Branch[1] = false;
		GenHelper.position = new Vector3(0f, 0f, 0f);
		GenHelper.eulerAngles = Vector3.zero;
		// ResetGen builds a fresh set for the current zone with clear tiles, then places three
		// tiles at once.
		GenSet(curentZone, true);
		Step();
		Step();
		Step();
	}
}
