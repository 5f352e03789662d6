using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButton : MonoBehaviour {

	/// <summary>
	/// The scene name must match a scene included in the build, or loading fails.
	/// </summary>
	public void GoToMenu()
	{
		SceneManager.LoadScene("GameOptions");
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
