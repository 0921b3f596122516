using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the loading panel. The menu and the gameplay scene show the panel and then ask it to
/// load the next scene.
/// </summary>
public class Loading : MonoBehaviour
{
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
