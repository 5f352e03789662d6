using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOptions : MonoBehaviour
{
    /// <summary>
    /// These statics persist across scene loads and carry menu choices into the game scenes.
    /// </summary>
    public static bool vrEnabled = false; //= selected VR
    public static bool gamepadEnabled = false; //selected Gamepad
    public static bool gameRandomEnabled = true; // Random guns and lights
    public static int gameModeID = GAME_MODE_SHOOT_ALL; // ID of OPENED GAME MODE (arcade / challenge)
    public static int gameLevel = 1; // ID of SELECTED Game level (normal / hard) [1/2]
    public static bool setupOpened;       //We want to open setup once only - at first game launch
    public const int GAME_MODE_SHOOT_ALL = 1;
    public const int GAME_MODE_TIME_CHALLENGE = 2;
    public const int GAME_MODE_TERRORIST = 3;
    public const int GAME_MODE_PRACTICE = 4;

    public static int GAME_LEVEL_1_ORIGINAL = 1;
    public static int GAME_LEVEL_HARD_MODE = 2;
    public static int GAME_LEVEL_TERRORIST = 3;
    public static int GAME_LEVEL_PRACTICE = 4;

    /// <summary>
    /// ResetSetup indexes this as [gameLevel][gameModeID]. Level 1 with mode 2 gives 15 seconds,
    /// and level 2 with mode 2 gives 60. Both indices must stay within 0 to 5.
    /// </summary>
    public static float[][] LEVEL_TIME = {//   MODE 0 - dummy, never shows
                                      //   shoot all     time challenge    terrorist  training
              new float[] {0,                         0,                0,        6,   6,  6},     //LEVEL 0 - dummy, never shows
              new float[] {0,                         0,               15,        6,   6,  6},     //LEVEL 1 - shoot all  -  time challenge  -  terrorist  - training
              new float[] {0,                         0,               60,        6,   6,  6},     //LEVEL 2 - hard mode  -  time challenge  -  terrorist  - training
              new float[] {0,                         0,                6,        6,   6,  6},     //LEVEL 3 - terrorist  -  random hotspots -  medieval    - training
              new float[] {0,                         0,                6,        6,   6,  6},     //LEVEL 4 - training   -  random hotspots -  medieval    - training
              new float[] {0,                         0,                6,        6,   6,  6}
    };

    private static bool isViveBuild = false;

    public GameObject gameMenu;
    public GameObject gamepadMenu;
    public GameObject gameRandomMenu;
    public GameObject gameModeMenu;
    public GameObject gameMode;
	private Dictionary<string, string> localizedText;
	private string missingTextString = "Localized text not found";

    public static string getShareLink () {
        return "https://play.google.com/store/apps/details?id=eu.gartalia.vr.shootingrange";
    }

    /// <summary>
    /// Awake runs before any Start, so GvrViewer.Instance exists when Start switches VR mode off.
    /// </summary>
    void Awake()
    {
        GvrViewer.Create();
    }

    // Use this for initialization
    void Start() {
        GvrViewer.Instance.VRModeEnabled = false;

		// Hindi is taken from the thread culture before the SystemLanguage switch. Any language
		// not listed falls back to English.
		if (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "hi") {
			LocalizationManager.getInstance ().LoadLocalizedText (LocalizationManager.LANG_HINDI);
		} else {
			switch (Application.systemLanguage) {
				case SystemLanguage.Chinese:
				case SystemLanguage.ChineseSimplified:
				case SystemLanguage.ChineseTraditional:
					LocalizationManager.getInstance ().LoadLocalizedText (LocalizationManager.LANG_CHINESE);
					break;
				case SystemLanguage.Polish:
					LocalizationManager.getInstance ().LoadLocalizedText (LocalizationManager.LANG_POLISH);
					break;
				case SystemLanguage.German:
					LocalizationManager.getInstance ().LoadLocalizedText (LocalizationManager.LANG_GERMAN);
					break;
				case SystemLanguage.French:
					LocalizationManager.getInstance ().LoadLocalizedText (LocalizationManager.LANG_FRENCH);
					break;
				case SystemLanguage.Portuguese:
					LocalizationManager.getInstance ().LoadLocalizedText (LocalizationManager.LANG_PORTUGUESE);
					break;
				case SystemLanguage.Italian:
					LocalizationManager.getInstance ().LoadLocalizedText (LocalizationManager.LANG_ITALIAN);
					break;
				case SystemLanguage.Spanish:
					LocalizationManager.getInstance ().LoadLocalizedText (LocalizationManager.LANG_SPANISH);
					break;
				case SystemLanguage.Turkish:
					LocalizationManager.getInstance ().LoadLocalizedText (LocalizationManager.LANG_TURKISH);
					break;
				default:
					LocalizationManager.getInstance ().LoadLocalizedText (LocalizationManager.LANG_ENGLISH);
					break;
			}
		}

        // GetInt returns 0 for a missing key, so a fresh install counts as not yet set up.
        if (PlayerPrefs.GetInt("setupOpened") == 0)
        {
            setupOpened = false;
        }
        else
        {
            setupOpened = true;
        }
        Debug.Log(PlayerPrefs.GetInt("setupOpened"));
        if (!setupOpened)       //Setup is opened only at first launch, this property is saved in preferences
        {
            // Needs an object named SetupOpener with a Setup component. The flag is saved only
            // after OpenSetup returns.
            GameObject.Find("SetupOpener").GetComponent<Setup>().OpenSetup();

            PlayerPrefs.SetInt("setupOpened", 1);
            Debug.Log(PlayerPrefs.GetInt("setupOpened"));
        }

        gameModeMenu.SetActive(true);
	}



    public void GoBack() {
        gameModeMenu.SetActive(true);
        gameMode.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        Canvas.ForceUpdateCanvases();
    }

    public void OpenWithVREnabled()
    {
        vrEnabled = true;
        Canvas.ForceUpdateCanvases();
        Setup.Refresh();
    }

    public void OpenWithVRDisabled()
    {
        vrEnabled = false;
        Canvas.ForceUpdateCanvases();
        Setup.Refresh();
    }

    public void OpenWithGamepadEnabled()
    {
        gamepadEnabled = true;
        Canvas.ForceUpdateCanvases();
        Setup.Refresh();
    }
    public void OpenWithGamepadDisabled()
    {
        gamepadEnabled = false;
        Canvas.ForceUpdateCanvases();
        Setup.Refresh();
    }

    public void OpenArcadeMode() {
        
        gameModeID = GAME_MODE_SHOOT_ALL;
        gameRandomEnabled = true;

        // ResetSetup reads gameModeID, so the mode must be assigned before this call.
        ResetSetup();

        gameMode.SetActive(true);
        gameModeMenu.SetActive(false);
        Canvas.ForceUpdateCanvases();
    }

    public void OpenChallengeMode() {
        
        gameModeID = GAME_MODE_TIME_CHALLENGE;
        gameRandomEnabled = true;

        ResetSetup();

        gameMode.SetActive(true);
        gameModeMenu.SetActive(false);
        Canvas.ForceUpdateCanvases();
    }

    public void OpenWithRandom() {
        gameRandomEnabled = true;

        ResetSetup();

        gameMode.SetActive(true);
    }
    public void HardMode() {

        // LoadScene completes on the next frame, so gameLevel and the clock set on the following
        // lines are in place when the new scene starts.
        SceneManager.LoadScene("Hard");
        gameLevel = GAME_LEVEL_HARD_MODE;
        ButtonPress.timeCounter = LEVEL_TIME[gameLevel][gameModeID];
    }
    public void EasyMode() { //Normal mode 
        
        SceneManager.LoadScene("Strzelnica");
        gameLevel = GAME_LEVEL_1_ORIGINAL;
        ButtonPress.timeCounter = LEVEL_TIME[gameLevel][gameModeID];
    }

    /// <summary>
    /// Terrorist and Practice set gameModeID without calling ResetSetup, so the clock, score time
    /// and weapon keep their earlier values.
    /// </summary>
    public void Terrorist()
    {
        
        SceneManager.LoadScene("Strzelnica");
        gameLevel = GAME_LEVEL_TERRORIST;
        gameModeID = GAME_MODE_TERRORIST;
    }

    public void Practice()
    {

        SceneManager.LoadScene("Trening");
        gameLevel = GAME_LEVEL_PRACTICE;
        gameModeID = GAME_MODE_PRACTICE;
    }

    /// <summary>
    /// Uses whatever gameLevel holds when called. HardMode and EasyMode set the level later and set
    /// the clock again for it.
    /// </summary>
    private void ResetSetup() {
        ButtonPress.timeCounter = LEVEL_TIME[gameLevel][gameModeID];
        ScoreCount.scoreTime = 0;
        Shoot.weaponID = 0;
    }
}
