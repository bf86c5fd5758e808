/*
 * Runs a menu camera that eases toward one of six anchor views chosen by Posicao. Arrow keys,
 * Enter and mouse hover or clicks on objects tagged Button change that view or load a scene.
 * Posicao 0–1 is the title screen with its instruction, credit and quality panels. Posicao 2–4 are
 * the car choices, and 5 is the view after a choice is made. Acelerar and ClickMenu are coroutines
 * that set clickOn, freezeall and clicked, which in turn gate Update's input handling.
 * ScreenHUD.carSelected is written when a car is chosen and read back when leaving view 5.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CameraPos : MonoBehaviour
{
	/// <summary>
	/// Anchor views indexed by Posicao, so at least six entries are needed.
	/// </summary>
	public Transform[] Cameras;

	/// <summary>
	/// 0–1 title, 2–4 car choices, 5 after selection (PosterLight on).
	/// </summary>
	public int Posicao;

	public Light PosterLight;

	/// <summary>
	/// Button currently under the mouse ray, whose renderer is shown as a highlight while hovered.
	/// </summary>
	private Transform btSelected;

	/// <summary>
	/// Set by ClickMenu, after which mouse picking stops.
	/// </summary>
	private bool clicked;

	/// <summary>
	/// Indices 0–4 are used: 0 for navigation, 1 for confirming, 2 at start, 3 on entering car
	/// choice, 4 after a choice.
	/// </summary>
	public AudioClip[] Sounds;

	public Texture2D Logo;

	/// <summary>
	/// True while Acelerar runs, blocking confirm, back and left/right until it finishes.
	/// </summary>
	private bool clickOn;

	/// <summary>
	/// Set by ClickMenu, after which all input handling in Update stops.
	/// </summary>
	private bool freezeall;

	public GUISkin SkinHH;

	/// <summary>
	/// Title overlay: 0 main buttons, 1 instructions, 2 credits.
	/// </summary>
	public int HUDWindow;

	public Texture2D[] telas;

	/// <summary>
	/// Ensures the hover sound plays once per button until the ray moves to another one.
	/// </summary>
	public bool once;

	public virtual void Start()
	{
		// Snaps to view 0 first, then picks 0 or 1 as the target, since the int Range excludes its
		// maximum.
		Posicao = 0;
		transform.position = Cameras[Posicao].position;
		transform.rotation = Cameras[Posicao].rotation;
		PosterLight.enabled = false;
		clicked = false;
		Posicao = UnityEngine.Random.Range(0, 2);
		audio.clip = Sounds[2];
		audio.Play();
		clickOn = false;
		freezeall = false;
		HUDWindow = 0;
		once = false;
	}

	public virtual void Update()
	{
		// Moving a deltaTime fraction of the remaining gap each frame gives an ease-out glide
		// rather than a fixed-speed move.
		transform.position = Vector3.Lerp(transform.position, Cameras[Posicao].position, Time.deltaTime);
		transform.rotation = Quaternion.Lerp(transform.rotation, Cameras[Posicao].rotation, Time.deltaTime);
		if (!freezeall)
		{
			if (Input.GetKeyDown("up") || Input.GetKeyDown("return"))
			{
				// In a car view, confirming starts Acelerar. On the title, it jumps to the first
				// car view, 2.
				if (Posicao > 1 && Posicao <= 4 && !clickOn)
				{
					StartCoroutine_Auto(Acelerar());
					clickOn = true;
				}
				else if (Posicao <= 1)
				{
					Posicao = 2;
					audio.clip = Sounds[3];
					audio.Play();
				}
				HUDWindow = 0;
			}
			if (Input.GetKeyDown("down") && !clickOn)
			{
				// From a car view, down goes back to title view 0. From view 5 it returns to the
				// chosen car's view, e.g. carSelected 2 gives Posicao 3.
				if (Posicao > 1 && Posicao < 5)
				{
					Posicao = 0;
					audio.clip = Sounds[0];
					audio.Play();
				}
				else if (Posicao == 5)
				{
					audio.clip = Sounds[0];
					audio.Play();
					Posicao = ScreenHUD.carSelected + 1;
				}
			}
			// Allowed only from 3 or 4, so left never goes below view 2.
			if (Input.GetKeyDown("left") && Posicao > 1 && !clickOn && Posicao > 2)
			{
				audio.clip = Sounds[0];
				audio.Play();
				Posicao -= 1;
			}
			// Allowed only from 2 or 3, so right never goes past view 4.
			if (Input.GetKeyDown("right") && Posicao > 1 && !clickOn && Posicao < 4)
			{
				audio.clip = Sounds[0];
				audio.Play();
				Posicao += 1;
			}
			if (Posicao == 5)
			{
				PosterLight.enabled = true;
			}
			else
			{
				PosterLight.enabled = false;
			}
			if (!clicked)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hitInfo = default(RaycastHit);
				// The ray reaches only 1 unit and reacts only to objects tagged Button.
				if (Physics.Raycast(ray, out hitInfo, 1) && hitInfo.transform.tag == "Button")
				{
					if (btSelected != hitInfo.transform)
					{
						// With no previous button, the new hit becomes btSelected so the hide
						// below acts on it.
						if (!btSelected)
						{
							btSelected = hitInfo.transform;
						}
						btSelected.transform.renderer.enabled = false;
						if (once)
						{
							once = false;
						}
						btSelected = hitInfo.transform;
					}
					else
					{
						// The second consecutive frame on the same button shows it and plays the
						// hover sound. Clicking then loads the scene named after the button.
						if (!once)
						{
							hitInfo.transform.renderer.enabled = true;
							audio.clip = Sounds[0];
							audio.Play();
							once = true;
						}
						if (Input.GetMouseButtonDown(0))
						{
							StartCoroutine_Auto(ClickMenu(hitInfo.transform.name));
						}
					}
				}
				// A miss leaves hitInfo.transform null, so the last button is hidden and
				// btSelected is cleared.
				if (!hitInfo.transform && btSelected)
				{
					btSelected.transform.renderer.enabled = false;
					btSelected = hitInfo.transform;
				}
			}
		}
	}

	/// <summary>
	/// Freezes all input, turns the camera back to view 0, and loads the scene named a after 2 s.
	/// </summary>
	public virtual IEnumerator ClickMenu(string a)
	{
		freezeall = true;
		audio.clip = Sounds[1];
		audio.Play();
		clicked = true;
		Posicao = 0;
		yield return new WaitForSeconds(2);
		Application.LoadLevel(a);
	}

	/// <summary>
	/// After 1 s, stores the choice as Posicao − 1 (view 2 gives car 1) and moves to view 5. Input
	/// is released 5.5 s after the start.
	/// </summary>
	public virtual IEnumerator Acelerar()
	{
		audio.clip = Sounds[1];
		audio.Play();
		yield return new WaitForSeconds(1);
		ScreenHUD.carSelected = Posicao - 1;
		Posicao = 5;
		yield return new WaitForSeconds(1.5f);
		audio.clip = Sounds[4];
		audio.Play();
		yield return new WaitForSeconds(3);
		clickOn = false;
	}

	/// <summary>
	/// Car views draw banner telas[2], view 5 draws telas[3], and title views draw the panel chosen
	/// by HUDWindow.
	/// </summary>
	public virtual void OnGUI()
	{
		GUI.skin = SkinHH;
		if (Posicao > 1 && Posicao <= 4)
		{
			GUI.DrawTexture(new Rect(Screen.width / 2 - 116.666664f, 10f, 240f, 41.333332f), telas[2]);
		}
		if (Posicao > 4)
		{
			GUI.DrawTexture(new Rect(Screen.width / 2 - 106.666664f, 10f, 219.33333f, 38f), telas[3]);
		}
		if (Posicao <= 1)
		{
			if (HUDWindow == 0)
			{
				GUI.DrawTexture(new Rect(Screen.width - 270, Screen.height - 146, 246f, 133f), Logo);
				if (GUI.Button(new Rect(0f, Screen.height - 75, 130f, 30f), "Instructions"))
				{
					HUDWindow = 1;
					audio.clip = Sounds[0];
					audio.Play();
				}
				if (GUI.Button(new Rect(0f, Screen.height - 110, 100f, 30f), "Credits"))
				{
					HUDWindow = 2;
					audio.clip = Sounds[0];
					audio.Play();
				}
				GUI.Label(new Rect(Screen.width / 2 - 300, Screen.height - 50, 400f, 40f), "Press ENTER to start.");
				int qualityLevel = QualitySettings.GetQualityLevel();
				// Toggles between levels 0 and 1. Any level other than 0 switches to 0.
				if (GUI.Button(new Rect(0f, Screen.height - 40, 150f, 30f), RuntimeServices.op_Addition("Quality: ", QualitySettings.names[qualityLevel])))
				{
					if (qualityLevel == 0)
					{
						QualitySettings.SetQualityLevel(1, true);
					}
					else
					{
						QualitySettings.SetQualityLevel(0, true);
					}
					audio.clip = Sounds[0];
					audio.Play();
				}
			}
			if (HUDWindow == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), telas[0]);
				if (GUI.Button(new Rect(0f, Screen.height - 40, 130f, 30f), "Back"))
				{
					HUDWindow = 0;
					audio.clip = Sounds[0];
					audio.Play();
				}
			}
			if (HUDWindow == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), telas[1]);
				if (GUI.Button(new Rect(Screen.width - 130, Screen.height - 40, 130f, 30f), "Back"))
				{
					HUDWindow = 0;
					audio.clip = Sounds[0];
					audio.Play();
				}
			}
		}
	}
}
