/*
 * Shows a results panel while this object sits at x = 0.5, enabling its texts and copying the
 * finished time from TimerCount.MyScoreT, and hides them otherwise. Two invisible buttons play the
 * TelaVai animation and, after one second, either reveal Tela2 with its own animation or load the
 * main menu.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
[Serializable]
public class ShowMenu : MonoBehaviour
{
    public GUIText PPT1;
    public GUIText PPT2;
    public GUIText TimerMy;
    public GUITexture Tela2;
    public virtual void Update()
    {
        // The comparison is exact, so the panel counts as shown only when its animation leaves x
        // at precisely 0.5.
        if (transform.position.x == 0.5f)
        {
            PPT1.enabled = true;
            PPT2.enabled = true;
            TimerMy.enabled = true;
            TimerMy.text = TimerCount.MyScoreT;
        }
        else
        {
            PPT1.enabled = false;
            PPT2.enabled = false;
            TimerMy.enabled = false;
        }
    }

    public virtual void Start()
    {
        PPT1.enabled = false;
        PPT2.enabled = false;
        Tela2.enabled = false;
        TimerMy.enabled = false;
    }

    public virtual void OnGUI()
    {
        if (transform.position.x == 0.5f)
        {
            if (GUI.Button(new Rect(410, 51, 118, 30), string.Empty, GUIStyle.none))
            {
                animation.CrossFade("TelaVai");
                StartCoroutine_Auto(SubmitWEB());
            }

            if (GUI.Button(new Rect(247, 391, 126, 30), string.Empty, GUIStyle.none))
            {
                animation.CrossFade("TelaVai");
                StartCoroutine_Auto(BacktoMain());
            }
        }
    }

    public virtual System.Collections.IEnumerator SubmitWEB()
    {
        yield return new WaitForSeconds(1);
        Tela2.enabled = true;
        Tela2.animation.CrossFade("Tela2Coming");
    }

    public virtual System.Collections.IEnumerator BacktoMain()
    {
        yield return new WaitForSeconds(1);
        Application.LoadLevel("MainMenu");
    }

    public virtual void Main()
    {
    }
}
