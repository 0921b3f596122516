/*
 * Runs the main menu. Buttons switch which panel is active, play a click through the
 * SoundController when sound is on, and report screens to AdsManager when it exists. Update
 * redraws the cash label from Constants every frame. The sound and music setters store 0 for on
 * and 1 for off in PlayerPrefs, then sync the toggles and the music source from those keys. A
 * remove-ads purchase subscribes a handler before starting the purchase, and the handler saves a
 * RemoveAds flag when the remove_ads product succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

public class MainMenuScript : MonoBehaviour
{
    public Text cashTxt;
    public GameObject quitPanel;
    public GameObject mainMenuPanel;
    public GameObject settingPanel;
    public GameObject privacyPanel;
    public Toggle Sounds, Musics;
    public AudioSource MusicSource;
    public AudioClip ClickSound;
    public GameObject loading;
    SoundController sC;
    public GameObject selectionPanel;
    public GameObject moreGames;
    public GameObject canvasObject;
    /// <summary>
    /// sC stays null when no SoundController is in the scene. Several handlers test it before
    /// playing a click.
    /// </summary>
    void Start()
    {
        sC = FindObjectOfType<SoundController>();

        if (AdsManager.Instance)
        {
            AdsManager.Instance.SetEvent("More Games Clicked");
            AdsManager.Instance.SetCanvas(canvasObject);
        }
    }
    void Update()
    {
        
        // Concatenating with string.Empty turns the int from GetTotalCash into text.
        cashTxt.text = string.Empty + Constants.GetTotalCash();
    }

    /// <summary>
    /// Acts as a back button. The first active panel, checked in the order main menu, settings,
    /// quit, selection, decides the step. From the main menu it opens the quit prompt; from the
    /// others it returns to the main menu. With none of the four active it does nothing.
    /// </summary>
    public void QuitButton()
    {
        if (Constants.isSoundOn() && sC)
        {
            sC.ButtonSoundPlay();
        }
        if (mainMenuPanel.activeSelf)
        {
            quitPanel.SetActive(true);
            mainMenuPanel.SetActive(false);
            if (AdsManager.Instance)
            {
                AdsManager.Instance.OnExitScreen();
                AdsManager.Instance.SetEvent("Exit Screen");
            }

        }
        else if (settingPanel.activeSelf)
        {
            mainMenuPanel.SetActive(true);
            settingPanel.SetActive(false);
        }
        else if (quitPanel.activeSelf)
        {
            quitPanel.SetActive(false);
            mainMenuPanel.SetActive(true);
        }
        else if (selectionPanel.activeSelf)
        {
            mainMenuPanel.SetActive(true);
            selectionPanel.SetActive(false);
            if (AdsManager.Instance)
            {
                AdsManager.Instance.SetEvent("Player Selection Screen");
            }
        }
    }
    public void SettingButton()
    {
        if (Constants.isSoundOn()&& sC)
        {
            sC.ButtonSoundPlay();
        }
        settingPanel.SetActive(true);
        mainMenuPanel.SetActive(false);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnSettingsScreen();
            AdsManager.Instance.SetEvent("Settings Screen");

        }

    }
    public void SelectionPanelBtn()
    {
        selectionPanel.SetActive(true);
        mainMenuPanel.SetActive(false);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.SetEvent("Player Selection Screen");
        }
    }
    public void ShowConsentPopup()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowConsentPopup();
        }
    }
    public void GamePlayButton()
    {
        if (Constants.isSoundOn() && sC)
        {
            sC.ButtonSoundPlay();
        }
        loading.SetActive(true);
        // The loading screen is shown before the GamePlay scene load is started.
        loading.GetComponent<Loading>().LoadScene("GamePlay");
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnLoading();
            AdsManager.Instance.HideBanner();
        }

    }

    public void RemoveAds(string id)
    {
        if (AdsManager.Instance)
        {
            // Each call adds another subscription, and none is removed here. After n calls, one
            // purchase result reaches Instance_OnItemPurchased n times.
            AdsManager.Instance.OnItemPurchased += new AdsManager.OnInappItemPurchase(Instance_OnItemPurchased);
            AdsManager.Instance.PurchaseProduct(id);
        }
    }


    void Instance_OnItemPurchased(bool _result, string _productID)
    {
        // Only a successful remove_ads result is stored. Other product ids and failed results are
        // ignored.
        if (_productID.Equals("remove_ads") && _result == true)
        {
            PlayerPrefs.SetString("RemoveAds", "true");
            if (AdsManager.Instance)
            {
                AdsManager.Instance.SetEvent("Remove Ads Purchased");
            }
        }
    }

    public void More_Games()
    {
        moreGames.SetActive(true);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.SetEvent("More Games Clicked");
        }
    }
    public void PrivacyPolicy()
    {
        privacyPanel.SetActive(true);
    }

    /// <summary>
    /// Closes the privacy panel, the same as PrivacyCancel.
    /// </summary>
    public void PrivacyView()
    {
        privacyPanel.SetActive(false);
    }

    public void PrivacyCancel()
    {
        privacyPanel.SetActive(false);
    }
    public void YesQuit()
    {
        if (Constants.isSoundOn())
        {
            sC.ButtonSoundPlay();
        }
        Application.Quit();

    }
    public void NoQuit()
    {
        if (Constants.isSoundOn())
        {
            sC.ButtonSoundPlay();
        }
        quitPanel.SetActive(false);
        mainMenuPanel.SetActive(true);
    }
    public void RateUs()
    {
        if (Constants.isSoundOn())
        {
            sC.ButtonSoundPlay();
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    /// <summary>
    /// A stored 0 means on. For example, setMusic(true) writes 0, so the music plays and the toggle
    /// reads on; setMusic(false) writes 1, which stops it. A missing key defaults to 0 and so
    /// counts as on.
    /// </summary>
    void musicSetting()
    {
        if (PlayerPrefs.GetInt("music", 0) == 0)
        {
            MusicSource.Play();
            Musics.isOn = true;
        }
        else
        {
            MusicSource.Stop();
            Musics.isOn = false;
        }
    }

    /// <summary>
    /// Uses the same mapping for sound, but it only sets the toggle.
    /// </summary>
    void soundSetting()
    {
        if (PlayerPrefs.GetInt("sound", 0) == 0)
        {
            Sounds.isOn = true;
        }
        else
        {
            Sounds.isOn = false;
        }
    }


    /// <summary>
    /// The click plays before the new value is written.
    /// </summary>
    public void setSound(bool s)
    {
        if (Constants.isSoundOn() && sC)
        {
            sC.ButtonSoundPlay();
        }
        if (s == true)
        {
            PlayerPrefs.SetInt("sound", 0);
            soundSetting();
            print("Sound bool" + s);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 1);
            soundSetting();
            print("Sound bool" + s);
        }
    }
    public void setMusic(bool m)
    {
        if (Constants.isSoundOn() && sC)
        {
            sC.ButtonSoundPlay();
        }
        if (m == true)
        {

            PlayerPrefs.SetInt("music", 0);
            musicSetting();
            print("Music bool" + m);
        }
        else
        {
            PlayerPrefs.SetInt("music", 1);
            musicSetting();
            print("Music bool" + m);
        }

        print("Music is " + m);
    }
}
