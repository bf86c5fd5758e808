/*
 * Plays an intro camera sequence with the SmoothFollow SCC disabled. The camera jumps through
 * target[0] to target[3], holding 1.5 s on the first and 0.8 s on each of the others. It then
 * enables SCC and disables itself.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CameraStart : MonoBehaviour
{
	/// <summary>
	/// At least four entries are needed, since indices 0–3 are used.
	/// </summary>
	public Transform[] target;

	public int posCam;

	public SmoothFollow SCC;

	public virtual void Start()
	{
		SCC.enabled = false;
		StartCoroutine_Auto(PosCamNow());
	}

	public virtual IEnumerator PosCamNow()
	{
		posCam = 0;
		transform.position = target[posCam].position;
		transform.rotation = target[posCam].rotation;
		yield return new WaitForSeconds(1.5f);
		posCam = 1;
		transform.position = target[posCam].position;
		transform.rotation = target[posCam].rotation;
		yield return new WaitForSeconds(0.8f);
		posCam = 2;
		transform.position = target[posCam].position;
		transform.rotation = target[posCam].rotation;
		yield return new WaitForSeconds(0.8f);
		posCam = 3;
		transform.position = target[posCam].position;
		transform.rotation = target[posCam].rotation;
		yield return new WaitForSeconds(0.8f);
		SCC.enabled = true;
		enabled = false;
	}
}
