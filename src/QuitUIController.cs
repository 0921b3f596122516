/*
 * Handles the quit dialog. Yes plays the click sound and quits the application, and No plays it
 * and unloads unused assets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitUIController : MonoBehaviour
{

    public AudioClip clickClip;
    SoundController soundController;

    // Use this for initialization
    void Start()
    {
  
        soundController = FindObjectOfType<SoundController>();

    }
    public void YesPressed()
    {
        soundController.ButtonSoundPlay();
        Application.Quit();
    }

    public void NoPressed()
    {
        soundController.ButtonSoundPlay();
        Resources.UnloadUnusedAssets();
    }
}
