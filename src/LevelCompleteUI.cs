/*
 * Level-complete screen that awards a star when the player never died, saves unlock progress and
 * the best star count, then shows the bonus breakdown and adds it to the total score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelCompleteUI : BaseUI
{
    public Text levelBonus_lbl;
    public Text starCollectBonus_lbl;
    public Text ringBonus_lbl;
    public Text totalBonus_lbl;

    int levelBonus;
    int starBonus;
    int ringBonus;
    int totalBonus;

    public GameObject doubleBonusBtn;
    public AudioClip scoreCounter_Clip;

    private void OnEnable()
    {
        print("Total Energy " + PlayerPrefs.GetFloat("Energy"));
        // Adds one energy per enable while below 10, e.g. 9 becomes 10 and then stops rising.
        if(PlayerPrefs.GetFloat("Energy") < 10)
            PlayerPrefs.SetFloat("Energy", PlayerPrefs.GetFloat("Energy") + 1);
    }

    void Start () {
        if (UIManager.isPlayerDieOnce == false)
        {
            UIController.LevelStar++;
        }
        LevelSelection.SetTotalUnlockLevels();
        // Only raises the saved star count, so replaying a level for fewer stars keeps the best
        // result.
        if (LevelSelection.GetTotalStarsInEachLevel(UIController.SelectedLevel) < UIController.LevelStar)
        {
            LevelSelection.SetTotalStarsInEachLevel(UIController.LevelStar);
        }
        UpdateUI();

        
    }

    void UpdateUI ()
    {
        levelBonus = 100;

        if (UIManager.isStarCollect)
        {
            starBonus = 50;
        }
        else
        {
            starBonus = 0;
        }

        ringBonus =  UIManager.RingCrossingCounter * 5;
        // E.g. a collected star and 8 rings give 100 + 50 + 40 = 190, which is then added to the
        // total score.
        totalBonus = levelBonus + starBonus + ringBonus;

        levelBonus_lbl.text = string.Empty + levelBonus;
        starCollectBonus_lbl.text = string.Empty + starBonus;
        ringBonus_lbl.text = string.Empty + ringBonus;
        totalBonus_lbl.text = string.Empty + totalBonus;

        Constants.SetTotalScore(totalBonus);
    }
    public void NextPressed()
    {
        Time.timeScale = 1;
        Home();
    }
}
