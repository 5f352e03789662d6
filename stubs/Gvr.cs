// Stand-in for the Google VR kit (a device, not here): the viewer and the head's flags that the game
// reads. The host sets Triggered for the frame in which it pulls the trigger.
using UnityEngine;

public class GvrViewer {
	public static GvrViewer Instance { get; private set; }
	public bool VRModeEnabled;
	public bool Triggered;

	/// <summary>Makes the one viewer, if there is none yet.</summary>
	public static void Create () {
		if (Instance == null)
			Instance = new GvrViewer ();
	}
}

public class GvrHead : MonoBehaviour {
	public bool mouseEnabled;
	public bool demandNoGyro;
}
