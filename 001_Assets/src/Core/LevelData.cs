/*
 * Rewards and challenge of one level, built by GetLevelData.
 */
using System;

[Serializable]
public class LevelData
{
	public LevelRewardObject[] LevelReward;

	public Challenge LevelChallange;
}
