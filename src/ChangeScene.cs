/*
 * Loads a named scene, or opens a URL through Unity's Application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
  public void Change(string name)
  {
    SceneManager.LoadScene(name);
  }

  public void OpenURL(string url)
  {
    Application.OpenURL(url);
  }
}
