/*
 * Tracks bonus levels listed in luckyLevels: on start it finds the next unclaimed one at or beyond
 * the selected level and shows it, unlocking the bonus button on a level-clear screen that matches
 * it exactly. A claim adds a random cash reward, and disableCongratsPanel saves the claim and
 * moves to the next bonus level.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStatePanel : MonoBehaviour {

    public GameObject ref_HandPointing;
    public AudioClip CoinSound;
    //lucky 
    public int[] luckyLevels;
    int selectedLevel;
    int levelStatus;
    int currentLuckyLevel;
    public Text ref_BonusText;
    public Text ref_bonusMsg;
    public Button ref_Bonus_btn;
    public GameObject ref_congratsPanel;
    public Image ref_Locker;
    public Image ref_inventory;
    public Sprite[] ref_inventorySprites;
    int luckyNo;
    int luckyIndex;
    public bool isLevelClearState;

    SoundController soundController;
    void setLuckyLevelStatus()
    {
        selectedLevel = UIController.SelectedLevel;
        // Scans in array order and stops at the first match, so an ascending luckyLevels is
        // assumed; e.g. {5,10,15} at level 7 with index 1 unclaimed picks index 1 and shows level
        // 10. With no match nothing is shown or unlocked.
        for (int i = 0; i < luckyLevels.Length; i++)
        {
            levelStatus = PlayerPrefs.GetInt("luckyLevelStatus" + i, 0);
            if (selectedLevel <= luckyLevels[i] && levelStatus == 0)
            {
                luckyIndex = i;
                currentLuckyLevel = luckyLevels[i];
               
                ref_BonusText.text = "on Level: "+ currentLuckyLevel;
                updateBonusStatus();
                break;
            }
        }
    }
    void updateBonusStatus()
    {
        if (!isLevelClearState)
            return;
        // Requires an exact match, so clearing a level before the bonus level leaves the button
        // locked.
        if (selectedLevel == luckyLevels[luckyIndex])
        {

            ref_Bonus_btn.interactable = true;
            if (ref_HandPointing != null)
                ref_HandPointing.SetActive(true);
            if (ref_Locker != null)
                ref_Locker.enabled = false;
        }
    }

    void Start () {
        setLuckyLevelStatus();
        soundController = FindObjectOfType<SoundController>();
    }


    public void openStore()
    {
    }
    public void showRewardPOP()
    {
        // The upper bound is exclusive, so luckyNo runs from 1 to the sprite count and luckyNo - 1
        // is a valid sprite index; only 1, 2 and 3 carry a cash award.
        luckyNo = Random.Range(1, ref_inventorySprites.Length + 1);
        Debug.Log("HELLO "+ luckyNo);
        ref_inventory.sprite = ref_inventorySprites[luckyNo - 1];

        if (luckyNo == 1)
        {
            ref_bonusMsg.text = "You have been awarded with 100 Gold";
            Constants.SetTotalCash(100);
        }
        else if (luckyNo == 2)
        {
            ref_bonusMsg.text = "You have been awarded with 150 Gold";
            Constants.SetTotalCash(150);
        }
        else if (luckyNo == 3)
        {
            ref_bonusMsg.text = "You have been awarded with 200 Gold";
            Constants.SetTotalCash(200);
        }
        ref_congratsPanel.SetActive(true);
    }
    public void disableCongratsPanel()
    {
        PlayerPrefs.SetInt("luckyLevelStatus" + luckyIndex, 1);
        luckyIndex ++;
        // Clamps to the last index, so after the final bonus is claimed the same last level stays
        // on display instead of reading past the array.
        if(luckyIndex >= luckyLevels.Length)
        {
            luckyIndex = luckyLevels.Length - 1;
        }
        currentLuckyLevel = luckyLevels[luckyIndex];
        ref_BonusText.text = "On Level: " + currentLuckyLevel;
        ref_Bonus_btn.interactable = false;
        ref_congratsPanel.SetActive(false);
        if (ref_HandPointing != null)
            ref_HandPointing.SetActive(false);
        if (ref_Locker != null)
            ref_Locker.enabled = true;
    }
    // Update is called once per frame
    void Update () {
		
	}
    public void bonusClick()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        ref_congratsPanel.SetActive(true);
    }
    

}
