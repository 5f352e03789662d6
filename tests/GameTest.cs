using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new launch would: the game's statics as they first were, its own PlayerPrefs
/// file, a seeded Random and the console captured. Tests drive the game through the host's commands.
/// </summary>
public abstract class GameTest : IDisposable {
	static Dictionary<FieldInfo, object> firstStatics;
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter ();

	protected GameTest () {
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".json"));
		Console.SetOut (output);
		Relaunch (false);
	}

	public void Dispose () {
		Console.SetOut (console);
		Environment.SetEnvironmentVariable ("GALLERY_IMAGE", null);
		Input.SetAxis ("Vertical", 0);
		File.Delete (Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE"));
	}

	/// <summary>A new launch with the same PlayerPrefs: statics back to their first values, then the menu.</summary>
	protected static void Relaunch (bool start = true) {
		if (firstStatics == null) {
			firstStatics = new Dictionary<FieldInfo, object> ();
			foreach (Type t in typeof (ScoreCount).Assembly.GetTypes ()) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters)
						firstStatics[f] = f.GetValue (null);
				}
			}
		}
		foreach (var f in firstStatics)
			f.Key.SetValue (null, f.Value);
		UnityEngine.Random.InitState (7);
		if (start)
			Host.Start ();
	}

	protected static void Run (params string[] commands) {
		foreach (string c in commands)
			Host.Command (c);
	}

	/// <summary>From the menu into the range at the easy level, in the mode that the menu button opens.</summary>
	protected static void ToRange (string mode = "OpenChallengeMode") {
		Run ("click " + mode, "click EasyMode", "wait 0.6");
	}

	/// <summary>From the menu: takes the pistol and starts a round of the given mode.</summary>
	protected static void StartRound (string mode = "OpenChallengeMode") {
		ToRange (mode);
		Run ("shoot CasePistol", "shoot Pistol", "shoot StartButton");
	}

	protected static GameObject Find (string name) {
		return GameObject.Find (name);
	}

	protected static T Get<T> (string name) where T : class {
		return GameObject.Find (name).GetComponent<T> ();
	}

	protected static string Text (string name) {
		return Get<TextMesh> (name).text;
	}

	protected static bool Playing (string name) {
		return Get<AudioSource> (name).isPlaying;
	}

	protected static string Scene () {
		return SceneManager.GetActiveScene ().name;
	}

	/// <summary>Pulls the gaze trigger for one frame at what the head looks at.</summary>
	protected static void Pull () {
		GvrViewer.Instance.Triggered = true;
		PlayerLoop.Frame (Host.FrameTime);
		GvrViewer.Instance.Triggered = false;
	}
}
