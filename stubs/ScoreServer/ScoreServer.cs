// Stand-in for the game's score server (sendscores.php and receivescores.php on the hosts that the scripts name):
// a game's server is not rebuilt. It keeps the scores in memory and answers on the port given, for any host name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public static class ScoreServer
{
	public static readonly List<(string game, string name, string time)> scores = new List<(string, string, string)>();

	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]));
		Console.WriteLine("score server on port " + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add($"http://*:{port}/");
		listener.Start();
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				var context = await listener.GetContextAsync();
				try
				{
					Answer(context, Reply(context.Request));
				}
				catch (Exception e)
				{
					context.Response.StatusCode = 400;
					Answer(context, e.Message);
				}
			}
		});
		return listener;
	}

	static float Seconds(string time) => float.Parse(time, CultureInfo.InvariantCulture);

	/// <summary>POST .../sendscores.php stores a score; GET .../receivescores.php[?game=G] gives the ten best.</summary>
	static string Reply(HttpListenerRequest request)
	{
		var path = request.Url.AbsolutePath.ToLowerInvariant();
		if (path.EndsWith("/sendscores.php") && request.HttpMethod == "POST")
		{
			var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
			Seconds(form["time"]);
			lock (scores)
				scores.Add((form["game"], form["playername"], form["time"]));
			return "ok";
		}
		if (!path.EndsWith("/receivescores.php"))
			throw new FileNotFoundException("no " + path);
		var game = request.QueryString["game"];
		lock (scores)
			return string.Join(":", scores.Where(s => game == null || s.game == game).OrderBy(s => Seconds(s.time))
				.Take(10).SelectMany(s => new[] { s.name, s.time }));
	}

	static void Answer(HttpListenerContext context, string text)
	{
		context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(text));
		context.Response.Close();
	}
}
