using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ChallengeTests
{
	readonly ITestOutputHelper o;
	public ChallengeTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Scratch()
	{
		string p = Game.NewFolder();
		System.IO.Directory.CreateDirectory(p);
		System.IO.File.Copy("/tmp/h9-prefs-lvl2/playerprefs.txt", p + "/playerprefs.txt");
		Game.Boot(p, 10);
		Game.Do("tap Btn_CharMenu", "wait 3");
		foreach (var d in UnityEngine.Object.FindObjectsOfType<Menu_ObjectiveDisplaySc>())
			o.WriteLine(d.name + " " + d.transform.parent.name + " skip=" + (d.skipBtnPopUp == null) + " " + ((object)d.skipBtnPopUp == null) + " btn=" + d.SkipBtn + " " + d.taskIDRef);
		Game.Do("tap MenuUI/LevelIndi/Rituals/Objective3/SkipObjectiveBtn(Clone)/Btn");
		Game.Do("wait 2", "screen", "tap Btn_1", "wait 3", "screen");
		o.WriteLine(Game.Log.Substring(Math.Max(0, Game.Log.Length - 6000)));
	}
}
