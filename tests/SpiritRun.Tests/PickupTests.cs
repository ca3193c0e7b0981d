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
		int birds = 0, fly = 0, shards = 0;
		foreach (BirdSc b in Object.FindObjectsOfType<BirdSc>()) { birds++; if (!b.collider.enabled) fly++; }
		foreach (Core_SoulShardSc b in Object.FindObjectsOfType<Core_SoulShardSc>()) shards++;
		var cd = Singleton<ChallengeController>.Instance.challengeData;
		return "t=" + Time.time + " boost=" + cc.Boost + " abt=" + cc.ActiveBoostTime + " dead=" + cc.Dead + " souls=" + sc.Souls + " magsouls=" + sc.MagnetSouls + " gems=" + sc.Cur_Gems + " sh=" + cc.Boost_Shield + " mag=" + cc.Boost_Magnet + " run=" + cc.Boost_InviRun + " pm=" + (pm != null) + " birds=" + birds + "/" + fly + " shards=" + shards + " cdPick=" + cd.collectPickUps + " cdShard=" + cd.gatherShards;
	}

	[Fact]
	public void Scratch()
	{
		Game.Boot(Player(16), 3f);
		Game.Get<Core_CharacterControllerSc>("CharacterController").AutoTurn = true;
		Game.Do("tap StartBtn", "wait 2");
		Core_CoinControlSc coins = Game.Get<Core_CoinControlSc>("CoinControl");
		Core_PickUpMasterSc pm = coins.PickUpM;
		for (int m = 0; m < 5; m++)
		{
			o.WriteLine("spawn " + m + " " + pm.PrepereSpawn(m) + " " + St());
			coins.PickUpPending = true;
			int n = 0;
			while (coins.PickUpPending || pm.gameObject.activeSelf) { Game.Do("wait 0.25"); n++; if (n > 200) break; }
			o.WriteLine("taken after " + n * 0.25f + " " + St());
		}
		foreach (string l in Game.Log.Split('\n')) if (!l.StartsWith("> ") && !l.Contains("AndroidJava") && !l.StartsWith("   at")) o.WriteLine("LOG " + l);
	}
}
