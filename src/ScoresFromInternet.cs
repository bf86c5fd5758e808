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
		justdownload = new WWW(GameTypeURL);
		yield return justdownload;
		if (!string.IsNullOrEmpty(justdownload.error))
		{
			print(RuntimeServices.op_Addition("Error downloading: ", justdownload.error));
			yield break;
		}
		string text = justdownload.text;
		string[] array = text.Split(new string[1] { ":" }, StringSplitOptions.None);
		int num = 1;
		int num2 = 0;
		// Reads up to ten name:time pairs from a colon-separated reply.
		for (num2 = 0; num2 < 20 && num2 < array.Length - array.Length % 2; num2++)
		{
			if (num2 % 2 == 0)
			{
				PointGUI = RuntimeServices.op_Addition(
					PointGUI,
					RuntimeServices.op_Addition(
						RuntimeServices.op_Addition(
							RuntimeServices.op_Addition(num.ToString(), ". "),
							array[num2]),
						"\n"));
				if (num == 1)
				{
					BestGUI = array[num2];
				}
			}
			else
			{
				float num3 = UnityBuiltins.parseFloat(array[num2]);
				// A time of 125.37 s becomes 02:05:370.
				int num4 = (int) Mathf.Floor(num3 % 60);
				int num5 = (int) Mathf.Floor(num3 / 60);
				int num6 = (int) (num3 * 1000 % 1000);
				PointGUI2 = RuntimeServices.op_Addition(
					PointGUI2,
					RuntimeServices.op_Addition(
						string.Format(
							"{0:00}:{1:00}:{2:000}",
							num5,
							num4,
							num6),
						"\n"));
				if (num2 == 1)
				{
					// BestGUI2 is set once, after the first entry is appended, so it holds only
					// the best time.
					BestGUI2 = PointGUI2;
				}
				num++;
			}
		}
	}
}
