/*
 * After time counts down past zero, fades the renderer's alpha from 1 over three seconds, then
 * destroys the parent object.
 */
using UnityEngine;

public class Disappear : MonoBehaviour {
	public float time = 5;
	private float alpha = 1;

	void Update () {
		time -= Time.deltaTime;
		if (time < 0) {
			alpha -= Time.deltaTime / 3;
			Color color = this.GetComponent<Renderer>().material.color;
			color.a = alpha;
			this.GetComponent<Renderer>().material.color = color;
			if(alpha < 0)
				Destroy(this.transform.parent.gameObject);
		}
	}
}
