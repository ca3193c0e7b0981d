/*
 * Derives the player's progression from a stored level number. PlayerLevel reads an IntEnc under
 * "Player_Level" and writes 1 back if it finds 0. GetLevelData builds a fresh LevelData on each
 * call by asking ChallengeController for a challenge and converting its rewards.
 * UpdatePlayerStatus rebuilds the coin, multiplier, boost and pickup levels from scratch by adding
 * up the rewards of levels 2 through PlayerLevel. NextLevel clears the objective flags, credits
 * gems, advances the stored level and then recomputes the status.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Core_LevelControlSc : MonoBehaviour
{
	/// <summary>
	/// CoinLevel, Multiplier and Boostlevel are overwritten by each UpdatePlayerStatus call;
	/// Boostlevel starts from 1, the others from 0.
	/// </summary>
	public int CoinLevel;

	public int Multiplier;

	public int Boostlevel;

    /// <summary>
    /// Once true, later NextLevel calls on this component no longer advance the stored level;
    /// nothing in this class sets it back to false.
    /// </summary>
    public bool NextLevelFix;

	private Core_BoostDataSc BoostData;

	/// <summary>
	/// Built once, on the first CheckPredefinedLevelData call, with one entry per
	/// ChallengeController rewardInfo item.
	/// </summary>
	private PredefinedLevelData[] PredefinedLevelList;

	public bool isTmpRewardFilled;

    public virtual int PlayerLevel
    {
        get
        {
            IntEnc value = null;
            value = IntEnc.DeSerializeFromStr("Player_Level", 1);
            if (value == (IntEnc)0)
            {
                value = (IntEnc)1;
                value.SerializeStr("Player_Level");
            }
            return value.GetValue();
        }
    }

    /// <summary>
    /// Nothing is cached: every call builds a new challenge through BuildNextChallenge, and rewards
    /// are converted one to one.
    /// </summary>
    public virtual LevelData GetLevelData(int iTargetLevel)
    {
        LevelData levelData = new LevelData();
        if (RuntimeServices.EqualityOperator(levelData.LevelChallange, null))
        {
            levelData.LevelChallange = Singleton<ChallengeController>.Instance.BuildNextChallenge(iTargetLevel);
            if (RuntimeServices.op_Equality(levelData.LevelReward, null))
            {
                levelData.LevelReward = new LevelRewardObject[levelData.LevelChallange.rewards.Length];
                for (int i = 0; i < levelData.LevelChallange.rewards.Length; i++)
                {
                    levelData.LevelReward[i] = Converter.RewardToLvlRewardObject(levelData.LevelChallange.rewards[i]);
                }
            }
        }
        return levelData;
    }

    /// <summary>
    /// Levels are numbered index+1, so five rewardInfo entries cover levels 1 to 5 and a target of
    /// 6 returns null. Later changes to rewardInfo are not picked up once the list is built.
    /// </summary>
    public virtual PredefinedLevelData CheckPredefinedLevelData(int iTargetLevel)
    {
        int i;
        if (!isTmpRewardFilled)
        {
            isTmpRewardFilled = true;
            PredefinedLevelList = new PredefinedLevelData[Singleton<ChallengeController>.Instance.rewardInfo.Count];
            for (i = 0; i < PredefinedLevelList.Length; i++)
            {
                PredefinedLevelData value = new PredefinedLevelData(i + 1, Converter.RewardToLvlRewardObject(Singleton<ChallengeController>.Instance.rewardInfo[i]));
                PredefinedLevelList[i] = value;
            }
        }
        PredefinedLevelData result = null;
        PredefinedLevelData[] levels = PredefinedLevelList;
        for (i = 0; i < levels.Length; i++)
        {
            PredefinedLevelData predefinedLevelData = levels[i];
            if (predefinedLevelData.Level == iTargetLevel)
            {
                result = predefinedLevelData;
                break;
            }
        }
        return result;
    }

    public virtual void CalculateLevel()
    {
        UpdatePlayerStatus();
    }

    public virtual void UpdateLevel()
    {
        UpdatePlayerStatus();
    }

    /// <summary>
    /// BoostData is found by name the first time it is needed. The pickup levels are reset to 0
    /// first, so repeated calls recount from zero instead of adding up.
    /// </summary>
    public virtual void UpdatePlayerStatus()
    {
        if (!BoostData)
        {
            BoostData = (Core_BoostDataSc)GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
        }
        for (int i = 0; i < BoostData.PickUpData.Length; i++)
        {
            BoostData.PickUpData[i].CurrentLevel = 0;
        }
        CoinLevel = 0;
        Multiplier = 0;
        Boostlevel = 1;
        // Level 1 grants nothing; with PlayerLevel 3, only the rewards of levels 2 and 3 are
        // counted.
        for (int j = 2; j <= PlayerLevel; j++)
        {
            for (int k = 0; k < GetLevelData(j).LevelReward.Length; k++)
            {
                LevelRewardObject levelRewardObject = GetLevelData(j).LevelReward[k];
                if (levelRewardObject.Type == LevelRewardObject.ObjectType.BoostLevel)
                {
                    Boostlevel++;
                }
                else if (levelRewardObject.Type == LevelRewardObject.ObjectType.PickUp)
                {
                    LevelRewardPickUp levelRewardPickUp = (LevelRewardPickUp)levelRewardObject;
                    BoostData.GetPickUpData(levelRewardPickUp.PickupType).CurrentLevel = BoostData.GetPickUpData(levelRewardPickUp.PickupType).CurrentLevel + 1;
                }
                else if (levelRewardObject.Type == LevelRewardObject.ObjectType.Multiplier)
                {
                    Multiplier++;
                    BoostData.GetMultiplierData().CurrentLevel = BoostData.GetMultiplierData().CurrentLevel + 1;
                }
                else if (levelRewardObject.Type == LevelRewardObject.ObjectType.CollectedSoulValue)
                {
                    CoinLevel++;
                    BoostData.GetCoinLevelData().CurrentLevel = BoostData.GetCoinLevelData().CurrentLevel + 1;
                }
            }
        }
    }

	/// <summary>
	/// Clears the stored objective and session stats before advancing the level.
	/// </summary>
	public virtual void NextLevel()
	{
		PlayerPrefs.SetInt("Obj_1", 0);
		PlayerPrefs.SetInt("Obj_2", 0);
		PlayerPrefs.SetInt("Obj_3", 0);
		PlayerPrefs.SetInt("Obj Score", 0);
		PlayerPrefs.SetInt("Obj Distance", 0);
		PlayerPrefs.SetInt("Obj Souls", 0);
		// Runs before the level is stored, so PlayerLevel+1 inside it still names the level being
		// completed.
		ProcessGemRewad();
        if(!NextLevelFix)
        {
            NextLevelFix = true;
            IntEnc value = null;
            value = (IntEnc)(PlayerLevel + 1);
            value.SerializeStr("Player_Level");
            Singleton<ChallengeController>.Instance.RestartData(PlayerLevel + 1);
        }
		PlayerPrefs.Save();
		((Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc))).LevelUpClear();
		UpdatePlayerStatus();
	}

    /// <summary>
    /// Adds the Value of every Gems reward of the next level to "Player_Gems", so two gem rewards
    /// add together.
    /// </summary>
    public virtual void ProcessGemRewad()
    {
        for (int i = 0; i < GetLevelData(PlayerLevel + 1).LevelReward.Length; i++)
        {
            LevelRewardObject levelRewardObject = GetLevelData(PlayerLevel + 1).LevelReward[i];
            if (levelRewardObject.Type == LevelRewardObject.ObjectType.Gems)
            {
                LevelRewardGems levelRewardGems = (LevelRewardGems)levelRewardObject;
                IntEnc value = null;
                value = IntEnc.DeSerializeFromStr("Player_Gems", 0);
                value = value + (IntEnc)levelRewardGems.Value;
                value.SerializeStr("Player_Gems");
            }
        }
        PlayerPrefs.Save();
    }

	public virtual void Main()
	{
	}
}
