/*
 * Pairs a level number with its rewards; CheckPredefinedLevelData builds these and matches on
 * Level.
 */
using System;

[Serializable]
public class PredefinedLevelData
{
	public int Level;

	public LevelRewardObject[] LevelReward;

	public PredefinedLevelData(int iLevel, LevelRewardObject[] iLevelReward)
	{
		Level = iLevel;
		LevelReward = iLevelReward;
	}
}
