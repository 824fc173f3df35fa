// Plain stand-in for the Unity engine's built-in components, not the engine: screen elements, the
// camera, boxes, bodies and the ray test, with only the members the game's scripts call. Sound and
// animation do no work, and nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A named asset with no content.
	/// </summary>
	public class Texture : Object
	{
	}

	/// <summary>
	/// A named image with no pixels.
	/// </summary>
	public class Texture2D : Texture
	{
	}

	/// <summary>
	/// A named material with no shader.
	/// </summary>
	public class Material : Object
	{
	}

	/// <summary>
	/// A named sound with no samples.
	/// </summary>
	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Plays nothing.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play()
		{
		}

		public void Stop()
		{
		}
	}

	/// <summary>
	/// What an animation does at its end.
	/// </summary>
	public enum WrapMode
	{
		Default,
		Once,
		Loop,
		PingPong,
		ClampForever
	}

	/// <summary>
	/// The settings of one animation of an object.
	/// </summary>
	public class AnimationState
	{
		public WrapMode wrapMode;
		public float speed = 1;
		public float normalizedTime;
	}

	/// <summary>
	/// Keeps the state of each named animation, made on first use; plays nothing.
	/// </summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states;

		public AnimationState this[string name]
		{
			get
			{
				if (states == null)
					states = new Dictionary<string, AnimationState>();
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}

		public void Play(string name)
		{
		}
	}

	/// <summary>
	/// Draws nothing; only whether it would.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// An image on the screen: its transform's x and y are fractions of the screen, and pixelInset
	/// is added in pixels.
	/// </summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;

		/// <summary>
		/// Where the element is on the screen, in pixels from the bottom left.
		/// </summary>
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition)
		{
			Rect r = GetScreenRect();
			return screenPosition.x >= r.x && screenPosition.x <= r.x + r.width && screenPosition.y >= r.y && screenPosition.y <= r.y + r.height;
		}
	}

	/// <summary>
	/// A line of text on the screen.
	/// </summary>
	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material;
	}

	/// <summary>
	/// A perspective camera; fieldOfView is the vertical angle in degrees.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>
		/// The camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.camera;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * tan * aspect, (position.y / Screen.height * 2 - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		/// <summary>
		/// Pixels from the bottom left, and the depth in front of the camera as z.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			System.Numerics.Quaternion q = new System.Numerics.Quaternion(transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w);
			Vector3 local = Vector3.From(System.Numerics.Vector3.Transform((position - transform.position).ToNumerics(), System.Numerics.Quaternion.Conjugate(q)));
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float aspect = (float)Screen.width / Screen.height;
			float x = (local.x / (local.z * tan * aspect) + 1) / 2 * Screen.width;
			float y = (local.y / (local.z * tan) + 1) / 2 * Screen.height;
			return new Vector3(x, y, local.z);
		}
	}

	/// <summary>
	/// A body moved by its velocity in each physics step.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	/// <summary>
	/// A shape that rays hit and that sends OnTriggerEnter.
	/// </summary>
	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>
	/// An upright box around its transform's position, scaled by its localScale.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.localScale;
			Vector3 c = transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
			min = c - half;
			max = c + half;
		}
	}

	/// <summary>
	/// A half-line from origin; direction has length 1.
	/// </summary>
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	/// <summary>
	/// What a ray met.
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	/// <summary>
	/// Layer names: Unity's built-in ones and those in Engine.layers.
	/// </summary>
	public static class LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			int layer;
			return Engine.layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}

	/// <summary>
	/// The ray test over the boxes of the active objects of the scene.
	/// </summary>
	public static class Physics
	{
		/// <summary>
		/// Every layer but "Ignore Raycast", as in Unity.
		/// </summary>
		const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
		}

		/// <summary>
		/// The nearest box within distance, on a layer in layerMask, that the ray enters.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			bool found = false;
			foreach (BoxCollider box in Engine.Colliders())
			{
				if ((layerMask & (1 << box.gameObject.layer)) == 0)
					continue;
				Vector3 min, max;
				box.Bounds(out min, out max);
				float enter = Enter(ray, min, max);
				if (enter >= 0 && enter <= nearest)
				{
					nearest = enter;
					found = true;
					hitInfo.collider = box;
					hitInfo.point = ray.origin + ray.direction * enter;
				}
			}
			return found;
		}

		/// <summary>
		/// How far along the ray it enters the box, or -1 where it misses or starts inside.
		/// </summary>
		static float Enter(Ray ray, Vector3 min, Vector3 max)
		{
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i];
				float t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}

		/// <summary>
		/// Moves each body by its velocity, then sends OnTriggerEnter to both objects of each pair
		/// of boxes that began to overlap, where one of the two has a body.
		/// </summary>
		internal static void Step(float dt, HashSet<(BoxCollider, BoxCollider)> contacts)
		{
			foreach (GameObject go in Engine.scene.Where(o => o.activeSelf).ToArray())
			{
				Rigidbody body = go.rigidbody;
				if (body != null)
					go.transform.position += body.velocity * dt;
			}
			BoxCollider[] boxes = Engine.Colliders().ToArray();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++)
			{
				for (int j = i + 1; j < boxes.Length; j++)
				{
					BoxCollider a = boxes[i];
					BoxCollider b = boxes[j];
					if (a.rigidbody == null && b.rigidbody == null)
						continue;
					Vector3 amin, amax, bmin, bmax;
					a.Bounds(out amin, out amax);
					b.Bounds(out bmin, out bmax);
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z)
						continue;
					now.Add((a, b));
					if (contacts.Contains((a, b)))
						continue;
					Engine.Send(a.gameObject, "OnTriggerEnter", b);
					Engine.Send(b.gameObject, "OnTriggerEnter", a);
				}
			}
			contacts.Clear();
			contacts.UnionWith(now);
		}
	}
}
