/*
 * Keeps one respawn marker. When a 5-unit downward ray finds Road for more than 20 consecutive
 * physics steps, it creates an empty object named check at this transform and destroys the
 * previous marker.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CheckCreator : MonoBehaviour
{
	public GameObject lastCheck;

	private bool lado3ok;

	/// <summary>
	/// Consecutive FixedUpdate hits on Road. It resets on a non-road hit and after each new marker.
	/// </summary>
	private int cont;

	public virtual void Start()
	{
		cont = 0;
	}

	public virtual void FixedUpdate()
	{
		RaycastHit hitInfo = default(RaycastHit);
		if (Physics.Raycast(transform.position, -Vector3.up, out hitInfo, 5))
		{
			if (hitInfo.transform.name == "Road")
			{
				cont += 1;
			}
			else
			{
				cont = 0;
			}
		}
		if (cont > 20 && hitInfo.transform.name == "Road")
		{
			GameObject check = new GameObject();
			check.transform.position = transform.position;
			check.transform.rotation = transform.rotation;
			check.name = "check";
			if (lastCheck)
			{
				Destroy(lastCheck);
			}
			lastCheck = check;
			cont = 0;
		}
	}
}
