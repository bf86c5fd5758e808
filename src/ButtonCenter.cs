/*
 * Draws a single Back button that plays a click sound and then loads the MainMenu scene.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ButtonCenter : MonoBehaviour
{
	public GUISkin s1;

	public AudioClip BtSounds;

	public virtual void OnGUI()
	{
		GUI.skin = s1;
		if (GUI.Button(new Rect(220, 365, 158, 55), "     Back"))
		{
			audio.PlayOneShot(BtSounds);
			StartCoroutine_Auto(LoadFase("MainMenu"));
		}
	}

	/// <summary>
	/// Loads the named scene 0.4 s after it starts, which leaves time for the PlayOneShot click to
	/// sound.
	/// </summary>
	public virtual IEnumerator LoadFase(string other)
	{
		yield return new WaitForSeconds(0.4f);
		Application.LoadLevel(other);
	}
}
