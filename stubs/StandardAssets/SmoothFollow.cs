// Stand-in for the Standard Assets script SmoothFollow, which CameraStart enables: each Update puts the camera
// distance behind and height above its target, with the target's rotation.
using System;
using UnityEngine;

[Serializable]
public class SmoothFollow : MonoBehaviour
{
	public Transform target;

	public float distance = 10f;

	public float height = 5f;

	public virtual void Update()
	{
		transform.rotation = target.rotation;
		transform.position = target.position - target.forward * distance + Vector3.up * height;
	}
}
