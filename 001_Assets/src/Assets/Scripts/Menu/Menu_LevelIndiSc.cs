/*
 * Drives a level-progress menu panel with two submenus, switched by two buttons whose materials
 * and text colours are exchanged to mark the selected one. Ini resets to submenu 0 and refreshes
 * everything: UpdateLevelStatus turns a progress value into a target dot count, writes the level
 * labels, refreshes the six pickup tiles and starts the UpdateRewards coroutine. That coroutine
 * rebuilds one tile per reward of the next level, spreads them evenly across the screen width,
 * then fills in the next level's objectives. Each frame, Update copies the target into the dots
 * and stars while submenu 0 is shown, and polls the buttons. Scene objects are found by name in
 * CheckInitialize, which runs its lookups only while LC is unset.
 */
using System;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Menu_LevelIndiSc : MonoBehaviour
{
	/// <summary>
	/// Each dot shows DotM[1] when its index is below CurrentDots, otherwise DotM[0].
	/// </summary>
	public MeshFilter[] Dots;
	public Mesh[] DotM;
	/// <summary>
	/// Remembers which mesh each star holds, so UpdateStars only reassigns a mesh when a threshold
	/// is crossed.
	/// </summary>
	public bool[] StarStatus= new bool[3];
	public MeshFilter[] Stars;
	public Mesh[] StarsM;
	public TextMesh[] CurLevel;
	public TextMesh[] NextLevel;
	public TextMesh[] LevelRewardText;
	/// <summary>
	/// Target dot count: 0, 5, 7 or 14 from UpdateLevelStatus, or 14 from AnimNextLevel; UpdateDots
	/// copies it into CurrentDots.
	/// </summary>
	public int TrgDots;
	private int CurrentDots;
	private float DorAnimTimer;
	private Core_LevelControlSc LC;
	private Core_BoostDataSc BD;
	private Core_CharacteReaderSc CR;
	private Core_ObjectiveTrackerSc OT;
	/// <summary>
	/// Tiles created by UpdateRewards; each rebuild destroys and clears them first, so repeated
	/// calls replace tiles instead of stacking them.
	/// </summary>
	private List<Transform> RewardObjects= new List<Transform>();
	private Camera MenuCam;
	public GameObject RewardObj;
	public Collider[] DebugBtn;
	public Menu_ObjectiveDisplaySc[] ObjectiveDisplay;
	public Menu_BtnSc[] Btns;
	public GameObject[] submenus;
	/// <summary>
	/// Only 0 and 1 change anything in ChangeMenus; any other value leaves both submenus as they
	/// are.
	/// </summary>
	public int CurrentSubmenu;
	public Transform[] PickUpStatusHolders;
	/// <summary>
	/// Captured once from the two buttons in CheckInitialize; SwapBtnMat reassigns these two
	/// references rather than copying material settings.
	/// </summary>
	private Material Mat1;
	private Material Mat2;
	/// <summary>
	/// Text colours read from buttons 0 and 1 at first initialization; ChangeMenus gives the
	/// selected button Col2 and the other Col1.
	/// </summary>
	private Color32 Col1;
	private Color32 Col2;
	public Transform characterNameInCharacterView;
	public virtual void Start()
	{
		CheckInitialize();
	}
	
	/// <summary>
	/// The order matters: ChangeMenus runs CheckInitialize, so LC and OT are set before
	/// UpdateLevelStatus uses them. UpdateLevelStatus also refreshes the pickup tiles, so they are
	/// written twice here.
	/// </summary>
	public virtual void Ini()
	{
		CurrentSubmenu = 0;
		ChangeMenus();
		UpdatePickUpStatus();
		SwapBtnMat(false);
		UpdateLevelStatus(LC.PlayerLevel, OT.GetProgress());
		UpdateName();
	}
	
	public virtual void ChangeMenus()
	{
		CheckInitialize();
		if (CurrentSubmenu == 0)
		{
			submenus[1].SetActive(false);
			submenus[0].SetActive(true);
			((TextMesh) Btns[1].transform.FindChild("Text").GetComponent(typeof(TextMesh))).color = (Color) Col1;
			((TextMesh) Btns[0].transform.FindChild("Text").GetComponent(typeof(TextMesh))).color = (Color) Col2;
		}
		if (CurrentSubmenu == 1)
		{
			submenus[1].SetActive(true);
			submenus[0].SetActive(false);
			((TextMesh) Btns[1].transform.FindChild("Text").GetComponent(typeof(TextMesh))).color = (Color) Col2;
			((TextMesh) Btns[0].transform.FindChild("Text").GetComponent(typeof(TextMesh))).color = (Color) Col1;
		}
	}
	
	public virtual void Update()
	{
		if (CurrentSubmenu == 0)
		{
			UpdateDots();
			UpdateStars();
		}
		Updatebtns();
	}
	
	/// <summary>
	/// Materials and colours are read from the buttons as they are at this moment, so this must run
	/// before any SwapBtnMat or ChangeMenus changes them.
	/// </summary>
	public virtual void CheckInitialize()
	{
		if (!LC)
		{
			LC = (Core_LevelControlSc) GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
			BD = (Core_BoostDataSc) GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
			CR = (Core_CharacteReaderSc) GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
			OT = (Core_ObjectiveTrackerSc) GameObject.Find("ObjectivesTracker").GetComponent(typeof(Core_ObjectiveTrackerSc));
			MenuCam = GameObject.Find("Menu Camera").camera;
			Mat1 = Btns[0].transform.renderer.material;
			Mat2 = Btns[1].transform.renderer.material;
			Col1 = (Color32) ((TextMesh) Btns[0].transform.FindChild("Text").GetComponent(typeof(TextMesh))).color;
			Col2 = (Color32) ((TextMesh) Btns[1].transform.FindChild("Text").GetComponent(typeof(TextMesh))).color;
		}
	}
	
	public virtual void UpdatePickUpStatus()
	{
		CheckInitialize();
		// The bound is fixed at 6, so PickUpStatusHolders and BD.PickUpData each need at least six
		// entries.
		for (int i= 0; i < 6; i++)
		{
			((TextMesh) PickUpStatusHolders[i].FindChild("ObjectiveText").GetComponent(typeof(TextMesh))).text = Singleton<LocalizationController>.Instance.GetStr(BD.PickUpData[i].Name);
			((TextMesh) PickUpStatusHolders[i].FindChild("ObjectiveTextShadow").GetComponent(typeof(TextMesh))).text = Singleton<LocalizationController>.Instance.GetStr(BD.PickUpData[i].Name);
			// If no texture loads from the path, the tile keeps whatever texture it already has.
			var texture= Resources.Load(RuntimeServices.op_Addition("Menu/BoostIcons/", BD.PickUpData[i].GetTexture()), typeof(Texture2D)) as Texture2D;
			if (texture)
				PickUpStatusHolders[i].renderer.material.SetTexture("_MainTex", texture);
			// A non-zero level shows the level badge, tints the name gold and sets _GrayFactor to
			// 0.1. Level 0 hides the badge, greys the name and sets _GrayFactor to 1.
			if (BD.PickUpData[i].GetLevel(true) != 0)
			{
				PickUpStatusHolders[i].FindChild("LevelPlane").renderer.enabled = true;
				PickUpStatusHolders[i].FindChild("LevelText").renderer.enabled = true;
				((TextMesh) PickUpStatusHolders[i].FindChild("LevelText").GetComponent(typeof(TextMesh))).text = BD.PickUpData[i].GetLevel(true).ToString();
				((TextMesh) PickUpStatusHolders[i].FindChild("ObjectiveText").GetComponent(typeof(TextMesh))).color = new Color(0.99607843f, 0.78431374f, 0.3019608f, 1f);
				PickUpStatusHolders[i].renderer.material.SetFloat("_GrayFactor", 0.1f);
			}
			else
			{
				PickUpStatusHolders[i].FindChild("LevelPlane").renderer.enabled = false;
				PickUpStatusHolders[i].FindChild("LevelText").renderer.enabled = false;
				((TextMesh) PickUpStatusHolders[i].FindChild("ObjectiveText").GetComponent(typeof(TextMesh))).color = new Color(0.64f, 0.64f, 0.64f, 0.64f);
				PickUpStatusHolders[i].renderer.material.SetFloat("_GrayFactor", 1f);
			}
		}
	}
	
	/// <summary>
	/// Polled every frame, so this re-applies while a button stays Active. If both are Active,
	/// button 1 is handled last and wins.
	/// </summary>
	public virtual void Updatebtns()
	{
		if (Btns[0].Active)
		{
			SwapBtnMat(false);
			CurrentSubmenu = 0;
			ChangeMenus();
		}
		if (Btns[1].Active)
		{
			SwapBtnMat(true);
			CurrentSubmenu = 1;
			ChangeMenus();
		}
	}
	
	/// <summary>
	/// True puts back the captured materials; false exchanges them, so Ini's SwapBtnMat(false)
	/// gives button 0 the material first read from button 1.
	/// </summary>
	public virtual void SwapBtnMat(bool secondActive)
	{
		if (secondActive)
		{
			Btns[0].transform.renderer.material = Mat1;
			Btns[1].transform.renderer.material = Mat2;
		}
		else
		{
			Btns[0].transform.renderer.material = Mat2;
			Btns[1].transform.renderer.material = Mat1;
		}
	}
	
	public virtual void UpdateObjectives()
	{
		// Shows the tasks of level PlayerLevel + 1; ObjectiveDisplay needs at least as many
		// entries as that level has tasks.
		for (int i= 0; i < LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks.Length; i++)
		{
			var objective= LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks[i];
			ObjectiveDisplay[i].DisplayObjective(objective.GetMessage(), objective.counter, objective.limmit, i);
		}
	}
	
	public virtual void DebugBtns()
	{
	}
	
	public IEnumerator AnimNextLevel()
	{
		TrgDots = 14;
		// CurrentDots only changes in UpdateDots, which Update calls only while submenu 0 is
		// shown, so this wait lasts until that submenu is visible for a frame.
		while (CurrentDots != 14)
			yield return null;
		LC.CalculateLevel();
		// After CalculateLevel the new level starts with progress 0, which clears the dots.
		UpdateLevelStatus(LC.PlayerLevel, 0);
	}
	
	public IEnumerator UpdateRewards()
	{
		// MenuCam is set only by CheckInitialize, so that must have run before the layout step
		// below.
		if (!LC)
			LC = (Core_LevelControlSc) GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
		if (!BD)
			BD = (Core_BoostDataSc) GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
		// Waits one frame before destroying and rebuilding the tiles.
		yield return null;
		for (var j= 0; j < RewardObjects.Count; j++)
			Destroy(RewardObjects[j].gameObject);
		RewardObjects.Clear();
		var TexturesAndText= new List<RevardTicket>();
		var i= 0;
		//Collect Reward Data
		while (i < LC.GetLevelData(LC.PlayerLevel + 1).LevelReward.Length)
		{
			var reward= LC.GetLevelData(LC.PlayerLevel + 1).LevelReward[i];
			// A BoostLevel reward adds one ticket per boost returned by GetNextLevelBoost; every
			// other type adds exactly one. The boost tickets have Level 0, so they get no badge.
			if (reward.Type == LevelRewardObject.ObjectType.BoostLevel)
			{
				//BoostLevel
				var NextBoosts= BD.GetNextLevelBoost(LC.Boostlevel);
				var k= 0;
				while (k < NextBoosts.Count)
				{
					var r1= new RevardTicket();
					r1.TextureS = NextBoosts[k].BoostTexture;
					r1.Description = NextBoosts[k].RewardDiscrition;
					r1.Level = 0;
					TexturesAndText.Add(r1);
					k++;
				}
			}
			if (reward.Type == LevelRewardObject.ObjectType.PickUp)
			{
				//PickUpReward
				var r2= new RevardTicket();
				var pickUp= (LevelRewardPickUp) reward;
				var pickUpData= BD.GetPickUpData(pickUp.PickupType);
				r2.TextureS = pickUpData.GetTexture();
				// Picks the description for the next level, held to the array's range. With
				// CurrentLevel 2 and three descriptions, Clamp(3, 0, 2) gives 2, the last one.
				r2.Description = pickUpData.LevelDiscr[Mathf.Clamp(pickUpData.CurrentLevel + 1, 0, pickUpData.LevelDiscr.Length - 1)];
				r2.Level = pickUpData.GetLevel();
				TexturesAndText.Add(r2);
			}
			if (reward.Type == LevelRewardObject.ObjectType.Multiplier)
			{
				var r3= new RevardTicket();
				var gData= BD.GetMultiplierData();
				r3.TextureS = gData.GetTexture();
				r3.Description = gData.LevelDiscr[Mathf.Clamp(gData.CurrentLevel + 1, 0, gData.LevelDiscr.Length - 1)];
				r3.Level = gData.GetLevel();
				TexturesAndText.Add(r3);
			}
			if (reward.Type == LevelRewardObject.ObjectType.CollectedSoulValue)
			{
				var r4= new RevardTicket();
				var csvData= BD.GetCoinLevelData();
				r4.TextureS = csvData.GetTexture();
				r4.Description = csvData.LevelDiscr[Mathf.Clamp(csvData.CurrentLevel + 1, 0, csvData.LevelDiscr.Length - 1)];
				r4.Level = csvData.GetLevel();
				TexturesAndText.Add(r4);
			}
			if (reward.Type == LevelRewardObject.ObjectType.Gems)
			{
				//GemReward
				var r5= new RevardTicket();
				var gemsValue= (LevelRewardGems) reward;
				var gemTexture= BD.GetGemRewardData();
				r5.TextureS = gemTexture.GetTexture();
				// Joins the localized label, a line break and an enlarged "x" plus the gem count
				// inside rich-text size tags.
				r5.Description = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Singleton<LocalizationController>.Instance.GetStr("GEMS_REWARD"), "\n<size=40>x"), (object) gemsValue.Value), "</size>");
				r5.Level = gemTexture.GetLevel();
				TexturesAndText.Add(r5);
			}
			i++;
		}
		//Instatiate Reward Objects
		var ScreenWidth= transform.InverseTransformPoint(MenuCam.ViewportToWorldPoint(new Vector3(1f, 0f, 0f))).x;
		// ScreenWidth is the right screen edge's x in this object's local space. Dividing twice
		// that span by count + 1 spaces the tiles evenly between the edges. With ScreenWidth 3 and
		// two tickets the spacing is 2, so x = 2·1 − 3 = −1 and 2·2 − 3 = 1.
		var RewardDistance= ScreenWidth * 2 / (1 + TexturesAndText.Count);
		i = 0;
		while (i < TexturesAndText.Count)
		{
			var rewardObject= ((GameObject) Instantiate(RewardObj)).transform;
			RewardObjects.Add(rewardObject);
			rewardObject.parent = submenus[0].transform;
			rewardObject.localPosition = new Vector3(RewardDistance * (i + 1) - ScreenWidth, - 0.762f, 0f);
			// Tiles right of 0.1 move 0.1 further right, tiles left of −0.1 move 0.1 further left,
			// and tiles within ±0.1 stay put. In the example above they end at −1.1 and 1.1.
			if (!(rewardObject.localPosition.x <= 0.1f))
			{
				var pos= rewardObject.localPosition;
				pos.x = pos.x + 0.1f;
				rewardObject.localPosition = pos;
			}
			else if (!(rewardObject.localPosition.x >= -0.1f))
			{
				var pos= rewardObject.localPosition;
				pos.x = pos.x - 0.1f;
				rewardObject.localPosition = pos;
			}
			var texture= Resources.Load(RuntimeServices.op_Addition("Menu/BoostIcons/", TexturesAndText[i].TextureS), typeof(Texture2D)) as Texture2D;
			if (texture)
				rewardObject.renderer.material.SetTexture("_MainTex", texture);
			((TextMesh) rewardObject.FindChild("ObjectiveText").GetComponent(typeof(TextMesh))).text = Singleton<LocalizationController>.Instance.GetStr(TexturesAndText[i].Description);
			((TextMesh) rewardObject.FindChild("ObjectiveTextShadow").GetComponent(typeof(TextMesh))).text = Singleton<LocalizationController>.Instance.GetStr(TexturesAndText[i].Description);
			// The badge shows Level + 1, so a stored level of 2 reads "3".
			if (TexturesAndText[i].Level != 0)
			{
				rewardObject.FindChild("LevelPlane").renderer.enabled = true;
				rewardObject.FindChild("LevelText").renderer.enabled = true;
				((TextMesh) rewardObject.FindChild("LevelText").GetComponent(typeof(TextMesh))).text = (TexturesAndText[i].Level + 1).ToString();
			}
			else
			{
				rewardObject.FindChild("LevelPlane").renderer.enabled = false;
				rewardObject.FindChild("LevelText").renderer.enabled = false;
			}
			i++;
		}
		//Objectives
		UpdateObjectives();
	}
	
	public virtual void UpdateLevelStatus(int TrgLev, int Prog)
	{
		// Progress values outside 0–3 leave TrgDots unchanged.
		if (Prog == 0)
			TrgDots = 0;
		if (Prog == 1)
			TrgDots = 5;
		if (Prog == 2)
			TrgDots = 7;
		if (Prog == 3)
			TrgDots = 14;
		//Text
		var lv= RuntimeServices.op_Addition(Singleton<LocalizationController>.Instance.GetStr("LV_ID"), " ");
		var lvl= RuntimeServices.op_Addition(Singleton<LocalizationController>.Instance.GetStr("LEVEL_ID"), " ");
		var ritual= RuntimeServices.op_Addition(RuntimeServices.op_Addition(" ", Singleton<LocalizationController>.Instance.GetStr("RITUALS_ID")), ":");
		var Rewards= RuntimeServices.op_Addition(RuntimeServices.op_Addition(" ", Singleton<LocalizationController>.Instance.GetStr("REWARDS_ID")), ":");
		// The labels are built from LC.PlayerLevel. Each pair of entries gets identical text: the
		// current level, the next level, current-level rituals and next-level rewards.
		CurLevel[0].text = RuntimeServices.op_Addition(lv, LC.PlayerLevel.ToString());
		CurLevel[1].text = RuntimeServices.op_Addition(lv, LC.PlayerLevel.ToString());
		NextLevel[0].text = RuntimeServices.op_Addition(lv, (LC.PlayerLevel + 1).ToString());
		NextLevel[1].text = RuntimeServices.op_Addition(lv, (LC.PlayerLevel + 1).ToString());
		LevelRewardText[0].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(lvl, LC.PlayerLevel.ToString()), ritual);
		LevelRewardText[1].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(lvl, LC.PlayerLevel.ToString()), ritual);
		LevelRewardText[2].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(lvl, (LC.PlayerLevel + 1).ToString()), Rewards);
		LevelRewardText[3].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(lvl, (LC.PlayerLevel + 1).ToString()), Rewards);
		LevelRewardText[2].renderer.enabled = true;
		LevelRewardText[3].renderer.enabled = true;
		// The max-level labels are hidden and the next-level reward labels shown on every call.
		LevelRewardText[3].transform.parent.FindChild("Level_Max").renderer.enabled = false;
		LevelRewardText[3].transform.parent.FindChild("Level_MaxShadow").renderer.enabled = false;
		StartCoroutine_Auto(UpdateRewards());
		UpdatePickUpStatus();
	}
	
	/// <summary>
	/// Prefixes the active character's localized name with a space, then pins it to the left screen
	/// edge's world x and SounBtns to the right edge's.
	/// </summary>
	public virtual void UpdateName()
	{
		((TextMesh) characterNameInCharacterView.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(" ", Singleton<LocalizationController>.Instance.GetStr(CR.CharacterData[CR.ActiveChar].Name));
		Vector3 tempPos;
		var newX= MenuCam.ViewportToWorldPoint(new Vector3(0f, 0f, 0f)).x;
		tempPos = characterNameInCharacterView.position;
		tempPos.x = newX;
		characterNameInCharacterView.position = tempPos;
		Vector3 tempPos2;
		var newX2= MenuCam.ViewportToWorldPoint(new Vector3(1f, 0f, 0f)).x;
		tempPos2 = transform.FindChild("SounBtns").position;
		tempPos2.x = newX2;
		transform.FindChild("SounBtns").position = tempPos2;
	}
	
	public virtual void UpdateStars()
	{
		// Thresholds are 5, 7 and 9 dots. With CurrentDots 7, stars 0 and 1 are lit and star 2 is
		// not; of the targets UpdateLevelStatus sets, only 14 lights the third star.
		if (CurrentDots >= 5 && !StarStatus[0])
		{
			StarStatus[0] = true;
			Stars[0].mesh = StarsM[1];
		}
		if (CurrentDots < 5 && StarStatus[0])
		{
			StarStatus[0] = false;
			Stars[0].mesh = StarsM[0];
		}
		if (CurrentDots >= 7 && !StarStatus[1])
		{
			StarStatus[1] = true;
			Stars[1].mesh = StarsM[1];
		}
		if (CurrentDots < 7 && StarStatus[1])
		{
			StarStatus[1] = false;
			Stars[1].mesh = StarsM[0];
		}
		if (CurrentDots >= 9 && !StarStatus[2])
		{
			StarStatus[2] = true;
			Stars[2].mesh = StarsM[1];
		}
		if (CurrentDots < 9 && StarStatus[2])
		{
			StarStatus[2] = false;
			Stars[2].mesh = StarsM[0];
		}
	}
	
	public virtual void UpdateDots()
	{
		// Snaps straight to the target with no stepping. For example, TrgDots 5 lights dots 0–4
		// and shows DotM[0] on the rest.
		CurrentDots = TrgDots;
		var i= 0;
		while (i < Dots.Length)
		{
			if (i < CurrentDots)
				Dots[i].mesh = DotM[1];
			else
				Dots[i].mesh = DotM[0];
			i++;
		}
	}
	
	public virtual void Main()
	{
	}
}

/// <summary>
/// Serializable data holder for a reward tile's texts, materials, root, particles and two animation
/// values; it has no behaviour of its own.
/// </summary>
[Serializable]
public class AnimatedRewardObject
{
	public float Anim;
	public float Anim2;
	public TextMesh DiscrText;
	public TextMesh DiscrTextShadow;
	public Transform Root;
	public TextMesh LevelText;
	public Material levelBackPlate;
	public Material RewardTex;
	public ParticleSystem Partcles;
	public bool ParticlesSpawned;
}
