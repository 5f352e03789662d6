using UnityEngine;

public class MoveBullet : MonoBehaviour {

    public float speed = 1000f;

	// Use this for initialization
	void Start () {
        // The bullet is destroyed 5 seconds after it spawns.
        Destroy(gameObject, 5);
	}
	
	// Update is called once per frame
	void Update () {
        // Moves speed units along local X every frame, so the distance depends on frame rate. At
        // 60 fps, 1000 gives 60000 units per second.
        transform.Translate(speed, 0, 0);
	}
}
