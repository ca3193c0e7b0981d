/// <summary>
/// Describes one reward as a kind plus a value and a power, both defaulting to 1; REWARD_END comes
/// after the real kinds in the enum.
/// </summary>
public class RewardInfo
{
	public enum Type
	{
		REWARD_BoostLevel,
		REWARD_PickUp,
		REWARD_Multiplier,
		REWARD_CollectedSoulValue,
		REWARD_Gems,
		REWARD_END,
	}

	public RewardInfo(RewardInfo.Type type, int value = 1, int power = 1)
	{
		this.type = type;
		this.value = value;
		this.power = power;
	}

	public RewardInfo.Type type;


	public int value;
	public int power;
}
