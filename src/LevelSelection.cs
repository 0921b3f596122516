/*
 * Drives the level-select screen for the current mission mode. It keeps a per-mode unlock count
 * and per-level star counts in PlayerPrefs, keyed by UIController.SelectedMissionMode. On Start
 * and whenever a mode is picked, CheckToUpdateLevelsUnlock locks all ten buttons, then re-enables
 * the unlocked ones in order and lights their earned stars. Clicking a level stores
 * UIController.SelectedLevel and shows that level's objective slots, and the play button loads
 * GamePlay through the Loading object. The static getters and setters let gameplay save unlocks
 * and stars for whichever mode and level are selected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// Indexed by level number minus one. Each entry needs at least three star objects, because
    /// DisableAllStars walks ten levels with three stars each.
    /// </summary>
    public Stars[] levelwiseStars;
    public GameObject Loading;
    /// <summary>
    /// Needs at least ten entries, and each must carry both a Button and an Image component.
    /// </summary>
    public GameObject[] levelList;
    /// <summary>
    /// Indices 0 to 2 are cycled across the unlocked levels, and index 3 is the locked look.
    /// </summary>
    public Sprite[] LevelImgList;
    private int levelImgIndex;
    public GameObject[] totalObjectivesList;
    /// <summary>
    /// Entry n-1 is the number of objective slots shown for level n in mode 1, and the next two
    /// arrays serve modes 2 and 3. For example, level 7 in mode 2 shows 4.
    /// </summary>
    private int[] EasyModeNoOfTask = new int[10] { 1, 2, 2, 2, 2, 2, 3, 3, 3, 3 };
    private int[] MediumModeNoOfTask = new int[10] { 2, 2, 3, 3, 3, 3, 4, 4, 4, 4 };
    private int[] HardModeNoOfTask = new int[10] { 3, 3, 3, 4, 4, 4, 4, 4, 4, 4 };
    public GameObject LevelUIPanel;
    UIController uiController;
    SoundController soundController;
    public GameObject playBtn;

    [System.Serializable]
    public class Stars
    {
        public string name;
        public GameObject[] totalStar;
    }

    void OnEnable()
    {

    }

    // Use this for initialization
    void Start()
    {
        Initialize();
        CheckToUpdateLevelsUnlock();
        uiController = FindObjectOfType<UIController>();
        soundController = FindObjectOfType<SoundController>();
    }
    void Initialize()
    {
        // Seeds the count at 1, so level 1 is playable the first time a mode is opened.
        string key = "MissionMode_" + UIController.SelectedMissionMode;
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 1);

        }
    }
    public static int GetTotalUnlockLevels()
    {
        return PlayerPrefs.GetInt("MissionMode_" + UIController.SelectedMissionMode);
    }
    /// <summary>
    /// Unlocks the next level only when the level just played equals the unlock count and is below
    /// 10. For example, with a count of 3, finishing level 3 gives 4, while finishing level 2
    /// leaves it at 3.
    /// </summary>
    public static void SetTotalUnlockLevels()
    {
        if (UIController.SelectedLevel < 10)
        {
            if (UIController.SelectedLevel == GetTotalUnlockLevels())
            {
                PlayerPrefs.SetInt("MissionMode_" + UIController.SelectedMissionMode, GetTotalUnlockLevels() + 1);
            }
        }


    }

    public static int GetTotalStarsInEachLevel(int levelno)
    {
        return PlayerPrefs.GetInt("MissionModeStars_" + UIController.SelectedMissionMode + "_" + levelno, 0);

    }
    /// <summary>
    /// Saves only when UIController.LevelStar beats the stored value. Then newVal is added to the
    /// stored count and clamped to 3. For example, stored 1 plus newVal 2 gives 3, and stored 2
    /// plus newVal 3 clamps to 3.
    /// </summary>
    public static void SetTotalStarsInEachLevel(int newVal)
    {
        if (UIController.LevelStar > GetTotalStarsInEachLevel(UIController.SelectedLevel))
        {
            int totalStars = GetTotalStarsInEachLevel(UIController.SelectedLevel) + newVal;
            if (totalStars > 3)
            {
                totalStars = 3;
            }
            PlayerPrefs.SetInt("MissionModeStars_" + UIController.SelectedMissionMode + "_" + UIController.SelectedLevel, totalStars);
        }
    }



    void DisableAllStars()
    {
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                levelwiseStars[i].totalStar[j].SetActive(false);
            }
        }
    }
    public void CheckToUpdateLevelsUnlock()
    {
        // Repeated here because a mode switch can reach a mode that has no key yet.
        Initialize();
        int unLockLevels = 0;
        int starUnlock = 0;
        // Locks every button first, so buttons enabled for a previous mode with more unlocks don't
        // stay enabled.
        for (int i = 0; i < 10; i++)
        {
            levelList[i].GetComponent<Button>().interactable = false;
            levelList[i].GetComponent<Image>().sprite = LevelImgList[3];
        }

        unLockLevels = GetTotalUnlockLevels();
        DisableAllStars();
        levelImgIndex = 0;
        // levelImgIndex runs 0, 1, 2, 0, and so on, so unlocked level i+1 uses sprite i mod 3.
        for (int i = 0; i < unLockLevels; i++)
        {
            levelList[i].GetComponent<Image>().sprite = LevelImgList[levelImgIndex];
            levelList[i].GetComponent<Button>().interactable = true;
            levelList[i].GetComponent<Image>().SetNativeSize();

            if (levelImgIndex == 2)
            {
                levelImgIndex = 0;
            }
            else
            {
                levelImgIndex++;
            }
            // Star keys use 1-based level numbers while the arrays are 0-based, hence i + 1.
            starUnlock = GetTotalStarsInEachLevel(i + 1);

            for (int j = 0; j < starUnlock; j++)
            {
                levelwiseStars[i].totalStar[j].SetActive(true);
            }
        }



    }

    /// <summary>
    /// val is the 1-based level number, and LevelObjectiveDescription uses it as val - 1 to index
    /// the task arrays.
    /// </summary>
    public void LevelsClick(int val)
    {
        LevelObjectiveDescription(val);
        UIController.SelectedLevel = val;
        playBtn.SetActive(true);
        soundController.ButtonSoundPlay();
     
    }

    public void PlayBtnClicked()
    {
        soundController.ButtonSoundPlay();
        Loading.SetActive(true);
        Loading.GetComponent<Loading>().LoadScene("GamePlay");

    }
    public void BackBtnClicked()
    {
        // Clears the objective slots after a 0.1 s wait, while the panel move and the tween below
        // happen at once.
        StartCoroutine(WaitForDelay(0));


        // Returns the level panel to x = 440 before the mode-button tweens play forward.
        LevelUIPanel.transform.localPosition = new Vector2(440, LevelUIPanel.transform.localPosition.y);

        uiController.PlayTweenAnim(2);
        playBtn.SetActive(false);
        soundController.ButtonSoundPlay();

    }
    IEnumerator WaitForDelay(int val)
    {
        yield return new WaitForSeconds(0.1f);
        if (val != 0)
        {

        }
        else
        {
            for (int i = 0; i < totalObjectivesList.Length; i++)
            {
                totalObjectivesList[i].SetActive(false);
               
            }
          
        }




    }
    void LevelObjectiveDescription(int val)
    {
        int noOfTask = 0;
        // A mode other than 1, 2 or 3 leaves noOfTask at 0, so every slot stays hidden.
        if (UIController.SelectedMissionMode == 1)
        {
            noOfTask = EasyModeNoOfTask[val - 1];

        }
       else if (UIController.SelectedMissionMode == 2)
        {
            noOfTask = MediumModeNoOfTask[val - 1];

        }
       else if (UIController.SelectedMissionMode == 3)
        {
            noOfTask = HardModeNoOfTask[val - 1];

        }
        for (int i = 0; i < totalObjectivesList.Length; i++)
        {
            totalObjectivesList[i].SetActive(false);
            
        }
        // totalObjectivesList must have at least as many entries as the largest task count, which
        // is 4.
        for (int i = 0; i < noOfTask; i++)
        {
            totalObjectivesList[i].SetActive(true);
           
        }

       


    }
}
