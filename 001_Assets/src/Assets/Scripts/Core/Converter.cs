/*
 * Turns challenge reward descriptions into level reward objects. ChallengeToLevelData builds a
 * LevelData whose LevelReward array matches the challenge's rewards one for one and in order,
 * sending each entry through the single-reward switch. The array overload does the same mapping
 * but returns a bare array without the LevelData wrapper.
 */
using UnityEngine;
[System.Serializable]
public class Converter : MonoBehaviour
{
	public Converter()
	{
	}
	public static LevelData ChallengeToLevelData (Challenge challenge)
	{
		LevelData lvl = new LevelData();
		lvl.LevelReward = new LevelRewardObject[challenge.rewards.Length];
		for (var i = 0; i < challenge.rewards.Length; i++)
		{
			lvl.LevelReward[i] = RewardToLvlRewardObject(challenge.rewards[i]);
		}
		return lvl;
	}
	public static LevelRewardObject RewardToLvlRewardObject (RewardInfo rewardInfo)
	{
		switch (rewardInfo.type)
		{
		case RewardInfo.Type.REWARD_BoostLevel:
			return (new LevelRewardBoost());
		case RewardInfo.Type.REWARD_PickUp:
			// The reward's value is cast straight to PickUpType, so it has to hold a number that
			// PickUpType defines. Gems is the one case that reads power instead of value.
			return (new LevelRewardPickUp( (PickUpType)rewardInfo.value));
		case RewardInfo.Type.REWARD_Multiplier:
			return (new LevelRewardMultiplier());
		case RewardInfo.Type.REWARD_CollectedSoulValue:
			return (new LevelRewardCollectedSoulValue());
		case RewardInfo.Type.REWARD_Gems:
			return (new LevelRewardGems (rewardInfo.power));
		// Any reward type not listed above becomes a multiplier reward instead of failing.
		default:
			return (new LevelRewardMultiplier());
		}
	}
	public static LevelRewardObject[] RewardToLvlRewardObject (RewardInfo[] rewardInfo)
	{
		LevelRewardObject[] lvlRewards = new LevelRewardObject[rewardInfo.Length];
		for (var i = 0; i < rewardInfo.Length; i++)
		{
			lvlRewards[i] = RewardToLvlRewardObject(rewardInfo[i]);
		}
		return lvlRewards;
	}
}
