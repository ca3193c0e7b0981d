/*
 * Runs a rail-following runner character: each frame it moves the root along the current spline
 * rail, places the sub-controller at a lateral lane offset, ticks boost timers, places the shadow,
 * and handles jump, turn, slide and slip input only while input is accepted, then copies state
 * into the session stats. RefRails always comes from the head of GameInfo.RunPath_Main, and
 * ResetTile drops that head when the rail end is reached or swaps in its side rails at a corner.
 * Death is a coroutine that decides per trigger type whether shield or invincibility absorbs the
 * hit; otherwise it sets Dead, stops input and hands off to the tutorial or the resurrection GUI,
 * and Resurrect rebuilds the run through ActivateSession. Start must run first because it caches
 * every collaborator by scene object name, and it leaves the character dead with zero speed until
 * ActivateSession starts a run.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Core_CharacterControllerSc
	: MonoBehaviour
{
	/// <summary>
	/// Public fields set here, such as StartRunSpeed, can be replaced by values Unity serializes on
	/// the component after construction.
	/// </summary>
	public Core_CharacterControllerSc() :
		base()
	{
		StartRunSpeed = 2.75f;
		Boost_InviRunSpeed = 5;
		acceptInput = true;
		// Four slots, matching the fixed loop bound in ActivateBoost; unset slots hold the enum's
		// zero value.
		ActiveBoostPowers = new BoostPower[4];
		// Soul and score bonuses pay out one tick per 0.5 s: 6 souls or 30 bonus points per tick.
		soulBonusTimeFracture = 0.5f;
		soulBonusPower = 6;
		scoreBonusTimeFracture = 0.5f;
		scoreBonusPower = 30;
	}
	
	public virtual void Start()
	{
		// Each lookup is by exact scene object name; if the object is absent, Find returns null
		// and the GetComponent call throws.
		SceneC = (Core_SceneControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SceneControlSc));
		SC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		Gen = (Core_GeneratorSc)GameObject.Find("GeneratorControl").GetComponent(typeof(Core_GeneratorSc));
		CST = GameObject.Find("CharacterSubController").transform;
		CS = (Core_CharacterSubSc)CST.GetComponent(typeof(Core_CharacterSubSc));
		CC = (Core_ControlsSc)GameObject.Find("GameControls").GetComponent(typeof(Core_ControlsSc));
		BD = (Core_BoostDataSc)GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
		TC = (Core_TutorialControlSc)GameObject.Find("TutorialControl").GetComponent(typeof(Core_TutorialControlSc));
		CamPivotSc = (CameraPivotSc)GameObject.Find("CameraPivot").GetComponent(typeof(CameraPivotSc));
		GuiRess = (Menu_GuiRessurectSc)GameObject.Find("Gui_RessurectWindow").GetComponent(typeof(Menu_GuiRessurectSc));
		CamPivot = GameObject.Find("CamPivot").transform;
		MainCam = (Core_CameraSc)GameObject.Find("Main Camera").GetComponent(typeof(Core_CameraSc));
		CharShadow = GameObject.Find("CharacterShadow").transform;
		CharShadowMat = CharShadow.renderer.material;
		GolemSc = (Core_GolemSc)GameObject.Find("Golem").GetComponent(typeof(Core_GolemSc));
		// Leaves the character inert (no input, zero speed, Dead) so that nothing moves or dies
		// until ActivateSession runs.
		acceptInput = false;
		RunSpeed = 0;
		Dead = true;
	}
	
	public virtual void ResetCharacterPos()
	{
		transform.position = Vector3.zero;
		transform.eulerAngles = Vector3.zero;
		GameObject.Find("CharacterPivot").transform.position = Vector3.zero;
		CS.transform.position = Vector3.zero;
		CS.transform.eulerAngles = Vector3.zero;
		CS.transform.rigidbody.velocity = Vector3.zero;
	}
	
	/// <summary>
	/// Started as a coroutine, it runs synchronously up to the yield, so the position reset happens
	/// at once and movement resumes one frame later; RunPath_Main must hold at least one tile by
	/// then.
	/// </summary>
	public virtual IEnumerator ActivateSession()
	{
		ResetCharacterPos();
		// -1 marks "no biome yet" until ResetTile copies a tile's Config.
		CurrentBiome = -1;
		yield return null;
		Boost = 0f;
		acceptInput = true;
		RunSpeed = StartRunSpeed;
		DropSpeed = false;
		BackDropSpeed = false;
		Dead = false;
		RefRails = GameInfo.RunPath_Main[0].CurrentRails;
	}
	
	/// <summary>
	/// Returns to the inert state left by Start, also clearing slip, lane override, lateral offset
	/// and all boost timers.
	/// </summary>
	public virtual void DeactivateSession()
	{
		CurrentBiome = -1;
		ResetCharacterPos();
		SlipStatus = false;
		acceptInput = false;
		RunSpeed = 0;
		Dead = true;
		ZOverride = 0;
		CurrentZPos = 0f;
		ResetStatus();
	}
	
	/// <summary>
	/// Clears boost timers and pending bonus ticks but not the Boost meter, RunSpeed or
	/// Boost_OriginSpeed.
	/// </summary>
	public virtual void ResetStatus()
	{
		Boost_Shield = 0f;
		Boost_Magnet = 0f;
		Boost_InviRun = 0f;
		Boost_InviStatus = 0f;
		Boost_BoostRecharge = 0;
		Boost_SoulBonus = 0;
		Boost_ScoreBonus = 0;
		CS.BoostMorfSwitch = false;
		ActiveBoostTime = 0f;
	}
	
	/// <summary>
	/// The shield, magnet and no-limit flags are only ever set true here, never cleared by this
	/// method.
	/// </summary>
	public virtual void SendTaskTrackerData()
	{
		SC.isSliding = SlideSwitch;
		SC.isJumping = JumpSwitch;
		SC.CurrentBiome = CurrentBiome;
		SC.SlipStatus = SlipStatus;
		SC.GemBoostEnchanter = ActiveBoostLevel;
		if ( Boost_Shield > 0f )
		{
			SC.isShild = true;
		}
		if ( Boost_Magnet > 0f )
		{
			SC.isMagnet = true;
		}
		if ( Boost_InviRun > 0f )
		{
			SC.isRunNoLimit = true;
		}
		// The character reader is found lazily on first use and then cached.
		if ( !CR )
		{
			CR = (Core_CharacteReaderSc)GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
		}
		SC.ActiveCharacter = CR.ActiveChar;
	}
	
	/// <summary>
	/// RailStep runs before UpdateZ so the lane offset uses this frame's rail position and yaw;
	/// UpdateAnimVar runs after RailStep, so a drop-speed override only affects the next frame's
	/// travel.
	/// </summary>
	public virtual void Update()
	{
		RailStep();
		UpdateAnimVar();
		UpdateZ();
		UpdateBoost();
		UpdateShadow();
		if ( acceptInput )
		{
			UpdateJump();
			UpdateTurn();
			UpdateSlide();
			UpdateSlip();
			UpdateFallCheck();
		}
		SendTaskTrackerData();
		// F key: if the meter is not full, it fills it and activates the form; if it is full, it
		// sets the remaining form time to one second.
		if ( CanMorf && !Dead && Input.GetKeyDown(KeyCode.F) )
		{
			if ( Boost != 100f )
			{
				Boost = 100f;
				ActivateBoost();
			}
			else
			{
				ActiveBoostTime = 1f;
			}
		}
	}
	
	/// <summary>
	/// Death by Fall fires once the pivot is more than 1 unit below the rail, e.g. rail y 5 and
	/// pivot y 3.9 gives 4.9 &lt; 5.
	/// </summary>
	public virtual void UpdateFallCheck()
	{
		if ( !Dead )
		{
			// During invincible run, a sub-controller below the rail is pulled halfway back up
			// every frame, which keeps it from falling off.
			if ( Boost_InviRun > 0f )
			{
				if ( (CS.gameObject.transform.position.y < transform.position.y) )
				{
					float liftedY;
					liftedY = Mathf.Lerp(CS.gameObject.transform.position.y, transform.position.y, 0.5f);
					Vector3 subPos;
					subPos = CS.gameObject.transform.position;
					subPos.y = liftedY;
					CS.gameObject.transform.position = subPos;
				}
			}
			if ( !(CS.CharacterPivot.position.y + 1 >= transform.position.y) )
			{
				Debug.LogWarning("Character Fallen, but not dead!");
				StartCoroutine(Death(TriggerType.Fall));
			}
		}
	}
	
	/// <summary>
	/// The shadow sits 0.01 above rail height at the sub-controller's x/z, takes the rail's yaw and
	/// the path pitch stored by RailStep.
	/// </summary>
	public virtual void UpdateShadow()
	{
		if ( CharShadow )
		{
			float blend;
			float shadowY = transform.position.y + 0.01f;
			Vector3 shadowPos;
			shadowPos = CharShadow.position;
			shadowPos.y = shadowY;
			CharShadow.position = shadowPos;
			shadowPos = CharShadow.position;
			shadowPos.z = CST.position.z;
			CharShadow.position = shadowPos;
			shadowPos = CharShadow.position;
			shadowPos.x = CST.position.x;
			CharShadow.position = shadowPos;
			Vector3 shadowRot;
			shadowRot = CharShadow.eulerAngles;
			shadowRot.y = transform.eulerAngles.y;
			CharShadow.eulerAngles = shadowRot;
			shadowRot = CharShadow.eulerAngles;
			shadowRot.z = -CharShadowRot;
			CharShadow.eulerAngles = shadowRot;
			// Fades with height above the rail: gap 0 gives 1, gap 0.1 gives 0.5, any gap of 0.2
			// or more gives 0.
			blend = Mathf.Clamp01(1 - Mathf.Abs(CharShadow.position.y - CST.position.y) * 5);
			if ( !GameInfo.SessionInProgress )
			{
				blend = 0.5f;
			}
			// The material is only written when the value changes.
			if ( CharShadowAnim != blend )
			{
				CharShadowAnim = blend;
				CharShadowMat.SetFloat("_Blend", CharShadowAnim);
			}
		}
	}
	
	public virtual void UpdateSlip()
	{
		if ( SlipStatus )
		{
			// Slip ends once Time.time passes SlipTimer.
			if ( !(SlipTimer >= Time.time) )
			{
				SlipStatus = false;
			}
		}
	}
	
	/// <summary>
	/// Fires only with a full meter, no form already active and a session in progress; it grants 2
	/// s of hit immunity through Boost_InviStatus.
	/// </summary>
	public virtual void ActivateBoost()
	{
		if ( (Boost == 100f
			&& ActiveBoostTime == 0
			&& GameInfo.SessionInProgress) )
		{
			Boost_InviStatus = 2;
			// ActiveBoostTime starts at 0 and each processed slot raises it to at least its own
			// length, so the longest power sets the form duration; duplicate slots stack because
			// the Add methods accumulate.
			ActiveBoostTime = 0;
			Sound.PlayCharacterMorph();
			int i;
			for ( i = 0; i < 4; i++ )
			{
				if ( ActiveBoostPowers[i] == BoostPower.SoulBonus )
				{
					Process_SoulBonus();
				}
				else
				{
					if ( ActiveBoostPowers[i] == BoostPower.ScoreBonus )
					{
						Process_ScoreBonus();
					}
					else
					{
						if ( ActiveBoostPowers[i] == BoostPower.ShieldBoost )
						{
							Process_ShieldBoost();
						}
						else
						{
							if ( ActiveBoostPowers[i] == BoostPower.MagnetBoost )
							{
								Process_MagnetdBoost();
							}
							else
							{
								if ( ActiveBoostPowers[i] == BoostPower.InviRunBoost )
								{
									Process_InviRunBoost();
								}
								else
								{
									if ( ActiveBoostPowers[i] == BoostPower.BoostRecharge )
									{
										Process_BoostRecharge();
									}
									else
									{
										if ( ActiveBoostPowers[i] == BoostPower.SpeedDrop )
										{
											Process_SpeedDrop();
										}
									}
								}
							}
						}
					}
				}
			}
			// Recorded so UpdateBoost can drain the meter in proportion to the remaining time.
			ActiveBoostStartTime = ActiveBoostTime;
		}
	}
	
	public virtual void Process_SoulBonus()
	{
		// Tick count is floor(length / 0.5) + level·7; e.g. length 10, level 2 gives 20 + 14 = 34
		// ticks of 6 souls, and the form time of 10 + 2·7·0.5 = 17 s matches 34 ticks at 0.5 s.
		Boost_AddSoulBonus(Mathf.FloorToInt(BD.UniversalBoostLength / soulBonusTimeFracture) + ActiveBoostLevel * 7);
		if ( !(ActiveBoostTime >= BD.UniversalBoostLength) )
		{
			ActiveBoostTime = BD.UniversalBoostLength + ActiveBoostLevel * 7 * soulBonusTimeFracture;
		}
	}
	
	/// <summary>
	/// Adds 1 + level gems at once and extends the form to the base length.
	/// </summary>
	public virtual void Process_GenBonus()
	{
		SC.Gems = SC.Gems + (IntEnc)(1 + ActiveBoostLevel * 1);
		if ( !(ActiveBoostTime >= BD.UniversalBoostLength) )
		{
			ActiveBoostTime = BD.UniversalBoostLength;
		}
	}
	
	public virtual void Process_ScoreBonus()
	{
		// Same tick arithmetic as the soul bonus, with 30 bonus points per tick.
		Boost_AddScoreBonus(Mathf.FloorToInt(BD.UniversalBoostLength / scoreBonusTimeFracture) + ActiveBoostLevel * 7);
		if ( !(ActiveBoostTime >= BD.UniversalBoostLength) )
		{
			ActiveBoostTime = BD.UniversalBoostLength + ActiveBoostLevel * 7 * scoreBonusTimeFracture;
		}
	}
	
	public virtual void Process_ShieldBoost()
	{
		Debug.Log("Shield!");
		// E.g. base length 10, level 2 and bonus 3 give a 16 s shield and a form time of at least
		// 16 s.
		float boostLength = BD.UniversalBoostLength + ActiveBoostLevel * BD.DimondBoostLengthBonus;
		Boost_AddShield(boostLength);
		if ( !(ActiveBoostTime >= boostLength) )
		{
			ActiveBoostTime = boostLength;
		}
	}
	
	public virtual void Process_MagnetdBoost()
	{
		float boostLength = BD.UniversalBoostLength + ActiveBoostLevel * BD.DimondBoostLengthBonus;
		Boost_AddMagnet(boostLength);
		if ( !(ActiveBoostTime >= boostLength) )
		{
			ActiveBoostTime = boostLength;
		}
	}
	
	public virtual void Process_InviRunBoost()
	{
		float boostLength = BD.UniversalBoostLength + ActiveBoostLevel * BD.DimondBoostLengthBonus;
		Boost_AddInviRun(boostLength);
		if ( !(ActiveBoostTime >= boostLength) )
		{
			ActiveBoostTime = boostLength;
		}
	}
	
	public virtual void Process_BoostRecharge()
	{
		// Stores 25 + level·5 (35 at level 2), which becomes the meter value when the form ends.
		Boost_AddBoostRecharge((float)(25 + ActiveBoostLevel * 5));
		if ( !(ActiveBoostTime >= BD.UniversalBoostLength) )
		{
			ActiveBoostTime = BD.UniversalBoostLength;
		}
	}
	
	public virtual void Process_SpeedDrop()
	{
		// Amount grows 0.05 per level and is scaled by the slow-mo curve at the current speed.
		Boost_SpeedDrop(0.275f + ActiveBoostLevel * 0.05f);
		if ( !(ActiveBoostTime >= BD.UniversalBoostLength) )
		{
			ActiveBoostTime = BD.UniversalBoostLength;
		}
	}
	
	public virtual void EndBoost()
	{
		Boost = 0;
	}
	
	public virtual void Boost_SpeedDrop(float AddValue)
	{
		// During invincible run the cut goes to the speed the run returns to, not to the boosted
		// speed.
		if ( Boost_InviRun > 0f )
		{
			Boost_OriginSpeed -= AddValue * SpeedSlowmoDecrease.Evaluate(RunSpeed);
		}
		else
		{
			RunSpeed -= AddValue * SpeedSlowmoDecrease.Evaluate(RunSpeed);
		}
		StartCoroutine(((Core_CameraSc)GameInfo.MainCamera.GetComponent(typeof(Core_CameraSc))).SlowMoFx());
		// Outside invincible run, the return speed tracks the reduced speed.
		if ( !(Boost_InviRun > 0f) ) Boost_OriginSpeed = RunSpeed;
		// Speed never drops below StartRunSpeed here.
		if ( !(RunSpeed >= StartRunSpeed) )
		{
			RunSpeed = StartRunSpeed;
		}
	}
	
	public virtual void Boost_AddBoostRecharge(float AddValue)
	{
		// The float is truncated into the int counter.
		Boost_BoostRecharge = (int)(Boost_BoostRecharge + AddValue);
	}
	
	public virtual void Boost_AddSoulBonus(int AddValue)
	{
		// Setting the timer delays the first payout by one 0.5 s interval.
		soulBonusTimer = Time.time + soulBonusTimeFracture;
		Boost_SoulBonus += AddValue;
	}
	
	public virtual void Boost_AddScoreBonus(int AddValue)
	{
		scoreBonusTimer = Time.time + scoreBonusTimeFracture;
		Boost_ScoreBonus += AddValue;
	}
	
	public virtual void Boost_AddShield(float AddValue)
	{
		Sound.PlayShield();
		SC.ShieldUse = SC.ShieldUse + 1;
		Boost_Shield += AddValue;
	}
	
	public virtual void Boost_AddMagnet(float AddValue)
	{
		Sound.PlayMagnet();
		Boost_Magnet += AddValue;
	}
	
	public virtual void Boost_AddInviRun(float AddValue)
	{
		Sound.PlaySpeedBoost();
		// The pre-boost speed is captured only when no run is active, so stacking a second run
		// keeps the original speed.
		if ( Boost_InviRun == 0 )
		{
			Boost_OriginSpeed = RunSpeed;
		}
		Boost_InviRun += AddValue;
	}
	
	public virtual void Boost_SoulSnake(float AddValue)
	{
	}
	
	/// <summary>
	/// Each timer counts down in seconds and is clamped at zero.
	/// </summary>
	public virtual void UpdateBoost()
	{
		if ( Boost_Shield > 0f )
		{
			Boost_Shield -= Time.deltaTime;
			if ( !(Boost_Shield >= 0) )
			{
				Boost_Shield = 0;
			}
		}
		if ( Boost_Magnet > 0f )
		{
			Boost_Magnet -= Time.deltaTime;
			if ( !(Boost_Magnet >= 0) )
			{
				Boost_Magnet = 0;
			}
		}
		if ( Boost_InviStatus > 0f )
		{
			// When dead, immunity is zeroed and then still decremented, leaving a small negative
			// value that reads as inactive.
			if ( Dead )
			{
				Boost_InviStatus = 0;
			}
			Boost_InviStatus -= Time.deltaTime;
		}
		if ( Boost_InviRun > 0f )
		{
			Boost_InviRun -= Time.deltaTime;
			if ( Dead )
			{
				Boost_InviRun = 0;
			}
			// With more than 2 s left, speed eases toward Boost_InviRunSpeed at 2·dt; in the last
			// 2 s it eases back toward the return speed at 3·dt, and it snaps there on expiry.
			if ( !(Boost_InviRun <= 2) )
			{
				RunSpeed = Mathf.Lerp(RunSpeed, Boost_InviRunSpeed, Time.deltaTime * 2);
			}
			else
			{
				RunSpeed = Mathf.Lerp(RunSpeed, Boost_OriginSpeed, Time.deltaTime * 3);
			}
			if ( !(Boost_InviRun >= 0) )
			{
				Boost_InviRun = 0;
				RunSpeed = Boost_OriginSpeed;
			}
		}
		// At most one payout per frame, and none while dead, so pending ticks wait through death
		// until ResetStatus clears them.
		if ( (Boost_SoulBonus > 0
			&& !Dead
			&& !(Time.time <= soulBonusTimer)) )
		{
			soulBonusTimer = Time.time + soulBonusTimeFracture;
			SC.Souls = SC.Souls + (IntEnc)soulBonusPower;
			SC.SoulFrame = SC.SoulFrame + soulBonusPower;
			Boost_SoulBonus--;
		}
		if ( (Boost_ScoreBonus > 0
			&& !Dead
			&& !(Time.time <= scoreBonusTimer)) )
		{
			scoreBonusTimer = Time.time + scoreBonusTimeFracture;
			SC.Bonus = SC.Bonus + scoreBonusPower;
			SC.BonusFrame = SC.BonusFrame + scoreBonusPower;
			Boost_ScoreBonus--;
		}
		// The meter shows the fraction of form time left: start 16 and 4 remaining give 25.
		if ( ActiveBoostTime > 0f )
		{
			ActiveBoostTime -= Time.deltaTime;
			if ( (ActiveBoostStartTime != 0
				&& ActiveBoostTime != 0) )
			{
				Boost = Mathf.Lerp(0, 100, ActiveBoostTime / ActiveBoostStartTime);
			}
			// On expiry the meter is refilled from the stored recharge amount, which is then
			// spent.
			if ( !(ActiveBoostTime >= 0.0001f) )
			{
				ActiveBoostTime = 0;
				EndBoost();
				Sound.PlayCharacterMorph();
				Boost = Boost_BoostRecharge;
				Boost_BoostRecharge = 0;
			}
		}
	}
	
	/// <summary>
	/// Called on each corner turn; the gain comes from the curve evaluated at the current speed.
	/// </summary>
	public virtual void IncreaseSpeed()
	{
		RunSpeed += SpeedIncreaseFactor.Evaluate(RunSpeed);
	}
	
	public virtual void UpdateAnimVar()
	{
		// After a crash, speed follows the crush curve over the time since death, scaled by the
		// speed at death; the backward variant negates it so the character runs backward.
		if ( DropSpeed )
		{
			RunSpeed = DropSpeedOrigin * CS.DeathCrushSpeedAnim.Evaluate(Time.time - DropSpeedTime);
		}
		if ( BackDropSpeed )
		{
			RunSpeed = DropSpeedOrigin * -(CS.DeathCrushSpeedAnim.Evaluate(Time.time - DropSpeedTime));
		}
	}
	
	/// <summary>
	/// The death type is recorded even when already dead, but nothing else happens then.
	/// </summary>
	public virtual IEnumerator Death(TriggerType type)
	{
		screenShotMenu.deathType = (int)type;
		GuiRess.fixVar = 0;
		if ( !Dead )
		{
			bool DamageCheck = true;
			// A shield without invincible run absorbs every hit except RailCrush and Fall; it is
			// used up unless a slide-type hit lands while sliding.
			if ( !(Boost_InviRun > 0) && !(Boost_Shield <= 0) )
			{
				if ( (type != TriggerType.Slide) && (type != TriggerType.SlideThrow) )
				{
					Boost_Shield = 0;
					Debug.Log("Shield Destroyed coz of obsticle");
				}
				if ( (type == TriggerType.Slide) || (type == TriggerType.SlideThrow) )
				{
					if ( !SlideSwitch )
					{
						Boost_Shield = 0;
						Debug.Log("Shield Destroyed slide are " + SlideSwitch);
					}
				}
				if ( (type != TriggerType.RailCrush) && (type != TriggerType.Fall) )
				{
					DamageCheck = false;
				}
			}
			// Immunity or invincible run absorbs everything except a fall.
			if ( (Boost_InviStatus > 0) || !(Boost_InviRun <= 0) )
			{
				if ( type != TriggerType.Fall )
				{
					DamageCheck = false;
				}
			}
			if ( Immortal )
			{
				DamageCheck = false;
			}
			if ( DamageCheck )
			{
				if ( type == TriggerType.Fall )
				{
					Dead = true;
					CS.Anim_Crush();
					RunSpeed = 0;
				}
				// A first slip empties the meter unless a form is active and opens a
				// SlipActiveTime window; a second slip inside that window kills.
				if ( type == TriggerType.Slip )
				{
					MainCam.ShakeFactor = 0.4f;
					if ( !SlipStatus )
					{
						if ( !(ActiveBoostTime >= 0.01f) )
						{
							Boost = 0f;
						}
						CS.Anim_Slip();
						Sound.PlayCharacterSlip();
						Dead = false;
						SlipStatus = true;
						SlipTimer = SlipActiveTime + Time.time;
					}
					else
					{
						Dead = true;
						CS.Anim_Crush();
						DropSpeed = true;
						DropSpeedTime = Time.time;
						DropSpeedOrigin = RunSpeed;
					}
				}
				// Border crush pushes the lane target 1.3 lane widths to that side for 0.15 s; it
				// then counts as a slip or, during a slip, as a death.
				if ( (type == TriggerType.BorderCrushL) || (type == TriggerType.BorderCrushR) )
				{
					if ( type == TriggerType.BorderCrushL )
					{
						ZOverride = 1;
					}
					else
					{
						ZOverride = 2;
					}
					yield return new WaitForSeconds(0.15f);
					if ( !SlipStatus )
					{
						CS.Anim_Slip();
						Dead = false;
						SlipStatus = true;
						SlipTimer = SlipActiveTime + Time.time;
						MainCam.ShakeFactor = 0.4f;
						yield return new WaitForSeconds(0.15f);
						ZOverride = 0;
					}
					else
					{
						MainCam.ShakeFactor = 0.4f;
						Dead = true;
						CS.Anim_Crush();
						DropSpeed = true;
						DropSpeedTime = Time.time;
						DropSpeedOrigin = RunSpeed;
					}
				}
				// Slide-type obstacles only hurt when not sliding.
				if ( (type == TriggerType.SlideThrow) && !SlideSwitch )
				{
					if ( JumpSwitch )
					{
						CS.Anim_Crush();
					}
					else
					{
						CS.Anim_BackCrush();
					}
					Dead = true;
					DropSpeed = true;
					DropSpeedTime = Time.time;
					DropSpeedOrigin = RunSpeed;
				}
				if ( (type == TriggerType.Slide) && !SlideSwitch )
				{
					if ( JumpSwitch )
					{
						// Zeroing speed before DropSpeedOrigin is taken means a jumping character
						// does not drift after this death.
						RunSpeed = 0;
					}
					CS.Anim_BackCrush();
					Dead = true;
					DropSpeed = true;
					DropSpeedTime = Time.time;
					DropSpeedOrigin = RunSpeed;
				}
				if ( (type == TriggerType.Crush) )
				{
					Dead = true;
					CS.Anim_Crush();
					// A small upward velocity, with speed decaying along the crush curve.
					CS.transform.rigidbody.velocity = new Vector3(0, 0.8f, 0);
					DropSpeed = true;
					DropSpeedTime = Time.time;
					DropSpeedOrigin = RunSpeed;
				}
				if ( (type == TriggerType.HardCrush) )
				{
					Dead = true;
					CS.Anim_Crush();
					RunSpeed = 0;
				}
				if ( (type == TriggerType.RailCrush) )
				{
					Dead = true;
					CS.Anim_BackCrush();
					RunSpeed = 0;
				}
				// Runs whenever this call or an earlier one left the character dead, clearing
				// boosts and blocking input; a death during a slip also plays the golem kill.
				if ( Dead )
				{
					ResetStatus();
					if ( SlipStatus )
					{
						StartCoroutine(GolemSc.Anim_Kill());
					}
					acceptInput = false;
					CS.BlockAnimations();
					Debug.Log("Char Dead tr");
					// The tutorial auto-resurrects and fails the scenario; a normal run requests
					// ads and opens the resurrection GUI.
					if ( TC.TutorialActive )
					{
						Debug.Log("Tutorial ressurection call");
						StartCoroutine(Resurrect());
						TC.ScenarioFail();
						yield return new WaitForSeconds(1.5f);
					}
					else
					{
						Debug.Log("Normal ressurection call");
						Singleton<CommercialController>.Instance.RequestAdvertisements();
						StartCoroutine(GuiRess.CallRessurectionGui());
						GameInfo.MainMenu.CleanMenu();
					}
				}
			}
		}
	}
	
	public virtual void CoinPickUp(int CoinLevel)
	{
		// The distance of the first pickup is recorded only while it is still 0.
		if ( SC.FirstCoinAtDistance == 0 )
		{
			SC.FirstCoinAtDistance = SC.Distance.GetValue();
		}
		if ( Boost_Magnet != 0 )
		{
			SC.MagnetSouls = SC.MagnetSouls + 1;
		}
		SC.Souls = SC.Souls + (IntEnc)CoinLevel;
		SC.SoulFrame = SC.SoulFrame + CoinLevel;
		// The meter is capped at 100; during an active form UpdateBoost overwrites it each frame.
		Boost = Boost + SoulToBoostRate;
		if ( !(Boost <= 100) )
		{
			Boost = 100;
		}
	}
	
	public virtual IEnumerator Resurrect()
	{
		StartCoroutine(CS.Anim_RessurectionIn());
		Sound.PlayRessurect();
		// Waits until the sub-controller releases its resurrection animation lock.
		while ( CS.anim_ressLock )
		{
			yield return null;
		}
		((Core_GeneratorSc)GameObject.Find("GeneratorControl").GetComponent(typeof(Core_GeneratorSc))).ResetGen();
		transform.position = Vector3.zero;
		transform.eulerAngles = Vector3.zero;
		GameObject.Find("CharacterSubController").transform.position = Vector3.zero;
		ResetStatus();
		// ActivateSession resets the position synchronously and restores speed one frame later,
		// after the rail repositioning below.
		StartCoroutine(ActivateSession());
		GameInfo.CoinControl.ReturnAllCoins();
		((Core_GolemSc)GameObject.Find("Golem").GetComponent(typeof(Core_GolemSc))).ResMove();
		pickUpM.ResRemove();
		CamPivotSc.FastShift();
		acceptInput = true;
		SlipStatus = false;
		DropSpeed = false;
		BackDropSpeed = false;
		Dead = false;
		// RessRoads stays true for 4 s, during which a wrong turn input does not kill.
		RessRoads = true;
		ActiveBoostTime = 0f;
		ZOverride = 0;
		CS.RessurectMorph();
		// ResetTile(3) selects the head tile's main rails and ResetTile() then drops that tile, so
		// the run restarts at the first point of the next tile.
		ResetTile(3);
		ResetTile();
		transform.position = RefRails[0];
		Vector3 subPos;
		subPos = CST.position;
		subPos.y = transform.position.y;
		CST.position = subPos;
		CS.CharacterPivot.position = CST.position;
		Vector3 pivotRot;
		pivotRot = CS.CharacterPivot.eulerAngles;
		pivotRot.y = CST.eulerAngles.y;
		CS.CharacterPivot.eulerAngles = pivotRot;
		Vector3 velocity;
		velocity = CS.rigidbody.velocity;
		velocity.y = 0;
		CS.rigidbody.velocity = velocity;
		// Ten calls move the lateral offset toward its target at once instead of over frames.
		for ( int i = 0; i < 10; i++ )
		{
			UpdateZ();
		}
		MainCam.ForceChange();
		CS.Anim_Ressurect();
		yield return new WaitForSeconds(4f);
		RessRoads = false;
	}
	
	public virtual void RailStep()
	{
		// Movement only happens with rails assigned and a speed above 0.01.
		if ( (RefRails != null
			&& !(RunSpeed <= 0.01f)) )
		{
			Quaternion pathRotation = new Quaternion();
			// Movment_Pos carries the progress along the current rail between frames and receives
			// the path rotation by reference.
			transform.position = Spline.MoveOnPath((Spline.Path)RefRails, transform.position, ref Movment_Pos, ref pathRotation, RunSpeed, 100, EasingType.sine, true, true);
			// The root faces the path yaw minus 90°, smoothed at 15·dt and only while input is
			// accepted.
			float targetY = (pathRotation.eulerAngles + new Vector3(0, -90, 0)).y;
			if ( acceptInput )
			{
				float smoothY;
				smoothY = Mathf.LerpAngle(transform.eulerAngles.y, targetY, Time.deltaTime * 15);
				Vector3 rotation;
				rotation = transform.eulerAngles;
				rotation.y = smoothY;
				transform.eulerAngles = rotation;
			}
			if ( ATile_AffectPlayerXangle )
			{
				// Path pitch is applied to the character only between 10% and 90% of the tile, so
				// it does not snap at tile joins.
				if ( (!(Movment_Pos <= 0.1f)
					&& !(Movment_Pos >= 0.9f)) )
				{
					CS.UpdateCharX(pathRotation.eulerAngles.x);
				}
			}
			CharShadowRot = pathRotation.eulerAngles.x;
			// When less than one frame's travel remains to the last rail point, the next tile is
			// taken.
			if ( !((transform.position - RefRails[RefRails.Length - 1]).magnitude >= RunSpeed * Time.deltaTime) )
			{
				ResetTile();
			}
			if ( !TC.TutorialActive )
			{
				// The distance stat counts three times the travel, and nothing during the
				// tutorial.
				SC.Distance = SC.Distance + (FloatEnc)(3 * RunSpeed * Time.deltaTime);
				SC.DistanceFrame = SC.DistanceFrame + 3 * RunSpeed * Time.deltaTime;
			}
			if ( JumpSwitch )
			{
				SC.JumpDistance = SC.JumpDistance + RunSpeed * Time.deltaTime;
			}
			if ( ActiveBoostTime > 0f )
			{
				SC.FormDistance = SC.FormDistance + RunSpeed * Time.deltaTime;
				SC.FormTime = SC.FormTime + Time.deltaTime;
				SC.inForm = true;
			}
			else
			{
				SC.inForm = false;
			}
		}
	}
	
	public virtual void MorfForm()
	{
		StartCoroutine(CS.Anim_MorfForm());
	}
	
	public virtual void MorfCharacter()
	{
		CS.Anim_MorfCharacter();
	}
	
	public virtual void UpdateSlide()
	{
		if ( (CC.SlideInput
			|| SlideAgain) )
		{
			if ( !JumpSwitch )
			{
				SlideSwitch = true;
				SlideAgain = false;
				// Anim_Slide returns the slide duration; the run animation resumes once it has
				// passed.
				SlidingTime = Time.time + CS.Anim_Slide();
			}
			else
			{
				if ( CC.SlideInput )
				{
					SlideAgain = true;
					JumpAgain = false;
				}
			}
		}
		if ( SlideSwitch )
		{
			if ( !(Time.time <= SlidingTime) )
			{
				SlideSwitch = false;
				CS.Anim_Run();
			}
		}
	}
	
	public virtual void UpdateTurn()
	{
		// Distance to the corner is measured in the x/z plane only.
		if ( NextCorner )
		{
			Vector2 cornerPos = new Vector2(NextCornerPos.x, NextCornerPos.z);
			Vector2 playerPos = new Vector2(transform.position.x, transform.position.z);
			DistanceToTurn = (cornerPos - playerPos).magnitude;
		}
		if ( CC.TurnLInput )
		{
			// Corner types 1 and 3 allow left, 2 and 3 allow right, and only within TurnDistance;
			// otherwise, with PowerTurn on and no resurrection grace, the input kills with a
			// border crush on that side.
			if ( NextCorner
				&& !(DistanceToTurn > CC.TurnDistance)
				&& (NextCornerType == 1 || NextCornerType == 3) )
			{
				NextTurnL = true;
			}
			else
			{
				if ( (CC.PowerTurn
					&& !GameInfo.PlayerSc.RessRoads) )
				{
					Debug.Log("Inappropriate Turn input: Turn Left");
					StartCoroutine(Death(TriggerType.BorderCrushL));
				}
			}
		}
		if ( CC.TurnRInput )
		{
			if ( NextCorner
				&& !(DistanceToTurn > CC.TurnDistance)
				&& (NextCornerType == 2 || NextCornerType == 3) )
			{
				NextTurnR = true;
			}
			else
			{
				if ( (CC.PowerTurn
					&& !GameInfo.PlayerSc.RessRoads) )
				{
					Debug.Log("Inappropriate Turn input: Turn Right");
					StartCoroutine(Death(TriggerType.BorderCrushR));
				}
			}
		}
		if ( NextCorner )
		{
			// The corner is taken once it is within this frame's travel; the buffered turn flags
			// are cleared whether or not a turn happened.
			if ( !((NextCornerPos - transform.position).magnitude > RunSpeed * Time.deltaTime) )
			{
				if ( (NextCornerType == 1 || NextCornerType == 3) && NextTurnL )
				{
					CornerRailSelection(1);
				}
				else
				{
					if ( (NextCornerType == 2 || NextCornerType == 3) && NextTurnR )
					{
						CornerRailSelection(2);
					}
					else
					{
						// Without a chosen turn, auto-turn or invincibility picks the only exit;
						// for type 3, Range(0, 10) yields 0–9, so 5–9 go left, an even split.
						if ( (AutoTurn
							|| Boost_InviRun > 0
							|| !(Boost_InviStatus <= 0)) )
						{
							if ( NextCornerType == 1 )
							{
								CornerRailSelection(1);
							}
							else
							{
								if ( NextCornerType == 2 )
								{
									CornerRailSelection(2);
								}
								else
								{
									if ( NextCornerType == 3 )
									{
										int roll;
										roll = UnityEngine.Random.Range(0, 10);
										if ( roll >= 5 )
										{
											CornerRailSelection(1);
										}
										else
										{
											CornerRailSelection(2);
										}
									}
								}
							}
						}
					}
				}
				NextTurnL = false;
				NextTurnR = false;
			}
		}
	}
	
	public virtual void UpdateZ()
	{
		float targetZ;
		targetZ = 0f;
		// Override 1 targets +1.3 lane widths and 2 targets −1.3; otherwise the controls' lane
		// target is used.
		if ( ZOverride == 1 )
		{
			targetZ = CC.ZWidth * 1.3f;
		}
		else
		{
			if ( ZOverride == 2 )
			{
				targetZ = -(CC.ZWidth) * 1.3f;
			}
			else
			{
				targetZ = CC.TrgZPos;
			}
		}
		if ( acceptInput )
		{
			TemprealTime = Time.realtimeSinceStartup;
			// The step comes from the ZSmooth curve of the remaining gap, scaled by time flow, and
			// moves toward the target; it is frozen while input is off.
			float step = CC.ZSmooth.Evaluate(Mathf.Abs(CurrentZPos - targetZ)) * GameInfo.TimeFlow;
			if ( !(CurrentZPos - targetZ >= 0) )
			{
				CurrentZPos += step;
			}
			else
			{
				CurrentZPos -= step;
			}
		}
		// The sub-controller keeps its own height and is placed at the rail point offset along the
		// root's local z.
		Vector3 lanePoint = transform.TransformPoint(0, 0, CurrentZPos);
		float subRotY = transform.eulerAngles.y - 90;
		Vector3 subRot = CST.eulerAngles;
		subRot.y = subRotY;
		CST.eulerAngles = subRot;
		Vector3 subPos;
		subPos = CST.position;
		subPos.x = lanePoint.x;
		CST.position = subPos;
		subPos = CST.position;
		subPos.z = lanePoint.z;
		CST.position = subPos;
		Vector3 camPivotPos;
		camPivotPos = CamPivot.localPosition;
		camPivotPos.z = CurrentZPos;
		CamPivot.localPosition = camPivotPos;
		// The stats receive the target lane, not the current offset.
		SC.CharacterZPos = targetZ;
	}
	
	public virtual void UpdateJump()
	{
		// A buffered jump starts on the frame after landing; a jump cancels a slide.
		if ( (CC.JumpInput
			|| JumpAgain)
			&& !JumpSwitch )
		{
			JumpSwitch = true;
			JumpRising = true;
			SC.Jumps = SC.Jumps + 1;
			DubleJumpSwitch = true;
			JumpAgain = false;
			JumpTime = Time.time;
			CS.transform.rigidbody.velocity = new Vector3(0, 1.75f, 0);
			CS.Anim_Jump();
			Sound.PlayCharacterJump();
			StartCoroutine(GolemSc.Anim_Jump());
			if ( SlideSwitch )
			{
				SlideSwitch = false;
			}
		}
		else
		{
			// A double jump needs more than 0.15 above the rail and one use per jump.
			if ( (CanDubleJump
				&& JumpSwitch
				&& DubleJumpSwitch
				&& !(Mathf.Abs(CS.transform.position.y - transform.position.y) <= 0.15f)
				&& Input.GetKeyDown(KeyCode.W)) )
			{
				DubleJumpSwitch = false;
				JumpRising = true;
				CS.transform.rigidbody.velocity = new Vector3(0, 1.1f, 0);
			}
			else
			{
				if ( (CanGlide
					&& JumpSwitch
					&& CC.SlideInput) )
				{
					// Holding slide in the air raises drag to 8 for a glide; landing restores
					// 0.05.
					CS.transform.rigidbody.drag = 8;
				}
				else
				{
					if ( (JumpSwitch
						&& !JumpRising
						&& CC.JumpInput) )
					{
						JumpAgain = true;
						SlideAgain = false;
					}
				}
			}
		}
		if ( JumpSwitch )
		{
			if ( JumpRising )
			{
				// Rising ends once falling faster than −0.1, or, after 0.25 s, when back within
				// 0.02 of rail height.
				if ( !(CS.transform.rigidbody.velocity.y >= -0.1f) )
				{
					JumpRising = false;
				}
			}
		}
		if ( (JumpSwitch
			&& JumpRising
			&& !(Time.time - JumpTime <= 0.25f)) )
		{
			if ( !(Mathf.Abs(CS.transform.position.y - transform.position.y) >= 0.02f) )
			{
				JumpRising = false;
			}
		}
		if ( JumpSwitch )
		{
			if ( !JumpRising )
			{
				// Landing is detected when, after rising, the vertical velocity comes back above
				// −0.1.
				if ( !(CS.transform.rigidbody.velocity.y <= -0.1f) )
				{
					JumpSwitch = false;
					CS.transform.rigidbody.drag = 0.05f;
					CS.Anim_Land();
					Sound.PlayCharacterLand();
				}
			}
		}
	}
	
	public virtual void ResetTile()
	{
		ResetTile(0);
	}
	
	public virtual void ResetTile(int CornerTile)
	{
		// Mode 0 drops the head tile and takes the next main rails, and with no tile left it kills
		// with RailCrush; modes 1 and 2 take the head's side rails and 3 its main rails.
		if ( CornerTile == 0 )
		{
			if ( GameInfo.RunPath_Main.Count > 0 )
			{
				GameInfo.RunPath_Main.RemoveAt(0);
			}
			if ( GameInfo.RunPath_Main.Count >= 1 )
			{
				RefRails = GameInfo.RunPath_Main[0].CurrentRails;
			}
			else
			{
				StartCoroutine(Death(TriggerType.RailCrush));
				Debug.Log("No Next rail!");
				return;
			}
		}
		else
		{
			if ( CornerTile == 1 )
			{
				RefRails = GameInfo.RunPath_Main[0].CurrentRails_SubL;
			}
			else
			{
				if ( CornerTile == 2 )
				{
					RefRails = GameInfo.RunPath_Main[0].CurrentRails_SubR;
				}
				else
				{
					if ( CornerTile == 3 )
					{
						RefRails = GameInfo.RunPath_Main[0].CurrentRails;
					}
				}
			}
		}
		// Progress restarts and the tile flags and biome are copied from the new head tile.
		Movment_Pos = 0;
		ATile_AffectPlayerXangle = GameInfo.RunPath_Main[0].AffectPlayerXangle;
		ATile_NoLeftBumpRails = GameInfo.RunPath_Main[0].NoLeftBumpRails;
		ATile_NoRightBumpRails = GameInfo.RunPath_Main[0].NoRightBumpRails;
		CurrentBiome = GameInfo.RunPath_Main[0].Config;
		// Biome configs 2, 3 and 4 set the reach flags.
		if ( CurrentBiome == 2 )
		{
			SC.ReachMountain = true;
		}
		if ( CurrentBiome == 3 )
		{
			SC.ReachLava = true;
		}
		if ( CurrentBiome == 4 )
		{
			SC.ReachSnow = true;
		}
	}
	
	public virtual void CornerRailSelection(int Turn)
	{
		Sound.PlayCharacterTurn();
		// Values other than 1 or 2 still play the sound, mark a turn and raise speed.
		if ( Turn == 1 )
		{
			NextCorner = false;
			Gen.BranchSelection(1);
			ResetTile(1);
		}
		if ( Turn == 2 )
		{
			NextCorner = false;
			Gen.BranchSelection(2);
			ResetTile(2);
		}
		SC.isTurn = true;
		IncreaseSpeed();
	}
	
	/// <summary>
	/// Speed passed to the spline step; the distance stat counts three times the travel.
	/// </summary>
	public float RunSpeed;
	
	public AnimationCurve SpeedIncreaseFactor;
	
	public AnimationCurve SpeedSlowmoDecrease;
	
	public float StartRunSpeed;
	
	public float SoulToBoostRate;
	
	private Transform ExitCollider;
	
	private Core_GeneratorSc Gen;
	
	private Core_CharacterSubSc CS;
	
	private Transform CST;
	
	private Core_SesStatControlSc SC;
	
	private Core_SceneControlSc SceneC;
	
	private Core_GolemSc GolemSc;
	
	private Core_BoostDataSc BD;
	
	private Core_TutorialControlSc TC;
	
	private Menu_GuiRessurectSc GuiRess;
	
	private CameraPivotSc CamPivotSc;
	
	/// <summary>
	/// Progress along the current tile's rail, reset to 0 by ResetTile.
	/// </summary>
	[NonSerialized]
	public float Movment_Pos;
	
	[NonSerialized]
	public Vector3[] RefRails;
	
	private Vector3[] NextRailsRef;
	
	private Vector3 RailPos;
	
	private int CurrentBiome;
	
	public bool NextCorner;
	
	[NonSerialized]
	public Vector3 NextCornerPos;
	
	/// <summary>
	/// 1 allows left, 2 right, 3 either.
	/// </summary>
	public int NextCornerType;
	
	public float DistanceToTurn;
	
	/// <summary>
	/// 0 none, 1 forced positive side, 2 forced negative side.
	/// </summary>
	public int ZOverride;
	
	public bool SlipStatus;
	
	public float SlipTimer;
	
	public float SlipActiveTime;
	
	public bool CanDubleJump;
	
	public bool CanGlide;
	
	public bool AutoTurn;
	
	public bool Immortal;
	
	public bool CanMorf;
	
	[NonSerialized]
	public bool Morfed;
	
	public bool Dead;
	
	public float Boost_Shield;
	
	public float Boost_Magnet;
	
	public float Boost_InviRun;
	
	public int Boost_BoostRecharge;
	
	public int Boost_SoulBonus;
	
	public int Boost_ScoreBonus;
	
	/// <summary>
	/// Seconds of hit immunity; ActivateBoost grants 2.
	/// </summary>
	public float Boost_InviStatus;
	
	public ScreenShotMenu screenShotMenu;
	
	private float Boost_InviRunSpeed;
	
	/// <summary>
	/// Speed to return to when invincible run ends.
	/// </summary>
	private float Boost_OriginSpeed;
	
	private bool ATile_AffectPlayerXangle;
	
	private bool ATile_NoLeftBumpRails;
	
	private bool ATile_NoRightBumpRails;
	
	[NonSerialized]
	public bool SlideSwitch;
	
	private float SlidingTime;
	
	private bool SlideAgain;
	
	[NonSerialized]
	public bool JumpSwitch;
	
	private bool JumpRising;
	
	private float JumpLastYVel;
	
	private bool DubleJumpSwitch;
	
	private bool JumpAgain;
	
	private float JumpTime;
	
	private Core_ControlsSc CC;
	
	private float CurrentZPos;
	
	private bool NextTurnL;
	
	private bool NextTurnR;
	
	private Transform CamPivot;
	
	private Core_CameraSc MainCam;
	
	private bool acceptInput;
	
	private bool DropSpeed;
	
	private float DropSpeedTime;
	
	private float DropSpeedOrigin;
	
	private Transform CharShadow;
	
	private float CharShadowRot;
	
	private Material CharShadowMat;
	
	private float CharShadowAnim;
	
	/// <summary>
	/// Boost meter, 0 to 100; full allows ActivateBoost.
	/// </summary>
	public float Boost;
	
	public float TemprealTime;
	
	public BoostPower[] ActiveBoostPowers;
	
	public int ActiveBoostLevel;
	
	/// <summary>
	/// Seconds of active form left; above 0 counts as in form.
	/// </summary>
	public float ActiveBoostTime;
	
	private Core_CharacteReaderSc CR;
	
	private float ActiveBoostStartTime;
	
	private float soulBonusTimeFracture;
	
	private float soulBonusTimer;
	
	private int soulBonusPower;
	
	private float scoreBonusTimeFracture;
	
	private float scoreBonusTimer;
	
	private int scoreBonusPower;
	
	public bool BackDropSpeed;
	
	public Core_PickUpMasterSc pickUpM;
	
	/// <summary>
	/// True for 4 s after a resurrection; suppresses wrong-turn deaths.
	/// </summary>
	public bool RessRoads;
}
