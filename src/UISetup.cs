/*
 * Static helpers that tint a GameObject's Renderer material and emission to grey, red or green,
 * each going through setObjectColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISetup : MonoBehaviour {
    static Color disabledCOLOR = new Color(50f / 255, 50f / 255, 50f / 255);
    static Color enabledCOLOR = new Color(255f / 255, 50f / 255, 50f / 255);
    static Color shotCOLOR = new Color(50f / 255, 255f / 255, 50f / 255);

    static void setObjectColor(GameObject o, Color c) {
        // Renderer.material gives a per-object material instance, so other objects sharing the
        // material aren't recoloured.
        o.GetComponent<Renderer>().material.color = c;
        o.GetComponent<Renderer>().material.SetColor("_EmissionColor", c);
    }

    public static void setColorEnabled(GameObject o) {
        setObjectColor(o, enabledCOLOR);
    }

    public static void setColorDisabled(GameObject o) {
        setObjectColor(o, disabledCOLOR);
    }

    public static void setColorShot(GameObject o) {
        setObjectColor(o, shotCOLOR);
    }
}
