/*
 * Checks the encrypted int and float wrappers: a value saved with SerializeStr reads back after a
 * prefs save and a reboot, a stored string not written by it reads as 0, and a sum keeps its first
 * operand's threshold.
 */
using UnityEngine;
using Xunit;

public class StoredValuesTests
{
	[Fact]
	public void EncryptedValuesRoundTripThroughSPlayerPrefsAndATamperedOneReadsAsTheDefault()
	{
		Game.Boot(null, 2f);
		new IntEnc(1234).SerializeStr("Player_Souls");
		PlayerPrefs.Save();
		Application.SetPaths(Game.Prefs);
		Assert.Equal(1234, IntEnc.DeSerializeFromStr("Player_Souls", 0).GetValue());

		Game.Boot(Game.Prefs, 2f);
		// The menu shows 1234 with a thousands separator.
		Assert.Contains("SoulsText: 1,234", Game.Screen());

		// A string set directly through SPlayerPrefs reads back as the default, so the menu shows
		// 0.
		SPlayerPrefs.SetString("Player_Souls", "Player_Souls;99;99;1;1");
		PlayerPrefs.Save();
		Game.Boot(Game.Prefs, 2f);
		Assert.Contains("SoulsText: 0", Game.Screen());
	}

	[Fact]
	public void ASumKeepsItsGrowThresholdAndANullValueComparesAsNull()
	{
		// A grow past the threshold reads as tampering (0), on the sum of a sum too.
		Assert.Equal(0, (new IntEnc(10, 5) + (IntEnc)3 + (IntEnc)100).GetValue());
		// With threshold 5: adding 3 stays inside it, adding 100 passes it, so the result is 0f.
		Assert.Equal(0f, (new FloatEnc(10f, 5f) + (FloatEnc)3f + (FloatEnc)100f).GetValue());
		IntEnc none = null;
		Assert.True(none == null);
		Assert.False(none != null);
		// An IntEnc holding 0 is still not null.
		Assert.False(new IntEnc(0) == null);
		Assert.True((FloatEnc)null == null);
	}
}
