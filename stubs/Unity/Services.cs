/*
 * Stand-in for Unity's platform services (UnityEngine, UnityEngine.SceneManagement): PlayerPrefs
 * kept for real in a JSON file (DISCODAVE_PREFS names it), JsonUtility on System.Text.Json,
 * Resources (objects the host registers, text files shipped under Resources/), Application,
 * Screen, SystemInfo, Debug, Camera, the Android Java bridge answering as a device without those
 * settings, and SceneManager.LoadScene, which destroys the scene and has the host build it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store _store;

		/// <summary>The file: DISCODAVE_PREFS, else discodave-prefs.json in the user's folder.</summary>
		public static string Path
		{
			get
			{
				return Environment.GetEnvironmentVariable("DISCODAVE_PREFS") ??
					System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "discodave-prefs.json");
			}
		}

		static Store Data
		{
			get
			{
				if (_store == null)
					_store = File.Exists(Path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(Path)) : new Store();
				return _store;
			}
		}

		internal static void Reload() { _store = null; }

		public static int GetInt(string key, int defaultValue = 0) { return Data.Ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Data.Strings.Remove(key); Data.Ints[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return Data.Strings.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Data.Ints.Remove(key); Data.Strings[key] = value; }
		public static bool HasKey(string key) { return Data.Ints.ContainsKey(key) || Data.Strings.ContainsKey(key); }
		public static void DeleteAll() { Data.Ints.Clear(); Data.Strings.Clear(); }
		public static void Save() { File.WriteAllText(Path, JsonSerializer.Serialize(Data)); }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), Options); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, Options); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		/// <summary>Host side: what Resources.Load(path) returns, as the project's Resources folder would hold it.</summary>
		public static void Register(string path, Object asset) { _assets[path] = asset; }
		internal static void Clear() { _assets.Clear(); }

		public static Object Load(string path)
		{
			if (_assets.TryGetValue(path, out var asset)) return asset;
			var file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}

		/// <summary>Every loaded object of the type, inactive ones included.</summary>
		public static T[] FindObjectsOfTypeAll<T>()
		{
			return Object.Scene.Concat(Object.Persistent).Distinct().SelectMany(g => g.GetComponentsInChildren<T>(true)).ToArray();
		}

		public static void UnloadUnusedAssets() { }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static bool runInBackground { get; set; }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>Set by Quit; the host ends the program when it sees it.</summary>
		public static bool QuitRequested { get; set; }
		public static void Quit() { Debug.Log("[app] quit"); QuitRequested = true; Engine.Broadcast("OnApplicationQuit"); }
		public static void OpenURL(string url) { Debug.Log("[app] open url " + url); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public static int width = 1080, height = 1920;
		public static float dpi = 320;
		public static int sleepTimeout { get; set; }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Object.Scene.SelectMany(g => g.GetComponentsInChildren<Camera>()).FirstOrDefault(c => c.CompareTag("MainCamera")); }
		}
	}

	/// <summary>Java bridge of a device without the asked-for settings: calls hand back Java objects, and values read null.</summary>
	public class AndroidJavaObject
	{
		public T Call<T>(string method, params object[] args) { return Answer<T>(); }
		internal static T Answer<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string field) { return Answer<T>(); }
		public T CallStatic<T>(string method, params object[] args) { return Answer<T>(); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public int buildIndex; }

	public static class SceneManager
	{
		/// <summary>Host side: builds the scene again, as the scene file would.</summary>
		public static Action<int> Builder;

		public static Scene GetActiveScene() { return new Scene(); }

		public static void LoadScene(int buildIndex)
		{
			Engine.UnloadScene();
			if (Builder != null) Engine.Load(() => Builder(buildIndex));
		}
	}
}
