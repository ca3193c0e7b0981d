using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class PickupTests
{
	readonly ITestOutputHelper o;
	public PickupTests(ITestOutputHelper o) { this.o = o; }

	static string Player(int level)
	{
		string dir = Game.NewFolder();
		Directory.CreateDirectory(dir);
		Application.SetPaths(null, dir);
		new IntEnc(level).SerializeStr("Player_Level");
		foreach (string k in new[] { "KarnelSd", "InroDone", "IntroSuperDone", "Tut_1", "Tut_2", "Tut_3" })
			PlayerPrefs.SetInt(k, 1);
		PlayerPrefs.Save();
		return dir;
	}

	string St()
	{
		Core_CharacterControllerSc cc = Game.Get<Core_CharacterControllerSc>("CharacterController");
		Core_SesStatControlSc sc = Game.Get<Core_SesStatControlSc>("SceneControl");
		Core_PickUpMasterSc pm = Object.FindObjectOfType<Core_PickUpMasterSc>();
		return "t=" + Time.time + " boost=" + cc.Boost + " abt=" + cc.ActiveBoostTime + " dead=" + cc.Dead + " souls=" + sc.Souls + " gems=" + sc.Cur_Gems + " sh=" + cc.Boost_Shield + " mag=" + cc.Boost_Magnet + " run=" + cc.Boost_InviRun + " powers=" + string.Join(",", cc.ActiveBoostPowers) + " pm=" + (pm != null) + " canmorf=" + cc.CanMorf;
	}

	[Fact]
	public void Scratch()
	{
		Game.Boot(Player(12), 3f);
		Game.Do("tap StartBtn", "wait 2");
		for (int i = 0; i < 25; i++)
		{
			Game.Do("key 2", "wait 4");
			o.WriteLine(St());
			if (i == 10) { Game.Do("tap MorphBtn"); o.WriteLine("TAP " + St()); }
		}
		o.WriteLine(Game.Log.Length > 3000 ? Game.Log.Substring(Game.Log.Length - 3000) : Game.Log);
	}
}
