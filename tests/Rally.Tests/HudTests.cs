using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HudTests
{
	[Fact]
	public void J18_LetterWheelStepsThroughThirtySixSignsAndWraps()
	{
		Host.Reset();
		var hud = new GameObject("HUD").AddComponent<ScreenHUD>();
		hud.HUDString = new int[10];
		hud.buttonT(0, 1);
		hud.buttonT(1, 0);
		hud.HUDString[2] = 35;
		hud.buttonT(2, 0);
		Assert.Equal(new[] { 35, 1, 0 }, hud.HUDString[..3]);
	}
}
