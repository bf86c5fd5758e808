/*
 * Checks the main menu and the track selection screen by loading each level and feeding it keys,
 * clicks, pointer moves and waits through Game.Do. Each test then reads the menu script's fields,
 * the draws recorded for the frame and the log of sounds and level loads. The timings are checked
 * from both sides: a wait just short of the expected moment asserts that nothing has happened yet,
 * and the next short wait asserts that it has.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
	[Fact]
	public void TitleThenCarChoiceThenPosterAndBack()
	{
		Load("MainMenu");
		var menu = Get<CameraPos>();
		// From the title, return moves to position 2 and plays the start sound. Left at 2 stays at
		// 2, and three rights stop at 4, so positions 2 to 4 are the car choices.
		Do("key return");
		Assert.Equal(2, menu.Posicao);
		Assert.Equal("sound start", Host.log.Last());
		Do("key left");
		Assert.Equal(2, menu.Posicao);
		Do("key right", "key right", "key right");
		Assert.Equal(4, menu.Posicao);
		// The choice takes effect between 0.9 and 1.1 s after return. Position 4 gives car 3 (Load
		// had set 1) and the poster light. Down then steps back to 4, and down again to 0.
		Do("key return", "wait 0.9");
		Assert.Equal(4, menu.Posicao);
		Do("wait 0.2");
		Assert.Equal(3, ScreenHUD.carSelected);
		Assert.Equal(5, menu.Posicao);
		Assert.True(menu.PosterLight.enabled);
		Do("wait 5", "key down");
		Assert.Equal(4, menu.Posicao);
		Do("key down");
		Assert.Equal(0, menu.Posicao);
	}

	[Fact]
	public void InstructionsCreditsAndQuality()
	{
		Load("MainMenu");
		var menu = Get<CameraPos>();
		// Clicks at x = 10 open the instructions (y 385) or the credits (y 350) as a full 600×450
		// texture, and y 420 closes the window again.
		Do("click 10 385");
		Assert.Equal(1, menu.HUDWindow);
		Assert.Contains(new Draw("Texture", new Rect(0, 0, 600, 450), "Instructions", 0), Host.draws);
		Do("click 10 420");
		Assert.Equal(0, menu.HUDWindow);
		Do("click 10 350");
		Assert.Contains(new Draw("Texture", new Rect(0, 0, 600, 450), "Credits", 0), Host.draws);
		// The waits let the menu draw again before Drawn reads the button labels. Each click on
		// the quality button swaps Fastest and Fast.
		Do("click 500 420", "wait 0.02");
		Assert.Equal(0, menu.HUDWindow);
		Assert.Contains("Quality: Fastest", Drawn("Button"));
		Do("click 10 420", "wait 0.02");
		Assert.Contains("Quality: Fast", Drawn("Button"));
		Do("click 10 420", "wait 0.02");
		Assert.Contains("Quality: Fastest", Drawn("Button"));
	}

	[Fact]
	public void HoveredButtonClickedLoadsItsLevelTwoSecondsLater()
	{
		Load("MainMenu");
		var menu = Get<CameraPos>();
		Do("key return", "key return", "wait 5", "point 300 225", "wait 0.1");
		Assert.True(Find("TrackSelect").GetComponent<Renderer>().enabled);
		Assert.Equal("sound move", Host.log.Last());
		// The level starts between 1.9 and 2.0 s after the click on the highlighted button, and
		// the menu is back at position 0 before that.
		Do("click 300 225", "key return", "wait 1.9");
		Assert.Equal(0, menu.Posicao);
		Assert.DoesNotContain("level TrackSelect", Host.log);
		Do("wait 0.1");
		Assert.Contains("level TrackSelect", Host.log);
	}

	[Fact]
	public void TrackPictureShowsLoadingAndLoadsItsTrack()
	{
		Load("TrackSelect");
		// The click draws the loading texture and requests pista2 in the same step, with no delay.
		Do("click 400 100");
		Assert.Contains("LoadingSC", Drawn("GUITexture"));
		Assert.Equal("level pista2", Host.log.Last());
	}

	[Fact]
	public void BackPlaysItsSoundThenLoadsTheMenu()
	{
		Load("TrackSelect");
		Do("click 350 400");
		Assert.Equal("sound button", Host.log.Last());
		// The menu loads between 0.3 and 0.4 s after the button sound.
		Do("wait 0.3");
		Assert.DoesNotContain("level MainMenu", Host.log);
		Do("wait 0.1");
		Assert.Contains("level MainMenu", Host.log);
	}
}
