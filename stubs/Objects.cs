// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): Unity's null for destroyed objects, Instantiate that clones
// a hierarchy and remaps references inside it, Destroy, DontDestroyOnLoad, the Find calls,
// activation with Awake, OnEnable and OnDisable, and messages found by name on the class and its
// base classes, private ones included. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		static bool Missing(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Missing(a) || Missing(b) ? Missing(a) && Missing(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Missing(o);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && Missing(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static Object Instantiate(Object original)
		{
			// A Component passed here fails this cast with an InvalidCastException, unlike Unity,
			// which clones the component's GameObject and returns the copied component.
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(source, null, clones);
			copy.name = source.name + "(Clone)";
			foreach (Component component in clones.Values.OfType<Component>().Where(c => !(c is Transform)))
			{
				for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(component, Remap(field.GetValue(component), clones));
				}
			}
			foreach (GameObject cloned in clones.Values.OfType<GameObject>())
				cloned.asset = false;
			if (copy.activeInHierarchy)
				copy.Activated(true);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> clones)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf, asset = true };
			clones[source] = copy;
			clones[source.transform] = copy.transform;
			copy.transform.Attach(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies every field, private and non-serialized ones included,
				// unlike Unity, which copies only serialized fields and leaves the rest at their
				// defaults.
				Component clone = (Component)component.MemberwiseClone();
				if (clone is MonoBehaviour behaviour)
					behaviour.awoken = behaviour.started = false;
				clones[component] = copy.Attach(clone);
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copy.transform, clones);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> clones)
		{
			if (value is Object o)
				return clones.TryGetValue(o, out Object clone) ? clone : o;
			if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), clones), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, clones));
				return copy;
			}
			return value;
		}

		/// <summary>Destroyed at the end of the frame in which t seconds of scaled time have passed.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			Scene.doomed.Add((obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object[] FindObjectsOfType(Type type)
		{
			return Scene.objects.Where(g => !g.asset && g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset, kept;
		public string tag = "Untagged";

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Scene.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeSelf; set => SetActive(value); }

		public GUITexture guiTexture => GetComponent<GUITexture>();
		public GUIText guiText => GetComponent<GUIText>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Activated(!was);
		}

		internal void Activated(bool on)
		{
			if (asset)
				return;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Activated(on);
			foreach (Transform child in transform.children.ToList())
			{
				if (child.gameObject.activeSelf)
					child.gameObject.Activated(on);
			}
		}

		public T AddComponent<T>() where T : Component => (T)Attach((Component)Activator.CreateInstance(typeof(T), true));

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				Scene.behaviours.Add(behaviour);
				if (!asset && activeInHierarchy)
					behaviour.Activated(true);
			}
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>Inactive objects are left out, as in Unity.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			if (!activeInHierarchy)
				return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found);
		}

		public bool CompareTag(string tag) => this.tag == tag;

		/// <summary>Calls the method on every MonoBehaviour of this object that has one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= behaviour.Message(methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		static IEnumerable<GameObject> Live => Scene.objects.Where(g => !g.asset && g.activeInHierarchy);

		/// <summary>
		/// The whole name is compared, so a name holding '/' never matches, unlike Unity, which
		/// reads it as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Live.FirstOrDefault(g => g.name == name);
		/// <summary>
		/// A tag that no object has gives null in this stub, unlike Unity, which throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Live.FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Live.Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public GUITexture guiTexture => gameObject.guiTexture;
		public GUIText guiText => gameObject.guiText;
		public Renderer renderer => gameObject.renderer;
		public Camera camera => gameObject.camera;
		public AudioSource audio => gameObject.audio;
		public Rigidbody rigidbody => gameObject.rigidbody;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default;
				if (found != null)
					return found;
			}
			return default;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy)
					behaviour.Message(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal bool Live => !destroyed && awoken && enabled && !gameObject.asset && gameObject.activeInHierarchy;

		internal void Activated(bool on)
		{
			if (on && !awoken)
			{
				awoken = true;
				Message("Awake");
			}
			if (enabled)
				Message(on ? "OnEnable" : "OnDisable");
		}

		MethodInfo Method(string methodName)
		{
			Type type = GetType();
			if (!methods.TryGetValue((type, methodName), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == methodName);
				methods[(type, methodName)] = method;
			}
			return method;
		}

		/// <summary>Calls the named method if this class or a base class has one; an exception is
		/// logged and the frame goes on, as in Unity.</summary>
		internal bool Message(string methodName, object value = null)
		{
			MethodInfo method = Method(methodName);
			if (method == null)
				return false;
			try
			{
				object result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine)
					StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Scene.Fail(e.InnerException);
			}
			return true;
		}

		public void Invoke(string methodName, float time) => Scene.invokes.Add(new Scene.Invocation { target = this, method = methodName, time = Time.time + time, repeat = -1 });

		public void InvokeRepeating(string methodName, float time, float repeatRate) => Scene.invokes.Add(new Scene.Invocation { target = this, method = methodName, time = Time.time + time, repeat = repeatRate });

		public void CancelInvoke() => Scene.invokes.RemoveAll(i => i.target == this);

		/// <summary>Runs the routine up to its first yield at once, as Unity does.</summary>
		public void StartCoroutine(IEnumerator routine) => Scene.Resume(new Scene.Routine { owner = this, body = routine });

		public void StartCoroutine(string methodName, object value) => Message(methodName, value);

		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>Setting it keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				// Only world position and rotation are kept across the reparenting, while
				// localScale stays as it was, unlike Unity, which also adjusts localScale to keep
				// the world scale.
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Attach(value);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		internal void Attach(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position), scale = lossyScale;
			return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
		}

		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			if ((worldPosition - position).magnitude > 0)
				rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}

	public class HideInInspector : Attribute
	{
	}
}
