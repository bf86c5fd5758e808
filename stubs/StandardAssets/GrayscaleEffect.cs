// Stand-in for the Standard Assets image effect GrayscaleEffect, which PlayerCar_Script finds on the main camera by
// name: the renderer is not rebuilt, so it holds enabled and rampOffset and draws nothing.
using System;
using UnityEngine;

[Serializable]
public class GrayscaleEffect : MonoBehaviour
{
	public float rampOffset;
}
