/*
 * Holds a single GameObject reference assignable in the Inspector, with no behaviour.
 */
using UnityEngine;

public class OtherObject : MonoBehaviour {
    public GameObject obj;
}
