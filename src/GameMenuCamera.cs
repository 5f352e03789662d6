/*
 * Turns from a random 0–89 degree yaw at 2.1 degrees per second.
 */
using UnityEngine;

public class GameMenuCamera : MonoBehaviour {
	void Start () {
		transform.Rotate (0, Random.Range(0, 90), 0);
	}
	
	void Update () {
		this.transform.Rotate (0, 2.1f * Time.deltaTime, 0);
	}
}
