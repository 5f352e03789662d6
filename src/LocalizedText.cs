using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Once at start, writes the localized value for key into this object's TextMesh if textMesh is
/// set, otherwise into its UI Text.
/// </summary>
public class LocalizedText : MonoBehaviour {

	public string key;
	public bool textMesh;
	
	// Use this for initialization
	void Start () {
		if (!textMesh)
			GetComponent<Text>().text = LocalizationManager.getInstance().GetLocalizedValue(key);
		else
			GetComponent<TextMesh>().text = LocalizationManager.getInstance().GetLocalizedValue(key);
	}   
	
}
