/*
 * Sets this object's light every frame from shared car state. When the gear shows R it is white at
 * intensity 6. Otherwise it is red, at 6 while braking and 0.9 when not.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BrakeLightON : MonoBehaviour
{
	public virtual void Update()
	{
		if (ScreenHUD.shift != "R")
		{
			light.color = Color.red;
			if (PlayerCar_Script.BrakesOn)
			{
				light.intensity = 6;
			}
			else
			{
				light.intensity = 0.9f;
			}
		}
		else
		{
			light.color = Color.white;
			light.intensity = 6;
		}
	}
}
