/*
 * Destroys the assigned object, not its own, when DestroyThis is called.
 */
using UnityEngine;

public class DestroyOnShot : MonoBehaviour
{
  public GameObject obj;

  public void DestroyThis()
  {
    Destroy(obj);
  }
}
