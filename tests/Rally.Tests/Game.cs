using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the levels that player/ builds and drives them with the player's own commands.</summary>
static class Game
{
	// The scripts name fixed score hosts: every request goes to a port of this machine, where nothing listens
	// unless a test starts the stand-in score server.
	internal static readonly IWebProxy nowhere = Proxy(FreePort());

	static Game() => HttpClient.DefaultProxy = nowhere;

	internal static IWebProxy Proxy(int port) => new WebProxy("http://127.0.0.1:" + port);

	internal static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	public static void Load(string level)
	{
		Host.Reset();
		Host.builder = Levels.Build;
		ScreenHUD.carSelected = 1;
		Application.LoadLevel(level);
		Host.Frame();
	}

	/// <summary>A race level past its countdown.</summary>
	public static void Race()
	{
		Load("pista1");
		Do("wait 7");
	}

	public static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Assert.Null(Commands.Run(command));
	}

	public static T Get<T>() where T : Component => Host.scene.Select(g => g.GetComponent<T>()).First(c => c);

	public static GameObject Find(string name) => Host.scene.Single(g => g.name == name && g.active);

	public static IEnumerable<string> Drawn(string kind) => Host.draws.Where(d => d.kind == kind).Select(d => d.text);

	public static string HudTime() => Host.draws.Single(d => d.kind == "Label" && d.rect.y == 32).text;
}

/// <summary>The stand-in score server on a free port, with the scripts' requests pointed at it.</summary>
sealed class Server : IDisposable
{
	readonly HttpListener listener;

	public Server()
	{
		int port = Game.FreePort();
		listener = ScoreServer.Start(port);
		ScoreServer.scores.Clear();
		HttpClient.DefaultProxy = Game.Proxy(port);
	}

	public void Dispose()
	{
		listener.Stop();
		HttpClient.DefaultProxy = Game.nowhere;
	}
}
