// Stand-in for the Unity engine (UnityEngine): the components that the game's scripts use. Physics is not rebuilt:
// colliders are boxes that rays can meet, and the host reports what Unity's physics would (speed, slip, contacts).
using System;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
		public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);

		/// <summary>Find("/name"): the transform of the root object of that name.</summary>
		public Transform Find(string name) =>
			Host.scene.FirstOrDefault(g => "/" + g.name == name && g.transform.parent == null)?.transform;
	}

	/// <summary>A box of the given size around the object's position plus center.</summary>
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.1f, steerAngle, motorTorque, brakeTorque;
		/// <summary>Set by the host from the car's speed.</summary>
		public float rpm;
		/// <summary>Set by the host: the contact that GetGroundHit gives back.</summary>
		public WheelHit groundHit;

		public bool isGrounded => Physics.Raycast(transform.TransformPoint(center), -transform.up, out _, suspensionDistance + radius);

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = groundHit;
			return isGrounded;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1, drag;
		public Vector3 velocity, centerOfMass;

		public void AddRelativeForce(Vector3 force) => velocity = velocity + transform.rotation * force / mass * 0.02f;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) =>
			Raycast(ray.origin, ray.direction, out hitInfo, distance);

		/// <summary>The nearest box of an active, solid collider that the ray enters within the distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default;
			var d = direction / direction.magnitude;
			float best = distance;
			foreach (var g in Host.scene.Where(g => g.active))
				foreach (var box in g.components.OfType<Collider>().Where(c => !c.isTrigger && c is not WheelCollider))
				{
					var low = g.transform.position + box.center - box.size / 2;
					float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
					for (int i = 0; i < 3; i++)
					{
						if (Math.Abs(d[i]) < 1e-9f)
						{
							if (origin[i] < low[i] || origin[i] > low[i] + box.size[i])
								leave = float.NegativeInfinity;
							continue;
						}
						float a = (low[i] - origin[i]) / d[i], b = (low[i] + box.size[i] - origin[i]) / d[i];
						enter = Math.Max(enter, Math.Min(a, b));
						leave = Math.Min(leave, Math.Max(a, b));
					}
					if (enter > 0 && enter <= leave && enter <= best)
					{
						best = enter;
						hitInfo = new RaycastHit { point = origin + d * enter, transform = g.transform, collider = box };
					}
				}
			return hitInfo.transform != null;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => Host.scene.Where(g => g.active).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
		public static Camera mainCamera => main;

		/// <summary>From the camera through the screen point (y up from the bottom), with a 60 degree vertical view.</summary>
		public Ray ScreenPointToRay(Vector3 point)
		{
			float k = (float)Math.Tan(Math.PI / 6) / (Screen.height / 2f);
			var d = new Vector3((point.x - Screen.width / 2f) * k, (point.y - Screen.height / 2f) * k, 1);
			return new Ray(transform.position, transform.rotation * (d / d.magnitude));
		}
	}

	/// <summary>Sound is not played: each clip played goes to the log as "sound NAME".</summary>
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		float loudness = 1;
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;

		public float volume { get => loudness; set => loudness = Math.Clamp(value, 0, 1); }

		public void Play() => Host.log.Add("sound " + clip?.name);
		public void Stop() { }
		public void PlayOneShot(AudioClip sound) => Host.log.Add("sound " + sound?.name);
	}

	public class Animation : Behaviour
	{
		public void CrossFade(string animationName) => Host.log.Add("animation " + animationName);
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	/// <summary>Art is a blank placeholder with a name.</summary>
	public class Texture2D : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class GUIStyle
	{
		public static GUIStyle none = new GUIStyle();
	}

	/// <summary>Drawn by the engine: the draw list shows it while enabled.</summary>
	public class GUIText : Behaviour
	{
		public string text;
	}

	public class GUITexture : Behaviour
	{
	}
}
