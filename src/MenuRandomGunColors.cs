/*
 * Gives every gun in guns its own random opaque colour at start and keeps the colours in colors.
 */
using UnityEngine;

public class MenuRandomGunColors : MonoBehaviour {

    public GameObject[] guns;
    public Color[] colors;

	// Use this for initialization
	void Start () {
        // Replaces any colours set in the Inspector with one entry per gun.
        colors = new Color[guns.Length];
        for(int i = 0; i < guns.Length; i++)
        {
            colors[i] = new Color(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), 1.0f);
            guns[i].GetComponent<Renderer>().material.color = colors[i];
            Debug.Log("changed " + guns[i].name + " color to " + colors[i]);
        }
        
	}

}
