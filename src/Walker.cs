using UnityEngine;

public class Walker : MonoBehaviour {

    Vector3 moveDirection = Vector3.zero;
    public float velocity = 2;

    // Update is called once per frame
    void Update () {

        // get the input vector from keyboard or analog stick
        moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));

        // transforms direction from local space to world space
        moveDirection = Camera.main.transform.TransformDirection(moveDirection);

        // scale by speed
        moveDirection *= velocity * Time.deltaTime;
        // Zeroing y after the camera transform keeps motion horizontal when the camera is pitched.
        moveDirection.y = 0;
        transform.position += moveDirection;

    }
}
