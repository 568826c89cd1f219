// Stand-in for the Unity engine API (UnityEngine): application, screen, time, input, saved
// preferences, resources and logging. The host feeds the input and the clock through PlayerLoop;
// Resources hands back a blank placeholder asset named by its path, as no art ships here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum ScreenOrientation { LandscapeLeft = 3 }

	public enum KeyCode { Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Application
	{
		internal static int? pendingIndex;
		internal static string pendingName;

		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsEditor;
		public static bool isEditor { get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>Takes effect after the current frame.</summary>
		public static void LoadLevel(int index) { pendingIndex = index; pendingName = null; }
		public static void LoadLevel(string name) { pendingName = name; pendingIndex = null; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		internal static float levelLoadedAt;
		public static float timeSinceLevelLoad { get { return time - levelLoadedAt; } }
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool held, down, up;
		internal static List<Touch> touchList = new List<Touch>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		/// <summary>In pixels from the bottom left, as in Unity.</summary>
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	/// <summary>Typed keys kept in memory; a key read as another type gives the default.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { }
	}

	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>A blank asset of the asked type, named by its path; the same one for the same path.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			if (!loaded.ContainsKey(key))
			{
				Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
				asset.name = path;
				if (asset is GUISkin)
					foreach (GUIStyle s in new[] { ((GUISkin)asset).button, ((GUISkin)asset).label })
						s.normal.background = s.active.background = new Texture2D { name = path };
				loaded[key] = asset;
			}
			return loaded[key];
		}
	}

	public static class Debug
	{
		public static void Log(object message) { PlayerLoop.Print("log: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Handheld
	{
		public static void Vibrate() { PlayerLoop.Print("vibrate"); }
	}
}
