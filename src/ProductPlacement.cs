/*
 * Shows the images one by one on this renderer. It fades the material colour to fadeColor,
 * switches to the next image, then fades back and waits again.
 */
using UnityEngine;

public class ProductPlacement : MonoBehaviour {

	public Texture2D[] images;
	public Color fadeColor;
	public float fadeSpeed;
	public float time;
	private float timer;
	private float lerp;
	private int counter;
	private bool goBack;

	private Color taken;
	// Use this for initialization
	void Start () {
		taken = GetComponent<Renderer> ().material.color;
	}

	// Update is called once per frame
	void Update () {
		// Set every frame from counter, so the next image appears as soon as the fade-out ends.
		// images needs at least one entry.
		GetComponent<Renderer> ().material.SetTexture ("_MainTex", images [counter]);
		timer += Time.deltaTime;
		if (goBack) {
			Color c = new Color (Mathf.Lerp (fadeColor.r, taken.r, lerp), Mathf.Lerp (fadeColor.g, taken.g, lerp), Mathf.Lerp (fadeColor.b, taken.b, lerp));
			GetComponent<Renderer> ().material.color = c;
			if (lerp > 1f) {
				goBack = false;
				lerp = 0f;
				timer = 0f;
			}
			// Mathf.Lerp clamps t to 0..1. With fadeSpeed 2, each fade takes about half a second.
			lerp += Time.deltaTime * fadeSpeed;
		} else {
			// timer is reset only after the fade-back, so time measures the pause between one
			// fade-back and the next fade-out.
			if (timer > time) {
				Color c = new Color (Mathf.Lerp (taken.r, fadeColor.r, lerp), Mathf.Lerp (taken.g, fadeColor.g, lerp), Mathf.Lerp (taken.b, fadeColor.b, lerp));
				GetComponent<Renderer> ().material.color = c;
				if (lerp > 1f) {
					lerp = 0f;
					counter++;
					if (counter >= images.Length) {
						counter = 0;
					}
					goBack = true;
				}
				lerp += Time.deltaTime * fadeSpeed;
			}
		}
	}
}
