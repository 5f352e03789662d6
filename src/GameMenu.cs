using UnityEngine;

public class GameMenu : MonoBehaviour {
	void Start () {
		// Hides the panel at start; the find fails if it is already inactive.
		GameObject.Find ("ChooseControlPanel").active = false;
	}
	// Update is called once per frame
	void Update () {
	}
}
