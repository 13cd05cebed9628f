// Stand-in for the Unity engine's runtime services (UnityEngine.Time, Input, Screen, Application,
// PlayerPrefs, Resources, WWW, WaitForSeconds, Debug). The device stood in for is an Android
// phone with a 1280x800 screen; input is what the host sets for the next frame; PlayerPrefs live in
// memory; Resources are read from Resources/ under Application.dataPath, or are prefabs the host
// registered; WWW really fetches http(s) and file URLs without blocking frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Scaled seconds since the start; at timeScale 0 it stands still.</summary>
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { A, D, F, Escape, Alpha1, Alpha2, Alpha3, Alpha4 }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	public static class Input
	{
		internal class State
		{
			public readonly List<Touch> touches = new List<Touch>();
			public readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
			public readonly Dictionary<string, float> axes = new Dictionary<string, float>();
			public Vector3 acceleration;
		}

		internal static State now = new State(), next = new State();

		public static int touchCount => now.touches.Count;
		public static Touch GetTouch(int index) => now.touches[index];
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration => now.acceleration;
		public static bool GetKeyDown(KeyCode key) => now.keys.Contains(key);
		public static float GetAxis(string axisName) => now.axes.TryGetValue(axisName, out float value) ? value : 0;

		static bool First(Func<TouchPhase, bool> phase) => now.touches.Count > 0 && phase(now.touches[0].phase);
		public static bool GetMouseButtonDown(int button) => button == 0 && First(p => p == TouchPhase.Began);
		public static bool GetMouseButton(int button) => button == 0 && First(p => p != TouchPhase.Ended && p != TouchPhase.Canceled);
		public static bool GetMouseButtonUp(int button) => button == 0 && First(p => p == TouchPhase.Ended);
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 800;
		public static bool lockCursor { get; set; }
	}

	public enum RuntimePlatform { Android }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static NetworkReachability internetReachability { get; internal set; }
		/// <summary>The folder that holds Resources/.</summary>
		public static string dataPath { get; internal set; } = AppContext.BaseDirectory.TrimEnd('/');

		/// <summary>The scene changes at the end of the frame: everything but the kept objects goes.</summary>
		public static void LoadLevel(string name) => Scene.pendingLevel = name;

		/// <summary>Every scene is in the build, so it is always fully streamed.</summary>
		public static float GetStreamProgressForLevel(string levelName) => 1;

		public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static void SetInt(string key, int value) => values[key] = value;
	}

	public class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }

		public string text { get; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			if (Scene.prefabs.TryGetValue(path, out GameObject prefab))
				return prefab;
			string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder))
				return null;
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
				return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			return null;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Starts the download at once; a coroutine that yields it resumes when it is done.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly string url;
		readonly Task<byte[]> download;

		public WWW(string url)
		{
			this.url = url;
			download = Fetch(url);
		}

		static async Task<byte[]> Fetch(string url)
		{
			Uri uri = new Uri(url);
			return uri.IsFile ? await File.ReadAllBytesAsync(uri.LocalPath) : await client.GetByteArrayAsync(uri);
		}

		public bool isDone => download.IsCompleted;
		public string error => download.IsFaulted ? download.Exception.GetBaseException().Message : null;
		public string text => System.Text.Encoding.UTF8.GetString(download.Result);
		/// <summary>The downloaded image; the stand-in keeps its bytes undecoded.</summary>
		public Texture2D texture => new Texture2D(0, 0) { name = url };
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
	}
}
