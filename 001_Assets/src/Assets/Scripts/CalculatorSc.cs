/*
 * Simulates a run from inspector flags. Setting GetCurrentStats copies the start speed, coin spawn
 * rate and soul-to-boost rate from the live controllers into the Input fields. Setting
 * GetCalculation steps a run in 0.01 s increments until Target_Distance is reached and writes the
 * Result fields. Each flag is cleared when handled, so it fires once.
 */
using System;
[Serializable]
public class CalculatorSc : UnityEngine.MonoBehaviour
{
	Core_CharacterControllerSc CC;
	Core_CoinControlSc CoinC;
	public bool GetCurrentStats;
	public bool GetCalculation;
	public int Const_ScoreMulti;
	public float Const_CornerRate;
	public int Const_CoinSpwn;
	public float Input_StartSpeed;
	public float Input_CoinRate;
	public float Input_CoinToBoostRate;
	public float Target_Distance;
	public float Result_Time;
	public float Result_Speed;
	public int Result_TotalCoins;
	public int Result_TotalBoost;
	public int Result_TotalBoostCount;
	public int Result_TotalScore;
	
	public virtual void  Start()
	{
		if (!this.CC)
		{
			this.CC = (Core_CharacterControllerSc)UnityEngine.GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
		}
		if (!this.CoinC)
		{
			this.CoinC = (Core_CoinControlSc)UnityEngine.GameObject.Find("CoinControl").GetComponent(typeof(Core_CoinControlSc));
		}
	}
	
	public virtual void  Update()
	{
		if (this.GetCurrentStats)
		{
			this.GetCurrentStats = false;
			this.GetCurrent();
		}
		if (this.GetCalculation)
		{
			this.GetCalculation = false;
			this.Calculate();
		}
	}
	
	public virtual void  GetCurrent()
	{
		this.Input_StartSpeed = this.CC.StartRunSpeed;
		this.Input_CoinRate = this.CoinC.CoinSpwnRate;
		this.Input_CoinToBoostRate = this.CC.SoulToBoostRate;
	}
	
	public virtual void  Calculate()
	{
		float Distance = 0;
		float WorkingSpeed = this.Input_StartSpeed;
		float Time;
		Time = default(float);
		int coins;
		coins = default(int);
		float corenerCoun = this.Const_CornerRate;
		float coinCoun = this.Input_CoinRate;
		int PowetBoosters;
		PowetBoosters = default(int);
		float PerFrame = 0.01f;
		// A Target_Distance of zero or less ends at once. A non-positive speed that never rises
		// never reaches the target.
		while (Distance < this.Target_Distance)
		{
			// Each step covers 3 × speed × 0.01. For example, speed 10 moves 0.3 units per step,
			// so 100 units take about 3.3 simulated seconds before any speed-up.
			Distance += 3 * WorkingSpeed * PerFrame;
			Time += PerFrame;
			// A booster is counted when converted coins exceed 100 + 100 × boosters so far, with
			// at most one per step. With a rate of 2, 60 coins (120) earn the first; the next
			// needs more than 200.
			if (!(100 + 100 * PowetBoosters >= coins * this.Input_CoinToBoostRate))
			{
				++PowetBoosters;
			}
			// Coins arrive in batches of Const_CoinSpwn whenever the clock passes the coin timer,
			// which then moves Input_CoinRate ahead.
			if (!(coinCoun >= Time))
			{
				coinCoun = Time + this.Input_CoinRate;
				coins += this.Const_CoinSpwn;
			}
			// A corner comes every Const_CornerRate seconds, and each adds the curve's value at
			// the current speed.
			if (!(corenerCoun >= Time))
			{
				corenerCoun = Time + this.Const_CornerRate;
				WorkingSpeed += this.CC.SpeedIncreaseFactor.Evaluate(WorkingSpeed);
			}
		}
		this.Result_Time = Time;
		this.Result_Speed = WorkingSpeed;
		this.Result_TotalCoins = coins;
		this.Result_TotalBoost = (int)(coins * this.Input_CoinToBoostRate);
		this.Result_TotalBoostCount = PowetBoosters;
		// Multiplier 2, distance 100 and 10 coins give floor(2 × (50 + 50)) = 200.
		this.Result_TotalScore = UnityEngine.Mathf.FloorToInt(this.Const_ScoreMulti * ((Distance * 0.5f) + (coins * 5)));
	}
}
