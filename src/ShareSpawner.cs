/*
 * Shows a confirm label one second after the object starts, then lets Share send an Android
 * text-share intent. The intent carries a localized message plus GameOptions.getShareLink().
 * Before one second has passed, Share only logs.
 */
using UnityEngine;

public class ShareSpawner : MonoBehaviour
{
    private void Start()
    {
        confirmTXT.GetComponent<Renderer>().enabled = false;
    }

    private void Update()
    {
        timeAlive += Time.deltaTime;
        if (timeAlive > 1f)
        {
            confirmTXT.GetComponent<Renderer>().enabled = true;
            // Once past one second, both stay set on every frame while timeAlive keeps growing.
            isClickable = true;
        }
    }


    public void Share()
    {
        Debug.Log("Share text = " + LocalizationManager.getInstance().GetLocalizedValue("shareText"));
        if (isClickable)
        {
            // Builds an ACTION_SEND intent with a subject, the text and a plain-text type, then
            // starts it from Unity's current activity through Android Java classes.
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "VR Shooting Range");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), LocalizationManager.getInstance().GetLocalizedValue("shareText")+" " + GameOptions.getShareLink());
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
    }

    public GameObject confirmTXT;

    private float timeAlive;
    private bool isClickable;

}
