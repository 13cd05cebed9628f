// Stand-in for the Unity engine's built-in components and GUI (UnityEngine.Camera, Physics with
// BoxCollider, Rigidbody, Renderer, Material, Texture, GUITexture, GUIText, TextMesh, GUI,
// GUIStyle, Animator, AudioSource, AudioListener). Nothing is rendered or heard: cameras project,
// rays hit boxes, GUI draws are recorded in Host.Drawn, animators keep their parameters and audio
// sources remember what they were asked to play.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 5;
		public bool orthographic;

		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main => FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

		float HalfHeight => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = position.x / Screen.width * 2 - 1, y = position.y / Screen.height * 2 - 1;
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(x * orthographicSize * aspect, y * orthographicSize, 0), transform.forward);
			return new Ray(transform.position, transform.rotation * new Vector3(x * HalfHeight * aspect, y * HalfHeight, 1));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfWidth = orthographic ? orthographicSize * aspect : local.z * HalfHeight * aspect;
			float halfHeight = orthographic ? orthographicSize : local.z * HalfHeight;
			return new Vector3(0.5f + local.x / halfWidth / 2, 0.5f + local.y / halfHeight / 2, local.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

		/// <summary>The nearest enabled BoxCollider the ray enters; one the ray starts inside is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = default;
			direction = direction.normalized;
			foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				float distance = box.enabled ? box.Entry(origin, direction) : -1;
				if (distance > 0 && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
					hitInfo = new RaycastHit { point = origin + direction * distance, distance = distance, collider = box };
			}
			return hitInfo.collider != null;
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;

		internal virtual bool Overlaps(Collider other) => false;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		IEnumerable<Vector3> Corners()
		{
			for (int i = 0; i < 8; i++)
				yield return transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1)));
		}

		/// <summary>Compares the world-aligned bounds of the two boxes.</summary>
		internal override bool Overlaps(Collider other)
		{
			if (!(other is BoxCollider box))
				return false;
			List<Vector3> a = Corners().ToList(), b = box.Corners().ToList();
			for (int axis = 0; axis < 3; axis++)
			{
				if (a.Max(p => p[axis]) < b.Min(p => p[axis]) || b.Max(p => p[axis]) < a.Min(p => p[axis]))
					return false;
			}
			return true;
		}

		/// <summary>How far along the ray it enters the box, or -1.</summary>
		internal float Entry(Vector3 origin, Vector3 direction)
		{
			Vector3 start = transform.InverseTransformPoint(origin) - center;
			Vector3 step = transform.InverseTransformPoint(origin + direction) - center - start;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float half = size[axis] / 2;
				if (Math.Abs(step[axis]) < 1e-9f)
				{
					if (Math.Abs(start[axis]) > half)
						return -1;
					continue;
				}
				float t1 = (-half - start[axis]) / step[axis], t2 = (half - start[axis]) / step[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near > 0 ? near : -1;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Renderer : Behaviour
	{
		// The renderer that owns the material; a clone shares its original's until its first read.
		// A tuple, so that Instantiate's remapping leaves the owner as it was.
		(Renderer owner, Material material) instance;

		/// <summary>The renderer's own material: the first read copies the one it shares.</summary>
		public Material material
		{
			get
			{
				if (!ReferenceEquals(instance.owner, this))
				{
					Material shared = instance.material;
					instance = (this, shared == null ? new Material() : new Material { name = shared.name, mainTexture = shared.mainTexture, color = shared.color });
				}
				return instance.material;
			}
			set => instance = (this, value);
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		/// <summary>Inside the rectangle at the object's viewport position offset by pixelInset.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 at = transform.position;
			return new Rect(at.x * Screen.width + pixelInset.x, at.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public int fontSize;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static Color color = Color.white;
		public static int depth;

		public static void DrawTexture(Rect position, Texture image) => Host.Drawn.Add("[" + image?.name + "]");
		public static void Label(Rect position, string text, GUIStyle style) => Host.Drawn.Add(text);
		internal static int groups;

		public static void BeginGroup(Rect position) => groups++;

		/// <summary>As in Unity, ending a group that was not begun is an error.</summary>
		public static void EndGroup()
		{
			if (groups == 0)
				throw new InvalidOperationException("GUI Error: You are popping more GUIClips than you are pushing. Make sure they are balanced.");
			groups--;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetTrigger(string name) => parameters[name] = true;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetInteger(string name, int value) => parameters[name] = value;
		/// <summary>Also true for a trigger that was set.</summary>
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;

		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		/// <summary>A one-shot sound at a point; there is no speaker to play it on.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public enum TextAnchor { MiddleRight }
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>LevelManager names this namespace and uses nothing in it.</summary>
	internal static class Namespace
	{
	}
}
