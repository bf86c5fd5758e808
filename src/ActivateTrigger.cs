/*
 * Spawns a copy of objTr at positionOBJ's position and rotation the moment anything enters this
 * trigger, then destroys this object.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ActivateTrigger : MonoBehaviour
{
	public Transform objTr;

	public Transform positionOBJ;

	public virtual void OnTriggerEnter()
	{
		UnityEngine.Object.Instantiate(objTr, positionOBJ.position, positionOBJ.rotation);
		UnityEngine.Object.Destroy(gameObject);
	}
}
