// Stand-in for the engine's services (no engine here): Debug log, Input and Screen set by the host, PlayerPrefs in a file, Application, SceneManager, Camera.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Lines go to EngineHost.Log, and to standard output only while EchoLog is set; nothing
		/// reaches a Unity console.
		/// </summary>
		static void Add(string line) { EngineHost.Log.Add(line); if (EngineHost.EchoLog) Console.WriteLine(line); }
		static string S(object m) { return m == null ? "Null" : m.ToString(); }
		public static void Log(object message) { Add(S(message)); }
		public static void LogWarning(object message) { Add("Warning: " + S(message)); }
		public static void LogError(object message) { Add("Error: " + S(message)); }
		public static void LogException(Exception e) { Add("Exception: " + e); }
		// Pauses the editor; there is no editor here.
		public static void Break() { }
	}

	public enum KeyCode { Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	public static class Input
	{
		static HashSet<object> held = new HashSet<object>();
		static Dictionary<object, int> downAt = new Dictionary<object, int>(), upAt = new Dictionary<object, int>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get; set; }

		// Keys and named buttons the host presses (down) and releases; the change shows in the next frame.
		public static void SetKey(KeyCode k, bool down) { Set(k, down); }
		public static void SetButton(string name, bool down) { Set(name, down); }
		static void Set(object k, bool down) { if (down ? held.Add(k) : held.Remove(k)) (down ? downAt : upAt)[k] = Time.frameCount + 1; }
		public static void SetAxis(string name, float v) { axes[name] = v; }
		internal static void ResetInput() { held.Clear(); downAt.Clear(); upAt.Clear(); axes.Clear(); mousePosition = Vector3.zero; touchCount = 0; }
		static bool At(Dictionary<object, int> d, object k) { int f; return d.TryGetValue(k, out f) && f == Time.frameCount; }

		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return At(downAt, k); }
		public static bool GetKeyUp(KeyCode k) { return At(upAt, k); }
		/// <summary>
		/// Returns exactly the value the host set, with no sensitivity or gravity smoothing, and 0
		/// for a name never set, whereas Unity smooths keyboard axes and throws an
		/// ArgumentException for an axis not set up in the Input Manager.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		/// <summary>
		/// A button name never set gives false here, where Unity throws an ArgumentException for a
		/// button not set up in the Input Manager.
		/// </summary>
		public static bool GetButtonDown(string name) { return At(downAt, name); }
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are plain settable values starting at 1280 by 720, whereas in Unity
		/// they are read-only and report the real window.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static bool fullScreen { get; set; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static PlayerPrefs() { Load(); }
		/// <summary>
		/// Prefs live in a tab-separated text file at GAME_PREFS_PATH, or at playerprefs.txt in the
		/// working directory, instead of the registry or plist store Unity uses.
		/// </summary>
		static string Path { get { return Environment.GetEnvironmentVariable("GAME_PREFS_PATH") ?? "playerprefs.txt"; } }
		internal static void Load()
		{
			prefs.Clear();
			if (!File.Exists(Path)) return;
			foreach (string line in File.ReadAllLines(Path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
				prefs[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}
		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in prefs)
				lines.Add((kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
			File.WriteAllLines(Path, lines);
		}
		static T Get<T>(string key, T defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		// The scripts are a phone game: they run as the Android player does.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void LoadLevel(int index) { Engine.RequestLoad(null, index, false); }
		public static void LoadLevel(string name) { Engine.RequestLoad(name, -1, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, -1, true); }
		/// <summary>
		/// Only logs the address; unlike Unity, nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// Saves the prefs and raises a flag for the host; unlike Unity, the process does not end
		/// here.
		/// </summary>
		public static void Quit() { PlayerPrefs.Save(); EngineHost.QuitRequested = true; }
	}

	public class ScriptableObject : Object { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main
		{
			get { foreach (Object c in FindObjectsOfType(typeof(Camera))) if (((Camera)c).enabled && ((Camera)c).CompareTag("MainCamera")) return (Camera)c; return null; }
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(Screen.width * 0.5f + p.x * f / p.z, Screen.height * 0.5f + p.y * f / p.z, p.z);
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Engine.RequestLoad(sceneName, -1, mode == LoadSceneMode.Additive); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { return Engine.RequestLoad(sceneName, -1, mode == LoadSceneMode.Additive); }
	}
}
