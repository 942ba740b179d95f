using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the scripts, through the scenes as the example builds them.
public class JobTests {

	[Fact]
	public void TitleShowsItsBoxesAndPlayLoadsTheGame() {
		Engine.Begin(Scenes.Levels);
		Engine.Frame(null);
		Assert.Contains("Endless Infection", Engine.gui);
		Assert.Contains("Controls:\nWASD: move\nSpace: shoot\nR: reload", Engine.gui);
		Assert.Contains(Engine.gui, text => text.StartsWith("Created by"));
		Assert.Equal(0, Application.loadedLevel);
		Engine.Frame("Play");
		Assert.Equal(1, Application.loadedLevel);
	}
}
