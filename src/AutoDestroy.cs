/*
 * Holds one inspector-assigned transform reference and defines no behaviour of its own.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AutoDestroy : MonoBehaviour
{
	public Transform nextObj;
}
