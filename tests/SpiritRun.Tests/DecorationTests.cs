using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class DecorationTests
{
	readonly ITestOutputHelper o;
	public DecorationTests(ITestOutputHelper o) { this.o = o; }

	static string Veteran()
	{
		string dir = Game.NewFolder();
		Directory.CreateDirectory(dir);
		Application.SetPaths(null, dir);
		foreach (string k in new[] { "InroDone", "IntroSuperDone", "Tut_1", "Tut_2", "Tut_3" })
			PlayerPrefs.SetInt(k, 1);
		PlayerPrefs.Save();
		return dir;
	}

	[Fact]
	public void Scratch()
	{
		var sw = System.Diagnostics.Stopwatch.StartNew();
		Game.Boot(Veteran(), 5f);
		Game.Do("tap StartBtn", "wait 2");
		Core_CharacterSubSc cs = Game.Get<Core_CharacterSubSc>("CharacterSubController");
		Core_CharacterControllerSc cc = Game.Get<Core_CharacterControllerSc>("CharacterController");
		Material sky = RenderSettings.skybox;
		Vector3 sh = cs.ShadowCasterPos;
		for (int i = 0; i < 60; i++)
		{
			Game.Do("key 2", "wait 3");
			if (RenderSettings.skybox != sky || cs.ShadowCasterPos != sh)
			{
				o.WriteLine(i + ": sky " + (RenderSettings.skybox == null ? "null" : RenderSettings.skybox.name) + " fog " + RenderSettings.fogColor + " shadow " + cs.ShadowCasterPos + " heat " + cs.HeatCasterPos + " biome " + Game.Get<Core_SesStatControlSc>("SceneControl").CurrentBiome + " dist " + Game.Get<Core_SesStatControlSc>("SceneControl").Distance + " dead " + cc.Dead + " t " + Time.time);
				sky = RenderSettings.skybox; sh = cs.ShadowCasterPos;
			}
		}
		o.WriteLine("dead " + cc.Dead + " wall " + sw.ElapsedMilliseconds);
		foreach (string l in Game.Log.Split('\n')) if (l.Contains("EXCEPTION") || l.Contains("ERROR") || l.Contains("Dead")) o.WriteLine(l);
	}
}
