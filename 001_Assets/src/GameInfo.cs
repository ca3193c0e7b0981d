/*
 * Static state shared by scripts: references to the player, the tile pool, the cameras and the
 * menu, time and coin tuning values, and three run path lists. Core_PoolSc treats RunPath_Main,
 * RunPath_Sub_Left and RunPath_Sub_Right as branches 1, 2 and 3, clearing one in ReturnBranch and
 * merging the two side lists into the main list in ChangeBranch. The lists and LookatHelper are
 * created when the class is first used; LookatHelper adds a new empty GameObject to the scene at
 * that moment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameInfo
{
	[NonSerialized]
	public static bool SessionInProgress;

	[NonSerialized]
	public static bool Debug_DisplayRails;

	[NonSerialized]
	public static bool BtnBlock;

	[NonSerialized]
	public static Transform PlayerT;

	[NonSerialized]
	public static Transform CharT;

	[NonSerialized]
	public static Core_CharacterControllerSc PlayerSc;

	[NonSerialized]
	public static Core_CharacterSubSc PlayerSubSc;

	[NonSerialized]
	public static Core_PoolSc Pool;

	[NonSerialized]
	public static Core_CoinControlSc CoinControl;

	[NonSerialized]
	public static Camera GuiCamera;

	[NonSerialized]
	public static Camera MainCamera;

	[NonSerialized]
	public static bool RVRessurect;

	[NonSerialized]
	public static Menu_MainSc MainMenu;

	[NonSerialized]
	public static float ForceRoads;

	[NonSerialized]
	public static float TimeFlow;

	[NonSerialized]
	public static float TimeSlowMo;

	[NonSerialized]
	public static List<Core_Tile_ControlSc> RunPath_Main = new List<Core_Tile_ControlSc>();

	[NonSerialized]
	public static List<Core_Tile_ControlSc> RunPath_Sub_Left = new List<Core_Tile_ControlSc>();

	[NonSerialized]
	public static List<Core_Tile_ControlSc> RunPath_Sub_Right = new List<Core_Tile_ControlSc>();

	[NonSerialized]
	public static float Coin_PickUpDistance;

	[NonSerialized]
	public static float Coin_AnimTime;

	[NonSerialized]
	public static Vector3 Coin_CoinAnimTrg;

	[NonSerialized]
	public static float Coin_BoostMagnet;

	[NonSerialized]
	public static Transform LookatHelper = new GameObject().transform;
}
