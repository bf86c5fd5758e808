/*
 * Drives the in-race heads-up display and the end-of-race score screens, all drawn with
 * immediate-mode GUI on each OnGUI pass. Other scripts push speed, gear, needle angle and player
 * name in through static fields, and call StartTimer and StopTimer. Start resets that shared
 * state, launches the layout refresher and the leaderboard download, then after short waits
 * activates the chosen car and spawns Counter3. HUDWindow selects which screen OnGUI draws, and
 * button presses move it between the race view, the top-ten list, score submission and pause.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class ScreenHUD : MonoBehaviour
{
    public Texture2D tx1;
    public Texture2D tx2;
    public Texture2D tx3;
    public Texture2D tx5;
    public Texture2D[] setas;
    public int[] HUDString;
    public string HUDString1;
    /// <summary>
    /// Start-sound handshake: StartTimer sets 1, OnGUI plays the attached audio once and moves it
    /// to 2, and Start sets it back to 0.
    /// </summary>
    [NonSerialized]
    public static int StartSom;
    public GameObject[] Carros;
    public Transform Counter3;
    [NonSerialized]
    public static bool beginCount;
    [NonSerialized]
    public static float startTime;
    private string timerText = "00:00:000";
    private float MyScore;
    public string highscore_url = "http://scores.example/Rally/sendscores.php";
    public string GameName = "RallyPista1";
    private string statusSubmit = "Your Name:";
    private string PointGUI;
    private string PointGUI2;
    private string BestGUI;
    private string BestGUI2;
    private WWW justdownload;
    private string GameTypeURL = "http://scores.example/rally/receivescores.php";
    public Texture2D tx4;
    private Rect rect;
    private Vector2 pivot;
    public GUISkin HUDGUI;
    [NonSerialized]
    public static int carSelected = 1;
    [NonSerialized]
    public static float angle1;
    [NonSerialized]
    public static int speed;
    [NonSerialized]
    public static string playerName = "Noname";
    [NonSerialized]
    public static string shift = "N";
    private Matrix4x4 GUIMatrixBPK;
    /// <summary>
    /// Screen selector read by OnGUI: 0 is the race HUD and needle, 1 the top-ten list, 2 score
    /// submission and 3 paused; 4 matches no branch and is set just before leaving for the main
    /// menu.
    /// </summary>
    [NonSerialized]
    public static int HUDWindow;
    public virtual void OnGUI()
    {
        GUI.skin = HUDGUI;
        if (HUDWindow == 0)
        {
            GUI.DrawTexture(new Rect(Screen.width - 230, Screen.height - 200, 216f, 201.3333f), tx1);
            GUI.Label(new Rect(Screen.width - 267, Screen.height - 85, 200, 200), speed.ToString());
            GUI.Label(new Rect(Screen.width - 242, Screen.height - 54, 200, 200), shift);
            GUI.DrawTexture(new Rect(Screen.width - 230, 13, 199, 69), tx2);
            GUI.DrawTexture(new Rect(15, 33, 187, 44), tx3);
            GUI.Label(new Rect(Screen.width - 256, 32, 199, 69), timerText);
            GUI.Box(new Rect(28, 38, 126, 25), BestGUI);
            GUI.Box(new Rect(43, 55, 126, 25), BestGUI2);
        }

        if (HUDWindow == 1)
        {
            GUI.DrawTexture(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 150, 600, 300), tx5);
            GUI.Box(new Rect(Screen.width / 2 - 135, Screen.height / 2 - 96, 100, 250), PointGUI);
            GUI.Box(new Rect(Screen.width / 2 + 71, Screen.height / 2 - 96, 100, 250), PointGUI2);
            GUI.Label(new Rect(Screen.width / 2 - 57, Screen.height / 2 - 168, 100, 60), "Top 10");
            // The checks are separate ifs in rising order, so pressing Next here also draws the
            // submission screen in this same pass.
            if (GUI.Button(new Rect(Screen.width / 2 - 55, Screen.height / 2 + 92, 120, 40), "Next"))
            {
                HUDWindow = 2;
            }
        }

        if (HUDWindow == 2)
        {
            GUI.DrawTexture(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 150, 600, 300), tx5);
            GUI.Label(new Rect(Screen.width / 2 - 57, Screen.height / 2 - 168, 100, 60), "Score");
            GUI.Box(new Rect(Screen.width / 2 - 98, Screen.height / 2 - 113, 400, 50), "Would you like to submit your score?");
            GUI.Label(new Rect(Screen.width / 2 - 328, Screen.height / 2 - 77, 400, 50), timerText);
            GUI.Box(new Rect(Screen.width / 2 - 28, Screen.height / 2 - 20, 400, 50), statusSubmit);
            playerName = GUI.TextField(new Rect(Screen.width / 2 - 73, Screen.height / 2 + 4, 150, 25), playerName, 10);
            // The field already caps input at 10 characters, and this strips anything but letters
            // and digits on each pass, so SubmitScores sends at most 10 alphanumerics.
            playerName = System.Text.RegularExpressions.Regex.Replace(playerName, "[^a-zA-Z0-9]", string.Empty);
            // The status text acts as a guard: while a request is in flight or after success,
            // clicks start no second upload; after an error the status reads "Error..." and the
            // button works again.
            if (GUI.Button(new Rect(Screen.width / 2 - 149, Screen.height / 2 + 92, 120, 40), "Submit") && (statusSubmit != "Submitting...") && (statusSubmit != "Submitted!"))
            {
                StartCoroutine_Auto(SubmitScores());
            }

            if (GUI.Button(new Rect(Screen.width / 2 + 23, Screen.height / 2 + 92, 120, 40), "Skip"))
            {
                HUDWindow = 4;
                Application.LoadLevel("MainMenu");
            }
        }

        if (HUDWindow == 3)
        {
            // Time scale is held at 0 on every pass while paused; since Time.time is scaled, the
            // race timer freezes too, and both buttons restore 1.
            Time.timeScale = 0;
            GUI.DrawTexture(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 150, 600, 300), tx5);
            GUI.Label(new Rect(Screen.width / 2 - 57, Screen.height / 2 - 168, 100, 60), "Paused");
            GUI.Label(new Rect(Screen.width / 2 - 310, Screen.height / 2 - 30, 400, 50), "Game Paused");
            if (GUI.Button(new Rect(Screen.width / 2 - 149, Screen.height / 2 + 92, 120, 40), "Resume"))
            {
                HUDWindow = 0;
                Time.timeScale = 1;
            }

            if (GUI.Button(new Rect(Screen.width / 2 + 23, Screen.height / 2 + 92, 120, 40), "Exit"))
            {
                HUDWindow = 4;
                Application.LoadLevel("MainMenu");
                Time.timeScale = 1;
            }
        }

        // Elapsed seconds since StartTimer become MyScore and a mm:ss:fff string; for t = 65.5,
        // minutes is 1, seconds 5 and fraction 500, giving "01:05:500".
        if (beginCount)
        {
            float t = Time.time - startTime;
            MyScore = t;
            int seconds = (int)Mathf.Floor(t % 60);
            int minutes = (int)Mathf.Floor(t / 60);
            int fraction = (int)(t * 1000 % 1000);
            timerText = System.String.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, fraction);
        }

        if (HUDWindow == 0)
        {
            // The matrix is saved and restored so that only the needle texture turns, by angle1
            // minus 60 degrees about the dial centre.
            GUIMatrixBPK = GUI.matrix;
            GUIUtility.RotateAroundPivot(angle1 - 60, pivot);
            GUI.DrawTexture(rect, tx4);
            GUI.matrix = GUIMatrixBPK;
        }

        if (StartSom == 1)
        {
            audio.Play();
            StartSom = 2;
        }
    }

    public virtual System.Collections.IEnumerator Start()
    {
        // Static fields survive scene loads, so the timer, status and screen are reset before
        // anything else runs.
        beginCount = false;
        startTime = 0;
        timerText = "00:00:000";
        audio.Stop();
        StartCoroutine_Auto(UpdateSettings());
        StartCoroutine_Auto(GetScoresWeb());
        statusSubmit = "Nick Name:";
        HUDWindow = 0;
        yield return new WaitForSeconds(0.5f);
        // carSelected is 1-based, so a value of 1 activates Carros[0].
        Carros[carSelected - 1].SetActiveRecursively(true);
        yield return new WaitForSeconds(1);
        Instantiate(Counter3);
        StartSom = 0;
    }

    public virtual System.Collections.IEnumerator UpdateSettings()
    {
        while (true)
        {
            // Recomputed every 3 seconds so the needle rect and its centre pivot follow screen
            // size; the first pass runs as soon as Start launches it.
            rect = new Rect(Screen.width - 220, Screen.height - 188, 180, 180);
            pivot = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
            yield return new WaitForSeconds(3);
        }
    }

    public static void StopTimer()
    {
        beginCount = false;
    }

    public static void StartTimer()
    {
        startTime = Time.time;
        beginCount = true;
        StartSom = 1;
    }

    public virtual System.Collections.IEnumerator GetScoresWeb()
    {
        justdownload = new WWW(GameTypeURL + "?game=" + GameName);
        yield return justdownload;
        if (!String.IsNullOrEmpty(justdownload.error))
        {
            print("Error downloading: " + justdownload.error);
            yield break;
        }

        string scores = justdownload.text;
        // The response is read as colon-separated name and time pairs, for example
        // "Ann:65.5:Bob:70".
        string[] entries = scores.Split(':');
        int place = 1;
        // The bound drops an unpaired trailing entry and stops after 20 entries, which is ten
        // places; in the example, i = 0 adds "1. Ann" and i = 1 adds "01:05:500".
        for (var i = 0; i < 20 && i < entries.Length - entries.Length % 2; i++)
        {
            if (i % 2 == 0)
            {
                // PointGUI starts null, which string concatenation treats as empty, so the first
                // place begins the list.
                PointGUI = PointGUI + place + ". " + entries[i] + "\n";
                if (place == 1)
                {
                    BestGUI = entries[i];
                }
            }
            else
            {
                float time = UnityBuiltins.parseFloat(entries[i]);
                int seconds = (int)Mathf.Floor(time % 60);
                int minutes = (int)Mathf.Floor(time / 60);
                int fraction = (int)(time * 1000 % 1000);
                PointGUI2 = PointGUI2 + String.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, fraction) + "\n";
                // The first time becomes the best-time label, trailing newline included.
                if (i == 1)
                {
                    BestGUI2 = PointGUI2;
                }

                place++;
            }
        }
    }

    public virtual System.Collections.IEnumerator SubmitScores()
    {
        string TimerScore = MyScore.ToString();
        statusSubmit = "Submitting...";
        WWWForm form = new WWWForm();
        form.AddField("game", GameName);
        form.AddField("playername", playerName);
        form.AddField("time", TimerScore);
        WWW download = new WWW(highscore_url, form);
        yield return download;
        // On failure the window stays open with an error status so the player can retry.
        if (!String.IsNullOrEmpty(download.error))
        {
            statusSubmit = "Error...";
            yield break;
        }

        statusSubmit = "Submitted!";
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Cycles HUDString[a] through 0 to 35 with wraparound: upDown 0 steps up (35 becomes 0), 1
    /// steps down (0 becomes 35), and any other value changes nothing.
    /// </summary>
    public virtual void buttonT(int a, int upDown)
    {
        if (upDown == 0)
        {
            if (HUDString[a] < 35)
            {
                HUDString[a] = HUDString[a] + 1;
            }
            else
            {
                HUDString[a] = 0;
            }
        }

        if (upDown == 1)
        {
            if (HUDString[a] > 0)
            {
                HUDString[a] = HUDString[a] - 1;
            }
            else
            {
                HUDString[a] = 35;
            }
        }
    }

    public virtual void Main()
    {
    }
}
