using UnityEngine;

public class RotatingShield : MonoBehaviour {
    public float rotationSpeed;

	// Update is called once per frame
	void Update () {
        // Spins around local Z at rotationSpeed degrees per second, independent of frame rate.
        transform.Rotate(new Vector3(0, 0, 1), Time.deltaTime * rotationSpeed);
	}
}
