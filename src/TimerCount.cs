/*
 * Runs the pre-race countdown and a local race timer. Update tracks whole seconds since Start; at
 * second 5 it ends the countdown, starts the ScreenHUD timer and sets
 * PlayerCar_Script.controlable. While secondsCC is below 5, OnGUI shows one countdown frame and
 * beeps once per second, and it formats elapsed time into textTime and MyScoreT.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
[Serializable]
public class TimerCount : MonoBehaviour
{
    private object CCTime;
    public GUIText textTime;
    private bool beginCount;
    private bool countSTT = true;
    private int minutes = 0;
    [NonSerialized]
    public static float startTime;
    [NonSerialized]
    public static float MyScore;
    [NonSerialized]
    public static string MyScoreT;
    public Texture2D textureGO;
    private int secondsCC;
    public AudioClip[] SoundsBip;
    private int bipS;
    public virtual void Start()
    {
        CCTime = Time.time;
        beginCount = false;
        countSTT = true;
        minutes = 0;
        bipS = 1;
    }

    public virtual void Update()
    {
        if (countSTT)
        {
            object t = RuntimeServices.InvokeBinaryOperator("op_Subtraction", Time.time, CCTime);
            // Elapsed seconds since Start modulo 60, as an int, computed through the Boo runtime
            // because CCTime is typed object.
            secondsCC = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Modulus", t, 60));
            if (secondsCC == 4)
            {
                // This repeats every frame during second 4, so startTime ends up at the last such
                // frame.
                StartTimer();
            }
            else
            {
                if (secondsCC == 5)
                {
                    countSTT = false;
                    ScreenHUD.StartTimer();
                    PlayerCar_Script.controlable = true;
                }
            }
        }
    }

    public virtual void StartTimer()
    {
        startTime = Time.time;
        beginCount = true;
    }

    public virtual void StopTimer()
    {
        beginCount = false;
    }

    public virtual void OnGUI()
    {
        if (beginCount)
        {
            float t = Time.time - startTime;
            MyScore = t;
            int seconds = (int)Mathf.Floor(t % 60);
            int minutes = (int)Mathf.Floor(t / 60);
            int fraction = (int)(t * 1000 % 1000);
            textTime.text = System.String.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, fraction);
            MyScoreT = textTime.text;
        }

        if (secondsCC < 5)
        {
            GUI.BeginGroup(new Rect(180, 130, 256, 128));
            // The 1024-wide strip holds four 256-pixel frames seen through a 256-wide group:
            // secondsCC 1 shows the first frame, 2 the second at offset -256, and 0 places the
            // strip off to the right so nothing shows.
            GUI.DrawTexture(new Rect(256 * -(secondsCC - 1), 0, 1024, 128), textureGO);
            GUI.EndGroup();
            // bipS trails secondsCC so each second beeps once; second 4 uses the second clip.
            if (bipS == secondsCC)
            {
                if (bipS == 4)
                {
                    audio.clip = SoundsBip[1];
                }
                else
                {
                    audio.clip = SoundsBip[0];
                }

                audio.Play();
                bipS = secondsCC + 1;
            }
        }
    }

    public virtual void Main()
    {
    }
}
