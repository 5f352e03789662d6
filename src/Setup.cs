/*
 * Switches between a setup menu and a choice panel and shows which VR and gamepad options are
 * active. OpenSetup flips the shared setupEnabled flag and swaps the two panels. On opening, it
 * calls Refresh, which disables the button of each active option and enables its opposite, so only
 * the other choice can be pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Setup : MonoBehaviour
{

    public GameObject
        setupMenu,
        choice;
    /// <summary>
    /// Static, so it is shared across instances; it starts false, and the first OpenSetup call
    /// opens the menu.
    /// </summary>
    public static bool
        setupEnabled;



    public void OpenSetup()
    {
        if (!setupEnabled)
        {
            setupMenu.SetActive(true);
            choice.SetActive(false);
            setupEnabled = true;

            // Runs after the menu is activated, because GameObject.Find locates only active
            // objects.
            Refresh();
            
            
        }
        else
        {
            setupMenu.SetActive(false);
            choice.SetActive(true);
            setupEnabled = false;
        }
    }

    public static void Refresh()
    {
        //VR:

        if (GameOptions.vrEnabled == true)
        {
            GameObject.Find( "ButtonVR").GetComponent<Button>().interactable=false;
            GameObject.Find("ButtonNoVR").GetComponent<Button>().interactable = true;
        }
        else
        {
            GameObject.Find("ButtonVR").GetComponent<Button>().interactable = true;
            GameObject.Find("ButtonNoVR").GetComponent<Button>().interactable = false;
        }

        //Gamepad:

        if (GameOptions.gamepadEnabled == true)
        {
            GameObject.Find("ButtonGamepad").GetComponent<Button>().interactable = false;
            GameObject.Find("ButtonStandard").GetComponent<Button>().interactable = true;
        }
        else
        {
            GameObject.Find("ButtonGamepad").GetComponent<Button>().interactable = true;
            GameObject.Find("ButtonStandard").GetComponent<Button>().interactable = false;
        }




    }
}
