using UnityEngine;
using Xunit;

public class StoredValuesTests
{
	[Fact]
	public void EncryptedValuesRoundTripThroughSPlayerPrefsAndATamperedOneReadsAsTheDefault()
	{
		Game.Boot(null, 2f);
		new IntEnc(1234).SerializeStr("Player_Souls");
		new FloatEnc(12.5f).SerializeStr("Test_Float");
		BoolEnc flag = true;
		SPlayerPrefs.SetString("Test_Bool", flag.SerializeStr("Test_Bool"));
		PlayerPrefs.Save();
		Application.SetPaths(null, Game.Prefs);
		Assert.Equal(1234, IntEnc.DeSerializeFromStr("Player_Souls", 0).GetValue());
		Assert.Equal(12.5f, FloatEnc.DeSerializeFromStr("Test_Float", 0).GetValue());
		Assert.True((bool)BoolEnc.DeSerializeFromStr(SPlayerPrefs.GetString("Test_Bool")));

		Game.Boot(Game.Prefs, 2f);
		Assert.Contains("SoulsText: 1,234", Game.Screen());

		SPlayerPrefs.SetString("Test_Float", "Test_Float;1;1;1;1");
		Assert.Equal(7f, FloatEnc.DeSerializeFromStr("Test_Float", 7).GetValue());
		SPlayerPrefs.SetString("Player_Souls", "Player_Souls;99;99;1;1");
		PlayerPrefs.Save();
		Game.Boot(Game.Prefs, 2f);
		Assert.Contains("SoulsText: 0", Game.Screen());
	}
}
