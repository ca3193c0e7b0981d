using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests
{
	[Fact]
	public void GameBootsToTheMainMenu()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "spiritrun-test-" + Path.GetRandomFileName());
		Program.Start(prefs);
		PlayerLoop.Run(20f);
		Assert.NotNull(GameObject.Find("MenuControl"));
	}
}
