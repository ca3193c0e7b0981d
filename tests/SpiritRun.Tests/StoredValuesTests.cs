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
		Assert.Contains("SoulsText: 1,234", Game.Screen());

		SPlayerPrefs.SetString("Player_Souls", "Player_Souls;99;99;1;1");
		PlayerPrefs.Save();
		Game.Boot(Game.Prefs, 2f);
		Assert.Contains("SoulsText: 0", Game.Screen());
	}
}
