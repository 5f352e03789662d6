/*
 * Destroys its own object ten seconds after it starts.
 */
using UnityEngine;

public class DestroyBulletHole : MonoBehaviour {
	void Start () {
		Destroy (this.gameObject, 10);
	}
	
	void Update () {
	}
}
