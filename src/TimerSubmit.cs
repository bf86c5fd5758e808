/*
 * Shows a name field and an invisible submit button while SubmitVisible is set, and posts the game
 * name, player name and TimerCount.MyScore as a form to highscore_url.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Text.RegularExpressions;
[Serializable]
public class TimerSubmit : MonoBehaviour
{
    public string highscore_url = "http://scores.example/Rally/sendscores.php";
    public string playerName = "Noname";
    public bool SubmitVisible;
    public string GameName = "RallyPista1";
    private string statusSubmit = string.Empty;
    public virtual void OnGUI()
    {
        if (SubmitVisible)
        {
            playerName = GUI.TextField(new Rect(205, 259, 200, 20), playerName, 10);
            // Input is capped at 10 characters and stripped to letters and digits on each pass.
            playerName = System.Text.RegularExpressions.Regex.Replace(playerName, "[^a-zA-Z0-9]", string.Empty);
            if (GUI.Button(new Rect(219, 337, 183, 38), string.Empty, GUIStyle.none))
            {
                StartCoroutine_Auto(SubmitScores());
            }
        }
    }

    public virtual System.Collections.IEnumerator SubmitScores()
    {
        // Hiding the form for the length of the request blocks repeat clicks; an error shows it
        // again for a retry, while success stores the server reply and loads the main menu.
        SubmitVisible = false;
        string TimerScore = TimerCount.MyScore.ToString();
        statusSubmit = "Submitting...";
        WWWForm form = new WWWForm();
        form.AddField("game", GameName);
        form.AddField("playername", playerName);
        form.AddField("time", TimerScore);
        WWW download = new WWW(highscore_url, form);
        yield return download;
        if (!String.IsNullOrEmpty(download.error))
        {
            statusSubmit = "Error submitting...";
            SubmitVisible = true;
            yield break;
        }

        statusSubmit = download.text;
        Application.LoadLevel("MainMenu");
    }

    public virtual void Main()
    {
    }
}
