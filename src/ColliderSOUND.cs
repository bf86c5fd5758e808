/*
 * Reacts to collisions. Hitting an object named Cone plays the small impact, subtracts 3 from
 * ScreenHUD.startTime and spawns Penalty. Any other collision touching this object's Collider2
 * plays the big impact.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ColliderSOUND : MonoBehaviour
{
	public AudioClip impact;

	public AudioClip BIGimpact;

	public GameObject Penalty;

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.name == "Cone")
		{
			audio.PlayOneShot(impact);
			ScreenHUD.startTime -= 3;
			Instantiate(this.Penalty, transform.position, transform.rotation);
		}
		if (collision.collider.name != "Cone" && collision.contacts[0].thisCollider.name == "Collider2")
		{
			audio.PlayOneShot(BIGimpact);
		}
	}
}
