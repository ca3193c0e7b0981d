/*
 * Inspector data for boosts and pickups, plus lookups over it. PickUpData holds per-level effect
 * values, and its level queries call back into the scene's BoostData object for Multiplier
 * pickups. Core_BoostDataSc finds boosts by power and maps pickup and reward kinds to fixed
 * PickUpData slots 0–6. It also sums level effects into power values and lists the boosts unlocked
 * at a level or newly unlocked at the next one.
 */
using System;
[Serializable]
public class BoostData
{
	public string Name;
	public BoostPower BoostPower;
	public string Discrition;
	public string RewardDiscrition;
	public bool GemPrice;
	public int Price;
	public string BoostTexture;
	public int Level;
}
[Serializable]
public class PickUpData
{
	public string Name;
	public string PickupTexture;
	public int CurrentLevel;
	public LRevard RewardRef;
	public float[] LevelEffect;
	public string[] LevelDiscr;
	
	public PickUpData()
	{
		// Five effect values but six descriptions. The power sums add 1 for each level past the
		// last effect index.
		this.LevelEffect = new float[5];
		this.LevelDiscr = new string[6];
	}
	
	public virtual System.String GetTexture()
	{
		string texture;
		if (this.RewardRef == LRevard.CoinLevel)
		{
			int level = this.CurrentLevel;
			// Coin textures step every two levels: 0–1, then 2–3, then 4 and above.
			if (level == 0 || level == 1)
			{
				texture = "PicjUp_SoulCoin_lv1";
			}
			else
			{
				if (level == 2 || level == 3)
				{
					texture = "PicjUp_SoulCoin_lv2";
				}
				else
				{
					texture = "PicjUp_SoulCoin_lv3";
				}
			}
		}
		else
		{
			texture = this.PickupTexture;
		}
		return texture;
	}
	
	public virtual int GetLevel()
	{
		return this.GetLevel(false);
	}
	
	public virtual int GetLevel(bool status)
	{
		int level;
		if (this.RewardRef != LRevard.Multiplier)
		{
			level = this.CurrentLevel;
		}
		else
		{
			if (!status)
			{
				// For Multiplier the level shown is the power at CurrentLevel + 1, minus one.
				level = ((Core_BoostDataSc)UnityEngine.GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc))).GetPickUpPowerNext(this) - 1;
			}
			else
			{
				// CurrentLevel is lowered briefly so GetPickUpPowerNext returns the power at the
				// current level. It is then restored, leaving the stored level unchanged.
				--this.CurrentLevel;
				int returnValue = ((Core_BoostDataSc)UnityEngine.GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc))).GetPickUpPowerNext(this);
				++this.CurrentLevel;
				level = returnValue;
			}
		}
		return level;
	}
}
[Serializable]
public class Core_BoostDataSc : UnityEngine.MonoBehaviour
{
	public float UniversalBoostLength;
	public float DimondBoostLengthBonus;
	public BoostData[] BoostData;
	public PickUpData[] PickUpData;
	
	public virtual int SearchBoostData(BoostPower Type)
	{
		for (int i = 0; i < this.BoostData.Length; i++)
		{
			if (this.BoostData[i].BoostPower == Type)
			{
				return i;
			}
		}
		// An unmatched power returns 0, the same result as a match in the first slot.
		return 0;
	}
	
	public virtual int GetPickUpPowerNext(PickUpData index)
	{
		int returnValue;
		returnValue = default(int);
		// Sums LevelEffect[0..CurrentLevel+1] capped at the last index, then adds 1 for each level
		// beyond the cap. For example, five effects of 1 at CurrentLevel 5 give EffectLevel =
		// min(6, 4) = 4; the first loop gives 5 and the second adds 2 (i = 5, 6), returning 7.
		int EffectLevel = UnityEngine.Mathf.Min(index.CurrentLevel + 1, index.LevelEffect.Length - 1);
		int i = 0;
		while (i <= EffectLevel)
		{
			// Each addition truncates to int, so fractions are lost step by step: 0.5 + 0.5 gives
			// 0, not 1.
			returnValue = (int)(returnValue + index.LevelEffect[i]);
			++i;
		}
		i = EffectLevel + 1;
		while (i <= index.CurrentLevel + 1)
		{
			++returnValue;
			++i;
		}
		return returnValue;
	}
	
