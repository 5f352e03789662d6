/*
 * Keeps one shared instance that loads a language's key/value JSON from Resources and answers text
 * lookups by key. Unknown keys get a fallback message. LoadLocalizedText must run before
 * GetLocalizedValue, since the dictionary is only created there.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager
{
	public static string ACTIVE_LANG;

	public static string LANG_ENGLISH = "en";
	public static string LANG_CHINESE = "cn";
	public static string LANG_POLISH = "pl";
	public static string LANG_GERMAN = "de";
	public static string LANG_FRENCH = "fr";
	public static string LANG_HINDI = "hi";
	public static string LANG_SPANISH = "es";
	public static string LANG_PORTUGUESE = "pt";
	public static string LANG_ITALIAN = "it";
	public static string LANG_TURKISH = "tr";

	private static LocalizationManager instance;

	//Set custom positions for chinese!
	public static Vector3 cnArcadeWinBulletsPosition = new Vector3(-0.34f, 0.08f, 0.12f);
	public static Vector3 cnArcadeWinTimePosition = new Vector3(-0.34f, 0.26f, 0.56f);

	public static Vector3 cnChallengeWinBulletsPosition = new Vector3(-0.34f, 0.08f, 0.12f);
	public static Vector3 cnChallengeWinTimePosition = new Vector3(-0.34f, 0.26f, 0.54f);

	public static Vector3 cnChallengeLosePosition = new Vector3(-0.34f, 0.35f, 0);

	/// <summary>
	/// Built when the instance is created, before any language is set, so LoadLocalizedText builds
	/// it again.
	/// </summary>
	private string missingTextString = "Localized text for " + ACTIVE_LANG + " not found";

	private Dictionary<string, string> localizedText;
	private bool isReady = false;

	public static LocalizationManager getInstance()
	{
		if (instance == null)
		{
			instance = new LocalizationManager();
		}
		return (instance);
	}

	public void LoadLocalizedText(string lang)
	{
		ACTIVE_LANG = lang;
		missingTextString = "Localized text for " + ACTIVE_LANG + " not found";

		// A fresh dictionary per call drops the previous language's entries. If the asset is
		// missing, it stays empty and every lookup returns the fallback.
		localizedText = new Dictionary<string, string>();

		// For "pl" this loads the text asset named localizedText_pl.
		TextAsset mytxtData = Resources.Load<TextAsset>("localizedText_" + lang);
		Debug.Log(lang);
		Debug.Log(mytxtData);

		if (mytxtData != null)
		{
			Debug.Log("if");

			string dataAsJson = mytxtData.text;
			Debug.Log("Data as JSON = " + dataAsJson);

			LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);
			Debug.Log("Loaded data = " + loadedData);

			for (int i = 0; i < loadedData.items.Length; i++)
			{
				// Dictionary.Add throws on a repeated key, so each key may appear only once per
				// file.
				localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
			}
			// Never set back to false, so after one successful load it stays true even if a later
			// language has no asset.
			isReady = true;

		}

	}

	public string GetLocalizedValue(string key)
	{
		string result = missingTextString;
		if (localizedText.ContainsKey(key))
		{
			result = localizedText[key];
		}

		return result;

	}

	public bool GetIsReady()
	{
		return this.isReady;
	}

}
