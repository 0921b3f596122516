/*
 * Main menu controller: shows cash and score and starts menu music. It also holds the static
 * selections (mission mode, level, star result) that level selection and gameplay read. Mode
 * buttons set SelectedMissionMode, play the mode tweens in reverse and refresh the level unlocks.
 * The store and free-cash buttons instantiate at most one popup at a time under this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class UIController : MonoBehaviour
{
    /// <summary>
    /// Static, so the values survive the scene load into gameplay. Mode and level are 1-based.
    /// </summary>
    public static int SelectedMissionMode = 1, SelectedLevel = 1, LevelStar = 1;
    public Text totalCash, totalScore;
    public GameObject storeUI;

    public GameObject freeCash;
    public GameObject moreGames;
    public TweenPosition[] missionModeAnim;


    LevelSelection levelSelection;
    SoundController soundController;
    GameObject PopUpObj;

    void OnEnable()
    {
    }

    // Use this for initialization
    void Start()
    {


        // Restores normal time, because UIManager sets the time scale to 0 on pause, game over and
        // level complete.
        Time.timeScale = 1;
        UpdateTotalCashUI();
        levelSelection = FindObjectOfType<LevelSelection>();
        soundController = FindObjectOfType<SoundController>();
        if (Constants.isMusicOn()) { soundController.MenuMusicPlay(); }

        TotalScoreUIUpdate();
        // Clears the stored flag that UIManager reads on its next Start.
        PlayerPrefs.SetInt("isPlayerDieOnce", 0);
    }

private void OnApplicationQuit()
        {
            // Stores the quit time as the text form of DateTime.ToBinary.
            PlayerPrefs.SetString("NowDate", System.DateTime.Now.ToBinary().ToString());
        }

    public void CurrencyPack(string val)
    {
    }

    public void TotalScoreUIUpdate()
    {
        totalScore.text = Constants.GetTotalScore().ToString();
    }

    //------ All Buttons Clicked------


    public void PressedMissionMode(int val)
    {
        SelectedMissionMode = val;
        PlayTweenAnim(1);
        levelSelection.CheckToUpdateLevelsUnlock();
        soundController.ButtonSoundPlay();

        print("SelectedMissionMode " + SelectedMissionMode);
    }

    public void ExitBtnClicked()
    {
        soundController.ButtonSoundPlay();
    }
    public void SettingBtnClicked()
    {
        soundController.ButtonSoundPlay();
    }
    public void DailyBonusBtnClicked()
    {
        soundController.ButtonSoundPlay();

    }

    public void MoreGameBtnClicked()
    {
        soundController.ButtonSoundPlay();
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en");
    }


    public void FreeCashBtnClicked()
    {
        soundController.ButtonSoundPlay();
        // The popup reference stays non-null while the instance lives, which blocks stacking.
        // Unity's null check reports a destroyed object as null, so the button works again once
        // the popup is destroyed.
        if (PopUpObj == null)
        {
            PopUpShow(freeCash);
        }
    }

    public void StoreBtnClicked()
    {
        soundController.ButtonSoundPlay();
        if (PopUpObj == null)
        {
            PopUpShow(storeUI);
        }
    }
    void PopUpShow(GameObject freeCash)
    {
        PopUpObj = Instantiate(freeCash);
        PopUpObj.gameObject.transform.SetParent(gameObject.transform, false);

    }

    /// <summary>
    /// animMode 1 plays every tween in reverse, which is how a mode pick uses it. Any other value,
    /// such as the 2 from LevelSelection's back button, plays them forward.
    /// </summary>
    public void PlayTweenAnim(int animMode)
    {

        for (int i = 0; i < missionModeAnim.Length; i++)
        {

            if (animMode == 1)
            {
                missionModeAnim[i].PlayReverse();


            }
            else
            {
                missionModeAnim[i].PlayForward();

            }

        }


    }


    public void UpdateTotalCashUI()
    {
        totalCash.text = Constants.GetTotalCash().ToString();
    }


}
