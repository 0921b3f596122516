/*
 * Gameplay HUD controller. On Start it plays in-game music, resets the per-level statics, shows
 * the controls popup once and counts level starts for the rate-us prompt. Service tasks run as
 * countdowns: TaskTimerShow arms a timer of 5 to 9 seconds, and Update shows the task text each
 * frame. When the timer reaches zero, Update frees the player's rigidbody, advances the task
 * counter and reports completion. Game over, level complete and pause freeze play through
 * Time.timeScale and show their panels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{

    public GameObject gameOver, levelComplete, pause, controlSettings;
    public GameObject taskTimerPanel;
    public Text gameTotalTask_txt, eachTaskTimer_txt;
    [HideInInspector]
    public bool istasktimerStart;
    float localtasktimer;
    LevelManager levelManager;
    SoundController soundController;
    /// <summary>
    /// Indexed by counterOfTaskDone, and both arrays hold five entries.
    /// </summary>
    string[] TaskDescriptionList = new string[] { "Hi,\n Car Painting Start", "Hi,\n Car Washing Start", "Hi,\n Car Suspension Start", "Hi,\n Car Oil Changing Start", "Hi,\n Car Engine Repair Start" };
    string[] TaskDescriptionList2 = new string[] { "Proceed to the Paint Booth", "Proceed to the Wash and Vacuum Bay", "Proceed to the Scissor Lift for Suspension Repair", "Proceed to the Oil Change Bay", "Proceed to the Engine Tuning Bay" };
    public GameObject VehicleControlsPanel;

    /// <summary>
    /// Starts at -1 so that the UIGameTotalTask call in Start brings it to 0, the first task.
    /// </summary>
    int counterOfTaskDone = -1;
    public TweenPosition taskDesPanel;
    public Text msgTaskDoing;
    public GameObject crashedImg;
    public GameObject Rate_us;
    private VehicleCamera vehicleCamera;
    private PlayerController playerController;
    /// <summary>
    /// Static, so it carries across scene loads within a session. Start sets it to false when the
    /// stored flag is 0.
    /// </summary>
    public static bool isPlayerDieOnce = false;
    private bool isGameOver;
    public static bool isStarCollect;
    public static int RingCrossingCounter;
    public GameObject crashPopUp;
    public GameObject mainCam;
    public GameObject storeUI;
    public GameObject vehiclesBtn;
    GameObject genPopUpObj;
    void OnEnable()
    {


    }
    void Awake()
    {
        levelManager = FindObjectOfType<LevelManager>();
        vehicleCamera = FindObjectOfType<VehicleCamera>();
    }
    // Use this for initialization
    void Start()
    {




        UIGameTotalTask();
        
        soundController = FindObjectOfType<SoundController>();
        if (soundController != null)
        {
            soundController.IngameMusicPlay();
        }
        playerController = FindObjectOfType<PlayerController>();



        if (PlayerPrefs.GetInt("isPlayerDieOnce") == 0)
        {
            isPlayerDieOnce = false;
        }

        isStarCollect = false;
        RingCrossingCounter = 0;
        // Every level starts out worth one star.
        UIController.LevelStar = 1;
        ControlsSettingsPopUp();
        // Calls delay after 1 s and then every 3 s.
        InvokeRepeating("delay", 1f, 3f);
        InitRateUs();
    }
    private void InitRateUs()
    {

        if (!PlayerPrefs.HasKey("rate_us_popUp"))
        {
            PlayerPrefs.SetInt("rate_us_popUp", 0);
        }

        if (!PlayerPrefs.HasKey("rate_us_status"))
        {
            PlayerPrefs.SetInt("rate_us_status", 0);
        }
        // Counts each level start in PlayerPrefs, and this is the only place it is incremented.
        PlayerPrefs.SetInt("rate_us_popUp", PlayerPrefs.GetInt("rate_us_popUp") + 1);
        print("pop up counter " + PlayerPrefs.GetInt("rate_us_popUp"));


    }



    void ControlsSettingsPopUp()
    {
        // Shows the controls popup on the first level start only, then records that it was shown.
        if (PlayerPrefs.GetInt("ControlsPopUpOnceShow", 0) == 0)
        {
            GameObject popUp = Instantiate(controlSettings);

            popUp.transform.SetParent(transform, false);

            PlayerPrefs.SetInt("ControlsPopUpOnceShow", 1);


        }


    }


    // Update is called once per frame

    void Update()
    {
        if (istasktimerStart)
        {
            // Time.deltaTime is scaled, so the countdown halts while timeScale is 0.
            localtasktimer -= Time.deltaTime;
            TimeSpan time = TimeSpan.FromSeconds(localtasktimer);
            // For example, 7.4 s left is shown as 00h:00m:07s.
            eachTaskTimer_txt.text = string.Format("{0:D2}h:{1:D2}m:{2:D2}s", time.Hours, time.Minutes, time.Seconds);
            eachTaskTimer_txt.color = Color.green;
            
            // Re-sent every frame while the timer runs. It indexes with counterOfTaskDone, which
            // must stay below 5.
            PopUpShow_TaskDesciptionPanel(1, TaskDescriptionList[counterOfTaskDone]);
            VehicleControlsPanel.SetActive(false);
            if (localtasktimer <= 0)
            {
                // At zero, re-enables physics on the player and detaches it from any parent before
                // the vehicle controls return.
                FindObjectOfType<PlayerController>().GetComponent<Rigidbody>().isKinematic = false;

                if (FindObjectOfType<PlayerController>() != null) { FindObjectOfType<PlayerController>().transform.parent = null; }
                istasktimerStart = false;
                taskTimerPanel.SetActive(false);
                // Advances to the next task index.
                UIGameTotalTask();
                PopUpShow_TaskDesciptionPanel(2, "Task Completed!");

                VehicleControlsPanel.SetActive(true);
            }
        }





    }
    public void PopUpShow_TaskDesciptionPanel(int val, string des)
    {
        if (val == 1)
        {
            taskDesPanel.enabled = true;
            taskDesPanel.PlayForward();
            msgTaskDoing.text = des;
        }
        else
        {
            taskDesPanel.enabled = true;
            taskDesPanel.PlayReverse();
            msgTaskDoing.text = des;
        }


    }
    public void TaskTimerShow()
    {

        istasktimerStart = true;
        // A timer still running keeps its remaining time; only an expired one draws a new whole
        // number from 5 to 9.
        if (localtasktimer <= 0) { localtasktimer = UnityEngine.Random.Range(5, 10); }

        print("CounterOfTaskDone " + counterOfTaskDone);
              taskTimerPanel.SetActive(true);

    }

    public void SkipToContinueClick()
    {
        // Needs a running timer and more than 10 cash, so exactly 10 is refused. Zeroing the timer
        // lets the next Update complete the task.
        if (istasktimerStart && Constants.GetTotalCash() > 10)
        {
            localtasktimer = 0;
            Constants.ConsumeTotalCash(10);

        }
        else
        {
            print("popup show not enough cash");
        }

    }

    public void UIGameTotalTask()
    {
        counterOfTaskDone++;


    }
    void CurrentTaskMsg(string val)
    {
        print("index = " + counterOfTaskDone);

        gameTotalTask_txt.text = val;
        gameTotalTask_txt.color = Color.white;
    }
    //-------Delay Popups------



    public void VideoPopUpDelay()
    {
        Invoke("WatchVideoPopUpShow", 4);
    }



    public void WatchVideoPopUpShow()

    {
        crashPopUp.SetActive(true);
        vehiclesBtn.SetActive(false);
    }

    public void DelayPopUpShow(string val, float timeVal)
    {

        // Invoke finds the method by name on this component, so val must match a method name here.
        Invoke(val, timeVal);
        print("GameOver");
    }

    void InstantiatePopUp(GameObject obj)
    {
        GameObject popUp = Instantiate(obj);
        popUp.transform.SetParent(gameObject.transform, false);
    }

    public void GameOver()
    {
        // After the first call this latch makes every further call return at once.
        if (!isGameOver)
        {
            isGameOver = true;
        }
        else { return; }
        // timeScale 0 also stalls scaled Invoke delays and the task countdown until another screen
        // restores it.
        Time.timeScale = 0;
        gameOver.SetActive(true);
        if (soundController != null)
        {
            soundController.GameOverSound();
        }

        // Writes 0 to the stored flag while setting the static to true, so the static alone
        // carries the death into the next load.
        PlayerPrefs.SetInt("isPlayerDieOnce", 0);
        isPlayerDieOnce = true;
    }
    public void LevelComplete()
    {

        Time.timeScale = 0;
        levelComplete.SetActive(true);
        if (soundController != null)
        {
            soundController.LevelCompleteSound();
        }
    }
    public void GamePause()
    {
        MainCamStatus(false);
        Time.timeScale = 0;
        
        pause.SetActive(true);
    }


    public void Rateus_Yes()
    { 

       
        // Opens the store page for this app's identifier and records in PlayerPrefs that the user
        // chose to rate.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
            PlayerPrefs.SetInt("rate_us_status", 1);
            Rate_us.SetActive(false);

    }
    public void Rateus_No()
    { 
            


            Rate_us.gameObject.SetActive(false);
    }
    public void Rateus_Later()
    {
        
        
            Rate_us.gameObject.SetActive(false);
    }
    public void MainCamStatus(bool val)
    {
        mainCam.SetActive(val);

    }
void delay()
	{
		
		
	}
}
