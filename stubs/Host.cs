// Not Unity's API: the host side of the engine stand-in. Unity itself loads the scenes and runs the
// frames; here the example and the tests do it through Host: run a frame, reset the world, register
// a prefab, set the input for the next frame, and read what the game asked of the engine (scenes,
// URLs, Java calls, GUI draws).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Host
{
	/// <summary>Every scene Application.LoadLevel loaded, in order.</summary>
	public static readonly List<string> LoadedScenes = new List<string>();
	public static readonly List<string> OpenedUrls = new List<string>();
	/// <summary>"class.method(args)" for each call into the phone's Java side.</summary>
	public static readonly List<string> AndroidCalls = new List<string>();
	/// <summary>What the last frame's OnGUI drew: label texts, and "[texture]" for textures.</summary>
	public static readonly List<string> Drawn = new List<string>();
	/// <summary>Exceptions the scripts threw; Unity logs them and goes on, so does this.</summary>
	public static readonly List<Exception> Exceptions = new List<Exception>();

	/// <summary>Builds the named scene after LoadLevel has cleared the old one.</summary>
	public static Action<string> SceneLoader;

	public static void Reset()
	{
		foreach (GameObject go in Scene.objects)
		{
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
		}
		Scene.objects.Clear();
		Scene.behaviours.Clear();
		Scene.invokes.Clear();
		Scene.routines.Clear();
		Scene.doomed.Clear();
		Scene.prefabs.Clear();
		Scene.overlaps.Clear();
		Scene.pendingLevel = null;
		Scene.frameCount = 0;
		PlayerPrefs.values.Clear();
		Time.time = Time.deltaTime = 0;
		Time.timeScale = 1;
		Input.now = new Input.State();
		Input.next = new Input.State();
		Input.mousePosition = Vector3.zero;
		Application.loadedLevelName = string.Empty;
		Application.internetReachability = NetworkReachability.NotReachable;
		Application.dataPath = AppContext.BaseDirectory.TrimEnd('/');
		AudioListener.volume = 1;
		UnityEngine.Random.seed = 0;
		LoadedScenes.Clear();
		OpenedUrls.Clear();
		AndroidCalls.Clear();
		Drawn.Clear();
		Exceptions.Clear();
		SceneLoader = null;
		GoogleIAB.Reset();
		AdMobAndroid.Reset();
	}

	/// <summary>Runs one frame of the given real length; scaled time moves by that times timeScale.</summary>
	public static void Frame(float seconds = 1f / 30)
	{
		Scene.frameCount++;
		Time.deltaTime = seconds * Time.timeScale;
		Time.time += Time.deltaTime;
		Input.now = Input.next;
		Input.next = new Input.State();
		if (Input.now.touches.Count > 0)
			Input.mousePosition = Input.now.touches[0].position;
		Scene.Tick();
	}

	/// <summary>Runs frames covering the given real seconds.</summary>
	public static void Run(float seconds, float step = 1f / 30)
	{
		for (float t = 0; t < seconds - step / 2; t += step)
			Frame(step);
	}

	/// <summary>Runs frames, letting real time pass for downloads, until done() or the time limit.</summary>
	public static bool RunUntil(Func<bool> done, double realSeconds = 20)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			if (clock.Elapsed.TotalSeconds > realSeconds)
				return false;
			Frame();
			Thread.Sleep(2);
		}
		return true;
	}

	/// <summary>Takes the object out of the scene as an asset; with a path, Resources.Load finds it.</summary>
	public static GameObject MakePrefab(GameObject prefab, string resourcesPath = null)
	{
		MarkAsset(prefab.transform);
		if (resourcesPath != null)
			Scene.prefabs[resourcesPath] = prefab;
		return prefab;
	}

	static void MarkAsset(Transform t)
	{
		t.gameObject.asset = true;
		t.children.ForEach(MarkAsset);
	}

	/// <summary>A finger for the next frame; the first one also drives the mouse, as on a phone.</summary>
	public static void Touch(Vector2 position, TouchPhase phase)
	{
		Input.next.touches.Add(new Touch { position = position, phase = phase, fingerId = Input.next.touches.Count });
	}

	public static void Key(KeyCode key) => Input.next.keys.Add(key);
	public static void Axis(string axisName, float value) => Input.next.axes[axisName] = value;
	public static void Tilt(Vector3 acceleration) => Input.next.acceleration = acceleration;
	public static void SetReachability(NetworkReachability reachability) => Application.internetReachability = reachability;
	public static void SetDataPath(string path) => Application.dataPath = path;

	/// <summary>The phone pausing or resuming the app.</summary>
	public static void ApplicationPause(bool paused)
	{
		foreach (MonoBehaviour behaviour in Scene.behaviours.Where(b => b.Live).ToList())
			behaviour.Message("OnApplicationPause", paused);
	}
}

