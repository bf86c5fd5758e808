using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class ScoreTests
{
	[Fact]
	public void FinishShowsTheTopTenThenSubmitsTheNamedTime()
	{
		using var server = new Server();
		// Only the RallyPista1 rows count for this track. Before the finish just the fastest, ann,
		// is drawn: 65.25 s shows as 01:05:250 (1 min, 5 s, 250 ms).
		ScoreServer.scores.Add(("RallyPista1", "bob", "80.5"));
		ScoreServer.scores.Add(("RallyPista2", "cid", "10"));
		ScoreServer.scores.Add(("RallyPista1", "ann", "65.25"));
		Race();
		// Fewer than ten pairs, for the game and (ScoresFromInternet, the same download unasked) for all games.
		var all = Get<ScreenHUD>().gameObject.AddComponent<ScoresFromInternet>();
		all.StartCoroutine_Auto(all.GetScoresWeb());
		Do("wait 0.02");
		Assert.DoesNotContain(Host.log, line => line.StartsWith("exception"));
		Assert.Equal(new[] { "ann", "01:05:250\n" }, Drawn("Box"));
		var car = Get<PlayerCar_Script>();
		// Finishing takes control away and raises the engine pitch, which settles back to 1 within
		// 1 s. The window then lists ann before bob (80.5 s shows as 01:20:500).
		Do("axis Vertical 1", "speed 25", "touch FinishTrigger");
		Assert.False(PlayerCar_Script.controlable);
		Assert.InRange(car.audio.pitch, 1.01f, 2.5f);
		string time = HudTime();
		Do("wait 1");
		Assert.Equal(1, car.audio.pitch, 2);
		Assert.Equal(1, ScreenHUD.HUDWindow);
		Assert.Contains("1. ann\n2. bob\n", Drawn("Box"));
		Assert.Contains("01:05:250\n01:20:500\n", Drawn("Box"));
		// The typed name keeps only letters and stops at seven: "ab-c d!efghijkl" becomes
		// "abcdefg".
		Do("click 300 330", "type ab-c d!efghijkl", "wait 0.02");
		Assert.Equal("abcdefg", ScreenHUD.playerName);
		Assert.Contains(time, Drawn("Label"));
		Do("click 200 330", "wait 0.02");
		var sent = ScoreServer.scores.Last();
		Assert.Equal(("RallyPista1", "abcdefg"), (sent.game, sent.name));
		// The race lasted about half a second, so the time sent is between 0.4 and 0.6.
		Assert.InRange(float.Parse(sent.time, CultureInfo.InvariantCulture), 0.4f, 0.6f);
		Assert.Equal("level MainMenu", Host.log.Last());
	}

	[Fact]
	public void WithoutTheServerSubmitSaysErrorAndSkipStillLeaves()
	{
		Race();
		// With no server, submit shows "Error..." and stays on the screen, and skip at (350, 330)
		// still loads the menu.
		Do("touch FinishTrigger", "wait 0.1", "click 300 330", "click 200 330", "wait 0.02");
		Assert.Contains("Error...", Drawn("Box"));
		Assert.DoesNotContain("level MainMenu", Host.log);
		Do("click 350 330");
		Assert.Equal("level MainMenu", Host.log.Last());
	}

	[Fact]
	public void OlderEndMenuShowsTheTimeThenSubmitOrBack()
	{
		Load("pista1");
		var menu = Get<ShowMenu>();
		TimerCount.MyScoreT = "01:02:003";
		Do("wait 0.02");
		Assert.True(menu.PPT1.enabled && menu.PPT2.enabled);
		Assert.Equal("01:02:003", menu.TimerMy.text);
		// The click at (450, 60) plays TelaVai, and Tela2 turns on between 0.98 and 1.0 s later.
		Do("click 450 60");
		Assert.Equal("animation TelaVai", Host.log.Last());
		Do("wait 0.98");
		Assert.False(menu.Tela2.enabled);
		Do("wait 0.02");
		Assert.True(menu.Tela2.enabled);
		Assert.Equal("animation Tela2Coming", Host.log.Last());
		Do("click 300 400", "wait 1");
		Assert.Equal("level MainMenu", Host.log.Last());

		Load("pista1");
		menu = Get<ShowMenu>();
		// With the menu object at the origin, the same click shows nothing: PPT1 stays off and no
		// animation runs.
		menu.transform.position = new Vector3(0, 0, 0);
		Do("click 450 60");
		Assert.False(menu.PPT1.enabled);
		Assert.DoesNotContain("animation TelaVai", Host.log);
	}

	[Fact]
	public void OlderSubmitPanelSendsTheCountersTime()
	{
		using var server = new Server();
		Load("pista1");
		TimerCount.MyScore = 42.5f;
		// "Al_1 Bo" is sent as "Al1Bo": digits are kept, the underscore and the space are dropped,
		// and 42.5 is sent as written.
		Do("type Al_1 Bo", "click 390 370", "wait 0.02");
		Assert.Equal(("RallyPista1", "Al1Bo", "42.5"), ScoreServer.scores.Single());
		Assert.Equal("level MainMenu", Host.log.Last());
	}
}
