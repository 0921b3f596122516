/*
 * Shared base for menu panels: each button handler plays the click sound when a SoundController
 * was found, then reloads the current scene, loads Main_Menu, resumes play or opens a sub-panel,
 * and enabling the panel may show the rate-us popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class BaseUI : MonoBehaviour
{
    SoundController soundController;
    UIManager uiManager;

    void OnEnable()
    {
        Increment();
    }
    void Start ()
    {
        soundController = FindObjectOfType<SoundController>();
        uiManager = FindObjectOfType<UIManager>();
    }
    public void Increment()
    {
        // Called from OnEnable, which can run before Start fills uiManager, so the lookup is
        // repeated here; a zero rate_us_status with a stored count of 3 or more shows the popup
        // and resets the count to 0.
        if (PlayerPrefs.GetInt("rate_us_status") == 0)
        {


            if (PlayerPrefs.GetInt("rate_us_popUp") >= 3)
            {
                PlayerPrefs.SetInt("rate_us_popUp", 0);
                uiManager = FindObjectOfType<UIManager>();
                uiManager.Rate_us.SetActive(true);
                print("enable pop up rate us 00");
            }
            print("enable pop up rate us ");
        }
    }

    //Menu btns---------
    public void Replay()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        // Time scale persists across scene loads, so it is reset before reloading or the new scene
        // would start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(Application.loadedLevel);
    }
    public void Home()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        Time.timeScale = 1;
        SceneManager.LoadScene("Main_Menu");
    }
    public void Resume()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        uiManager.MainCamStatus(true);
        Time.timeScale =  1;
        this.gameObject.SetActive(false);
    }
    
    public void VehicleSettingsClicked()
    {
        uiManager = FindObjectOfType<UIManager>();
        uiManager.controlSettings.SetActive(true);
    }
    public void StoreBtnClicked()
    {
        uiManager = FindObjectOfType<UIManager>();
        uiManager.storeUI.SetActive(true);
    }
}