	public virtual int GetPickUpPower(int index)
	{
		int returnValue;
		returnValue = default(int);
		// Same sum as GetPickUpPowerNext but only up to CurrentLevel. For example, LevelEffect
		// {1,2,3,0,0} at level 2 gives 6.
		int EffectLevel = UnityEngine.Mathf.Min(this.PickUpData[index].CurrentLevel, this.PickUpData[index].LevelEffect.Length - 1);
		int i = 0;
		while (i <= EffectLevel)
		{
			returnValue = (int)(returnValue + this.PickUpData[index].LevelEffect[i]);
			++i;
		}
		i = EffectLevel + 1;
		while (i <= this.PickUpData[index].CurrentLevel)
		{
			++returnValue;
			++i;
		}
		return returnValue;
	}
	
	public virtual PickUpData GetPickUpData(LRevard TrgType)
	{
		// The slots are Magnet 0, Shield 1, SuperRun 2, BoostBonus 3, CoinLevel 4, Multiplier 5
		// and GemReward 6. Any other reward yields null.
		return (TrgType == LRevard.Magnet?this.PickUpData[0]:TrgType == LRevard.Shield?this.PickUpData[1]:TrgType == LRevard.SuperRun?this.PickUpData[2]:TrgType == LRevard.BoostBonus?this.PickUpData[3]:TrgType == LRevard.CoinLevel?this.PickUpData[4]:TrgType == LRevard.Multiplier?this.PickUpData[5]:TrgType == LRevard.GemReward?this.PickUpData[6]:null);
	}
	
	public virtual PickUpData GetPickUpData(PickUpType TrgType)
	{
		// Only these four PickUpType kinds map to slots; any other kind yields null.
		return (TrgType == PickUpType.Magnet?this.PickUpData[0]:TrgType == PickUpType.Shield?this.PickUpData[1]:TrgType == PickUpType.SuperRun?this.PickUpData[2]:TrgType == PickUpType.BoostBonus?this.PickUpData[3]:null);
	}
	
	public virtual PickUpData GetMultiplierData()
	{
		return this.PickUpData[5];
	}
	
	public virtual PickUpData GetCoinLevelData()
	{
		return this.PickUpData[4];
	}
	
	public virtual PickUpData GetGemRewardData()
	{
		return this.PickUpData[6];
	}
	
	public virtual System.Collections.Generic.List<BoostData> GetAvailableBoost(int level)
	{
		System.Collections.Generic.List<BoostData> tempBoostData = new System.Collections.Generic.List<BoostData>();
		// The outer loop repeats the same scan level times, and Contains keeps out duplicates. A
		// level of 0 or less returns an empty list.
		for (int i = 0; i < level; i++)
		{
			for (int i_0 = 0; i_0 < this.BoostData.Length; i_0++)
			{
				// A boost is included when its Level is at most the given level, kept in BoostData
				// order.
				if (this.BoostData[i_0].Level <= level && !tempBoostData.Contains(this.BoostData[i_0]))
				{
					tempBoostData.Add(this.BoostData[i_0]);
				}
			}
		}
		return tempBoostData;
	}
	
	public virtual System.Collections.Generic.List<BoostData> GetNextLevelBoost(int currentLevel)
	{
		System.Collections.Generic.List<BoostData> tempBoostData = this.GetAvailableBoost(currentLevel);
		System.Collections.Generic.List<BoostData> tempBoostData1 = this.GetAvailableBoost(currentLevel + 1);
		System.Collections.Generic.List<BoostData> returnValue = new System.Collections.Generic.List<BoostData>();
		// The result is the boosts whose Level is exactly currentLevel + 1. For currentLevel 0 the
		// first list is empty, so every boost with Level ≤ 1 appears.
		for (int i = 0; i < tempBoostData1.Count; i++)
		{
			if (!tempBoostData.Contains(tempBoostData1[i]))
			{
				returnValue.Add(tempBoostData1[i]);
			}
		}
		return returnValue;
	}
}
