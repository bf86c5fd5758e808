/*
 * Track picker: each of three invisible buttons at fixed pixel areas shows the LoadingSC texture
 * and loads scene pista1, pista2 or pista3.
 */
using System;
using UnityEngine;
[Serializable]
public class TrackSelect : MonoBehaviour
{
    public GUITexture LoadingSC;
    public virtual void Start()
    {
        // Hidden at start so it appears only once a track is chosen.
        LoadingSC.enabled = false;
    }

    public virtual void OnGUI()
    {
        if (GUI.Button(new Rect(25, 24, 213, 183), string.Empty, GUIStyle.none))
        {
            LoadingSC.enabled = true;
            Application.LoadLevel("pista1");
        }

        if (GUI.Button(new Rect(300, 46, 246, 183), string.Empty, GUIStyle.none))
        {
            LoadingSC.enabled = true;
            Application.LoadLevel("pista2");
        }

        if (GUI.Button(new Rect(99, 216, 213, 183), string.Empty, GUIStyle.none))
        {
            LoadingSC.enabled = true;
            Application.LoadLevel("pista3");
        }
    }

    public virtual void Main()
    {
    }
}