namespace UnityEngine
{
	/// <summary>The engine's side of the world: every object, and the frame loop.</summary>
	internal static class Scene
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time, repeat;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public System.Collections.IEnumerator body;
			public object wait;
			public int frame;
			public float until;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		internal static string pendingLevel;
		internal static int frameCount;

		internal static void Fail(Exception e)
		{
			Host.Exceptions.Add(e);
			Console.WriteLine(e);
		}

		internal static void Tick()
		{
			List<MonoBehaviour> fresh;
			while ((fresh = behaviours.Where(b => !b.started && b.Live).ToList()).Count > 0)
			{
				foreach (MonoBehaviour behaviour in fresh.Where(b => !b.started && b.Live))
				{
					behaviour.started = true;
					behaviour.Message("Start");
				}
			}
			Triggers();
			Broadcast("Update");
			foreach (Invocation invocation in invokes.Where(i => i.time <= Time.time).ToList())
			{
				if (invocation.repeat >= 0)
					invocation.time += Math.Max(invocation.repeat, 0.0001f);
				else
					invokes.Remove(invocation);
				if (invocation.target.destroyed)
					invokes.Remove(invocation);
				else
					invocation.target.Message(invocation.method);
			}
			foreach (Routine routine in routines.ToList())
			{
				if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
					routines.Remove(routine);
				else if (routine.frame < frameCount && (routine.wait is WaitForSeconds ? Time.time >= routine.until : !(routine.wait is WWW www) || www.isDone))
					Resume(routine);
			}
			Host.Drawn.Clear();
			GUI.groups = 0;
			Broadcast("OnGUI");
			foreach (var item in doomed.Where(d => d.time <= Time.time).ToList())
			{
				doomed.Remove(item);
				DestroyNow(item.obj);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.kept && !g.asset).ToList())
					DestroyNow(root);
				Application.loadedLevelName = level;
				Host.LoadedScenes.Add(level);
				Host.SceneLoader?.Invoke(level);
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToList())
			{
				if (behaviour.started && behaviour.Live)
					behaviour.Message(message);
			}
		}

		internal static void Resume(Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext())
				{
					routines.Remove(routine);
					return;
				}
			}
			catch (Exception e)
			{
				routines.Remove(routine);
				Fail(e);
				return;
			}
			routine.wait = routine.body.Current;
			routine.frame = frameCount;
			if (routine.wait is WaitForSeconds wait)
				routine.until = Time.time + wait.seconds;
			if (!routines.Contains(routine))
				routines.Add(routine);
		}

		static void Triggers()
		{
			List<Collider> colliders = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && a.Overlaps(b))
						now.Add((a, b));
				}
			}
			foreach ((Collider a, Collider b) in now.Where(pair => !overlaps.Contains(pair)).ToList())
			{
				Notify(a.gameObject, b);
				Notify(b.gameObject, a);
			}
			overlaps = now;
		}

		static void Notify(GameObject go, Collider other)
		{
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => b.Live).ToList())
				behaviour.Message("OnTriggerEnter", other);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList())
					DestroyNow(child.gameObject);
				go.transform.Attach(null);
				go.components.ToList().ForEach(DestroyNow);
				objects.Remove(go);
			}
			else if (obj is Component component)
			{
				if (component is MonoBehaviour behaviour && behaviour.Live)
					behaviour.Message("OnDisable");
				component.gameObject.components.Remove(component);
				if (component is MonoBehaviour removed)
				{
					behaviours.Remove(removed);
					invokes.RemoveAll(i => i.target == removed);
					routines.RemoveAll(r => r.owner == removed);
				}
			}
			obj.destroyed = true;
		}
	}
}
