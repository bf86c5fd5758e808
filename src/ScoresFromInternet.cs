/*
 * Downloads a leaderboard of colon-separated name and time pairs from GameTypeURL. It builds
 * PointGUI with numbered names, PointGUI2 with formatted times, and BestGUI/BestGUI2 with the
 * first entry. GetScoresWeb must run as a coroutine because it yields on the WWW request. On error
 * it prints the message and leaves all strings unchanged.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ScoresFromInternet : MonoBehaviour
{
	private string PointGUI;

	private string PointGUI2;

	private string BestGUI;

	private string BestGUI2;

	private WWW justdownload;

	private string GameTypeURL;

	public ScoresFromInternet()
	{
		GameTypeURL = "http://www.rally-scores.example/rally/receivescores.php";
	}

	public virtual IEnumerator GetScoresWeb()
	{
		// Results are appended onto the existing field values, and nothing clears them first.
		justdownload = new WWW(GameTypeURL);
		yield return justdownload;
		if (!string.IsNullOrEmpty(justdownload.error))
		{
			print(RuntimeServices.op_Addition("Error downloading: ", justdownload.error));
			yield break;
		}
		string scores = justdownload.text;
		string[] entries = scores.Split(':');
		// Numbers each name. It advances only after that name's time is read.
		int place = 1;
		// Reads up to ten name:time pairs from a colon-separated reply.
		for (int i = 0; i < 20 && i < entries.Length - entries.Length % 2; i++)
		{
			// Even indices are names and odd indices are times. With five entries the trailing
			// unpaired name is dropped, leaving four used.
			if (i % 2 == 0)
			{
				PointGUI = RuntimeServices.op_Addition(
					PointGUI,
					RuntimeServices.op_Addition(
						RuntimeServices.op_Addition(
							RuntimeServices.op_Addition(place.ToString(), ". "),
							entries[i]),
						"\n"));
				if (place == 1)
				{
					BestGUI = entries[i];
				}
			}
			else
			{
				float time = UnityBuiltins.parseFloat(entries[i]);
				// A time of 125.37 s becomes 02:05:370.
				int seconds = (int) Mathf.Floor(time % 60);
				int minutes = (int) Mathf.Floor(time / 60);
				int fraction = (int) (time * 1000 % 1000);
				PointGUI2 = RuntimeServices.op_Addition(
					PointGUI2,
					RuntimeServices.op_Addition(
						string.Format(
							"{0:00}:{1:00}:{2:000}",
							minutes,
							seconds,
							fraction),
						"\n"));
				// At the first time, PointGUI2 holds just that line plus a newline, and that
				// becomes the best time.
				if (i == 1)
				{
					BestGUI2 = PointGUI2;
				}
				place++;
			}
		}
	}
}
