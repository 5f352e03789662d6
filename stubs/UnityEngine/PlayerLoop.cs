// Stand-in for the Unity engine (not rebuilt here): the player loop that calls the scripts, and the
// engine services they use (Time, Debug, Application, Input, PlayerPrefs, Resources, JsonUtility).
// PlayerLoop.Frame, Resources.Register, Input.SetAxis and Input.SetButtonDown are not Unity's: the host
// and the tests drive frames, register prefabs and hold inputs with them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class PlayerLoop {
		internal class Invoke {
			public MonoBehaviour script;
			public string method;
			public float next, rate;
		}

		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<Invoke> invokes = new List<Invoke> ();
		internal static List<(Object obj, float at)> destroys = new List<(Object, float)> ();
		internal static float time;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>
		/// One frame: a scene asked for loads first; then Start for scripts not yet started, Update for
		/// active ones, the repeating invokes that are due, and last the destroys that are due.
		/// </summary>
		public static void Frame (float deltaTime) {
			SceneManager.LoadPending ();
			Time.deltaTime = deltaTime;
			time += deltaTime;
			var scripts = new List<MonoBehaviour> ();
			foreach (GameObject go in scene.ToArray ()) {
				foreach (Component c in go.components.ToArray ()) {
					if (c is MonoBehaviour b)
						scripts.Add (b);
				}
			}
			foreach (MonoBehaviour b in scripts) {
				if (!b.started && Runs (b)) {
					b.started = true;
					Call (b, "Start");
				}
			}
			foreach (MonoBehaviour b in scripts) {
				if (b.started && Runs (b))
					Call (b, "Update");
			}
			invokes.RemoveAll (i => !i.script);
			foreach (Invoke i in invokes.ToArray ()) {
				if (time >= i.next) {
					i.next += i.rate;
					Call (i.script, i.method);
				}
			}
			foreach (var d in destroys.ToArray ()) {
				if (d.at <= time) {
					destroys.Remove (d);
					DestroyNow (d.obj);
				}
			}
		}

		static bool Runs (MonoBehaviour b) {
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		/// <summary>Calls a script's message, if it has one; an exception is printed and the frame goes on.</summary>
		internal static void Call (MonoBehaviour b, string name) {
			var key = (b.GetType (), name);
			if (!methods.TryGetValue (key, out MethodInfo m)) {
				m = b.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			try {
				m?.Invoke (b, null);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}

		internal static void DestroyNow (Object obj) {
			if (obj.destroyed)
				return;
			obj.destroyed = true;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray ())
					DestroyNow (child.gameObject);
				go.transform.SetParent (null);
				scene.Remove (go);
				foreach (Component c in go.components)
					c.destroyed = true;
			} else if (obj is Component c) {
				c.gameObject.components.Remove (c);
			}
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message is null ? "Null" : message.ToString ());
		}

		public static void LogError (object message) {
			Log (message);
		}
	}

	public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Italian, Polish, Portuguese, Spanish, Turkish, Unknown }

	public static class Application {
		/// <summary>The language of the current culture, as Unity names it; Unknown where Unity has none.</summary>
		public static SystemLanguage systemLanguage {
			get {
				string englishName = CultureInfo.CurrentCulture.EnglishName.Split (" (")[0];
				return Enum.TryParse (englishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
			}
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL " + url);
		}
	}

	public static class Input {
		static Dictionary<string, float> axes = new Dictionary<string, float> ();
		static HashSet<string> buttonsDown = new HashSet<string> ();

		public static float GetAxis (string axisName) {
			return axes.TryGetValue (axisName, out float v) ? v : 0;
		}

		public static bool GetButtonDown (string buttonName) {
			return buttonsDown.Contains (buttonName);
		}

		public static void SetAxis (string axisName, float value) {
			axes[axisName] = value;
		}

		public static void SetButtonDown (string buttonName, bool down) {
			if (down)
				buttonsDown.Add (buttonName);
			else
				buttonsDown.Remove (buttonName);
		}
	}

	/// <summary>Kept in the JSON file that the setting PLAYERPREFS_FILE names (playerprefs.json by default).</summary>
	public static class PlayerPrefs {
		static string loadedFrom;
		static Dictionary<string, double> prefs;

		static string FilePath { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? "playerprefs.json"; } }

		static Dictionary<string, double> Prefs {
			get {
				if (loadedFrom != FilePath) {
					loadedFrom = FilePath;
					prefs = File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, double>> (File.ReadAllText (FilePath)) : new Dictionary<string, double> ();
				}
				return prefs;
			}
		}

		static void Set (string key, double value) {
			Prefs[key] = value;
			File.WriteAllText (FilePath, JsonSerializer.Serialize (prefs));
		}

		public static int GetInt (string key) {
			return Prefs.TryGetValue (key, out double v) ? (int)v : 0;
		}

		public static float GetFloat (string key) {
			return Prefs.TryGetValue (key, out double v) ? (float)v : 0;
		}

		public static void SetInt (string key, int value) {
			Set (key, value);
		}

		public static void SetFloat (string key, float value) {
			Set (key, value);
		}

		public static void DeleteAll () {
			Prefs.Clear ();
			File.WriteAllText (FilePath, "{}");
		}
	}

	/// <summary>Text assets are the files shipped in Resources beside the program; prefabs are the host's.</summary>
	public static class Resources {
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

		/// <summary>Takes the object out of the scene and keeps it as a prefab under its name.</summary>
		public static void Register (GameObject prefab) {
			prefab.LeaveScene ();
			prefabs[prefab.name] = prefab;
		}

		public static Object Load (string path) {
			return Load<Object> (path);
		}

		public static T Load<T> (string path) where T : Object {
			if (prefabs.TryGetValue (path, out GameObject prefab))
				return prefab as T;
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources");
			string[] files = Directory.Exists (dir) ? Directory.GetFiles (dir, path + ".*") : new string[0];
			return files.Length == 0 ? null : new TextAsset { name = path, text = File.ReadAllText (files[0]) } as T;
		}
	}

	public static class JsonUtility {
		public static T FromJson<T> (string json) {
			return JsonSerializer.Deserialize<T> (json, new JsonSerializerOptions { IncludeFields = true });
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		/// <summary>The host's builder for each scene name (not Unity's: there a scene is a file).</summary>
		public static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static string pending, active;

		/// <summary>Takes effect at the start of the next frame.</summary>
		public static void LoadScene (string sceneName) {
			pending = sceneName;
		}

		public static Scene GetActiveScene () {
			return new Scene { name = active };
		}

		internal static void LoadPending () {
			string sceneName = pending;
			pending = null;
			if (sceneName is null)
				return;
			if (!builders.ContainsKey (sceneName)) {
				Debug.LogError ("Scene '" + sceneName + "' couldn't be loaded: it is not in the build");
				return;
			}
			foreach (GameObject go in PlayerLoop.scene.ToArray ())
				PlayerLoop.DestroyNow (go);
			active = sceneName;
			builders[sceneName] ();
		}
	}
}
