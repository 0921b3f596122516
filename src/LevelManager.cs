/*
 * Runs one gameplay scene's level flow. A LevelManager registers itself in a static field. Its
 * public counters drive level state changes. Button handlers show or hide the objective, pause,
 * game-over and level-complete panels. Update is the hub: it counts down the remove-ads prompt
 * timer, fails a car mission or spawns police after civilian kills, ends a rampage after enough
 * kills, and refreshes the HUD each frame. Panels that halt play set the current vehicle's
 * Rigidbody kinematic, and the closing buttons clear it again. Delayed steps go through Invoke by
 * method name, so those methods must keep their names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
  
    /// <summary>
    /// Level phases that Update and the panel handlers branch on; Default is the free-roam state in
    /// which the ads timer runs and police can spawn.
    /// </summary>
    public enum LevelState
    {
        Default,
        Start,
        Complete,
        Failed,
        RampageStart,
        TargetMissionStart,
        FlyingMission,
    }
   
    public LevelState levelState;
    public PlayerState playerState = PlayerState.Walk;
    /// <summary>
    /// What the player is controlling; Update tests only CarDrive, BikeDrive and Walk, so Fly skips
    /// those checks.
    /// </summary>
    public enum PlayerState
    {
        CarDrive,
        BikeDrive,
        Walk,
        Fly
    }
    
    /// <summary>
    /// Set in OnEnable to the most recently enabled instance; Update reads player state through it
    /// rather than through this.
    /// </summary>
    public static LevelManager _levelManager;
    public GameObject flyingPoint1;
    public GameObject flyingPoint2;
    public GameObject flyingPoint3;
    public int killCounter;
    public int civilian_Police_Counter;
    /// <summary>
    /// Civilian kills since the last reset: at 3 it fails a Start-state car mission, or in Default
    /// it spawns police and goes back to 0.
    /// </summary>
    public int civilianCounter;
    /// <summary>
    /// Rampage kills; reaching 5 during RampageStart schedules LevelComplete.
    /// </summary>
    public int rampage_Counter;
    public GameObject[] TotalLevelList;
    /// <summary>
    /// Spawn points; Start picks an index from 0 to 4, so at least five entries are needed.
    /// </summary>
    public GameObject[] PlayerPos;
    public GameObject Player;
    public GameObject ObjectivePanel;
    public GameObject GamePlayPanel;
    public GameObject okbutton;
    public GameObject pausePanel;
    public GameObject gameOverObj;
    public GameObject gameOverObj1;
    public GameObject levelCompleteObj;
    public string[] LevelObj;
    public GameObject policeMan;
    public GameObject loadingObj;
    /// <summary>
    /// Police spawn points; PoliceManSpawner picks index 0 or 1, so at least two entries are
    /// needed.
    /// </summary>
    public Transform[] policeManInst;
    private string story;
    public Text LevelObjtxt;
    /// <summary>
    /// Vehicle frozen through isKinematic while a blocking panel is up and released when it closes;
    /// every use checks it for null.
    /// </summary>
    public GameObject tempVehicle;
    SoundController sC;
    int MissionMode;
    int selectedLevelNo;

    public bool isDead;
    public bool _police;
    public GameObject policeActiveImg;
    public GameObject CivilianKillImage;
    public GameObject playerKilledObj;
    PlayerDamage playerdmg;
    public GameObject playerCar;

    public Text killsTxt;
    public Text healthTxt;
    public Text cashTxt;
    public Text rmpgKillTxt;

    PickUpManager ref_PickUp;

    public GameObject rampageKillImg;
    public GameObject killCivilians;

    bool gameOver;
    public Material[] skyBoxMaterials;
    /// <summary>
    /// Stops LevelComplete being scheduled more than once per rampage; cleared by
    /// LevelCompleteOKButton.
    /// </summary>
    bool rampageComplete;
    public GameObject completeSelectedMission;
    public GameObject pickACar;
    public GameObject leftCar;
    public GameObject leftBike;
    /// <summary>
    /// Seconds until the remove-ads prompt; reset to 240 (four minutes) whenever the prompt is
    /// answered.
    /// </summary>
    public float adsTimer;



    public GameObject removeAdsPanel;

    /// <summary>
    /// Resets time scale to 1 and registers this instance as the shared _levelManager before any
    /// Update reads it.
    /// </summary>
    private void OnEnable()
    {
        Time.timeScale = 1.0f;
        _levelManager = this;
    }

    void Start()
    {
        removeAdsPanel.SetActive(false);

        adsTimer = 60 * 4;
        RenderSettings.skybox = skyBoxMaterials[0];
        loadingObj.SetActive(false);
        killCivilians.SetActive(false);
        rampageKillImg.SetActive(false);

        if (ref_PickUp == null)
        {
            ref_PickUp = FindObjectOfType<PickUpManager>();
        }

        Player = GameObject.FindGameObjectWithTag("Player");
        pausePanel.SetActive(false);
        GamePlayPanel.SetActive(true);
        okbutton.SetActive(false);
        gameOverObj.SetActive(false);
        levelCompleteObj.SetActive(false);
        playerKilledObj.SetActive(false);

        // Integer Random.Range excludes the upper bound, so rPos is 0 to 4.
        int rPos = Random.Range(0, 5);

        Player.transform.position = PlayerPos[rPos].transform.position;
        Player.transform.rotation = PlayerPos[rPos].transform.rotation;

        sC = FindObjectOfType<SoundController>();
        playerdmg = FindObjectOfType<PlayerDamage>();

        if (AdsManager.Instance)
        {
            AdsManager.Instance.HideBanner();
        }

        // Seeds both prefs on first run so the string checks in Update find a value; the countdown
        // runs only while RemoveAds is exactly "false".
        if (!PlayerPrefs.HasKey("BuyAds"))
        {
            PlayerPrefs.SetString("BuyAds", "NClicked");
        }
        if (!PlayerPrefs.HasKey("RemoveAds"))
        {
            PlayerPrefs.SetString("RemoveAds", "false");
        }
    }


    /// <summary>
    /// Lighter failure path: shows the second game-over panel and notifies the ads manager without
    /// touching checkpoint state.
    /// </summary>
    public void LevelFailed1()
    {
        gameOverObj1.SetActive(true);

        if (sC != null)
        {

            sC.GameOverSound();
        }

        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnGameFail();
        }
    }

    /// <summary>
    /// Run via Invoke three seconds after a civilian-kill failure. It re-enables the collider on
    /// the checkPoint that owns the child LevelPoints so the mission can be started there again. It
    /// then hides every active point and the LevelPoints object and shows the game-over panel.
    /// </summary>
    public void LevelFailed()
    {
        gameObject.GetComponentInChildren<LevelPoints>().GetComponentInParent<checkPoint>().GetComponent<BoxCollider>().enabled = true;

        if (tempVehicle != null)
        { tempVehicle.GetComponent<Rigidbody>().isKinematic = true; }

        print("Game Over");
           
        LevelPoints levelPointsComp = GetComponentInChildren<LevelPoints>();
        if (levelPointsComp.points != null)
        {
            sC.GetComponent<AudioSource>().Stop();
            for (int i = 0; i <= levelPointsComp.points.Length - 1; i++)
            {
                if (levelPointsComp.points[i].activeSelf)
                {
                    levelPointsComp.points[i].SetActive(false);
                    print("Points Lenght" + levelPointsComp.points.Length);

                }
            }
        }

      
        levelPointsComp.gameObject.SetActive(false);
        gameOverObj.SetActive(true);


        if (sC != null)
        {
          
            sC.GameOverSound();
        }

        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnGameFail();
        }
    }

    /// <summary>
    /// Accepting the prompt records the click and restarts the countdown. The result handler is
    /// subscribed before the remove_ads purchase starts so the callback is not missed, then the
    /// frozen vehicle is released.
    /// </summary>
    public void RemoveAdsYes()
    {
        if (removeAdsPanel.activeSelf)
        {
            removeAdsPanel.SetActive(false);
        }

        adsTimer = 60 * 4;
        PlayerPrefs.SetString("BuyAds", "Clicked");


        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnItemPurchased += new AdsManager.OnInappItemPurchase(Instance_OnItemPurchased);
            AdsManager.Instance.PurchaseProduct("remove_ads");
        }
        if (tempVehicle != null)
        { tempVehicle.GetComponent<Rigidbody>().isKinematic = false; }

    }
    /// <summary>
    /// Marks ads removed only for a successful remove_ads result, which stops Update's countdown
    /// for good. It unsubscribes itself after any result so repeated prompts do not stack handlers;
    /// removing with a new delegate works because delegates compare equal by target and method.
    /// </summary>
    private void Instance_OnItemPurchased(bool _result, string _productID)
    {
        if (_productID.Equals("remove_ads") && _result == true)
        {
            PlayerPrefs.SetString("RemoveAds", "true");
            if (AdsManager.Instance)
            {
                AdsManager.Instance.SetEvent("Remove Ads Purchased");
            }

        }
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnItemPurchased -= new AdsManager.OnInappItemPurchase(Instance_OnItemPurchased);
        }
    }

    /// <summary>
    /// Declining restarts the 240-second countdown, closes the prompt and unfreezes the vehicle.
    /// </summary>
    public void RemoveAdsNo()
    {
        adsTimer = 60 * 4;
        if (removeAdsPanel.activeSelf)
        {
            removeAdsPanel.SetActive(false);
        }
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnGamePause();
        }
            if (tempVehicle != null)
        { tempVehicle.GetComponent<Rigidbody>().isKinematic = false; }

    }
    void Update()
    {
        // While the timer is non-negative it counts down. Once it drops below zero, the second
        // branch shows the prompt and freezes the vehicle every frame until a RemoveAds handler
        // resets it. At 240 seconds and 60 fps that takes about 14,400 frames.
        if (adsTimer >= 0 && levelState == LevelState.Default && PlayerPrefs.GetString("RemoveAds").Equals("false"))
        {
            adsTimer -= Time.deltaTime;
        }
        else if(adsTimer <= 1 && levelState == LevelState.Default && PlayerPrefs.GetString("RemoveAds").Equals("false"))
        {
            if (removeAdsPanel)
            {
                removeAdsPanel.SetActive(true);
            }
           if(tempVehicle != null)
            { tempVehicle.GetComponent<Rigidbody>().isKinematic = true; }
        }


        // Exactly three civilian kills while driving fail the mission; switching to Failed keeps
        // this branch from rescheduling, and LevelFailed runs three seconds later.
        if (levelState == LevelState.Start && _levelManager.playerState == PlayerState.CarDrive)
        {

            if (civilianCounter == 3)
            {
                levelState = LevelState.Failed;
                civilianCounter = 0;
                Invoke("LevelFailed", 3f);
            }
        }

        if (levelState == LevelState.RampageStart)
        {
            if (_levelManager.playerState == PlayerState.Walk || _levelManager.playerState == PlayerState.BikeDrive || _levelManager.playerState == PlayerState.CarDrive)
            {
                rampageKillImg.SetActive(true);
                killCivilians.SetActive(true);

                if (rampageKillImg.activeSelf)
                {
                    rmpgKillTxt.text = rampage_Counter.ToString();
                }

                // During a rampage, any Human-tagged object named with Unity's clone suffix of the
                // police prefab is destroyed, scanned each frame while the spawned police
                // reference is still set.
                if (_levelManager.police != null)
                {
                    GameObject[] allObjects = GameObject.FindGameObjectsWithTag("Human");
                    if (allObjects != null)
                    {
                        foreach (GameObject _object in allObjects)
                        {
                            if (_object.gameObject.name == "Police(Clone)")
                            {
                                Destroy(_object, 0f);
                            }
                        }
                    }
                    print("policeman destroy");
                }

                // Five kills end the rampage; setting the flag and zeroing the counter keep
                // LevelComplete from being scheduled again during its three-second delay.
                if (rampage_Counter >= 5 && rampageComplete == false)
                {
                    rampageComplete = true;
                    rampage_Counter = 0;
                    Invoke("LevelComplete", 3f);
                }
            }
        }

        // In free roam every third civilian kill spawns police, since the spawner resets the
        // counter.
        if (levelState == LevelState.Default)
        {
            if (_levelManager.playerState == PlayerState.CarDrive || _levelManager.playerState == PlayerState.BikeDrive || _levelManager.playerState == PlayerState.Walk)
            {
                if (civilianCounter >= 3)
                {
                    PoliceManSpawner();
                }
            }
        }

        // HUD refreshed every frame; playerdmg is found in Start and must exist.
        healthTxt.text = playerdmg.playerHealth.ToString();
        killsTxt.text = killCounter.ToString();
        cashTxt.text = "" + Constants.GetTotalCash();
    }

    /// <summary>
    /// Called via Invoke after a rampage. For objectives 5 and 6 it re-enables the matching trigger
    /// collider, found by object name, so that rampage can start again. It then stops music, shows
    /// the complete panel, passes 1000 to Constants.SetTotalCash, hides the rampage HUD and
    /// restores health to 100.
    /// </summary>
    void LevelComplete()
    {
        if (tempVehicle != null)
        { tempVehicle.GetComponent<Rigidbody>().isKinematic = true; }

        if (levelObjNo == 5)
        {
            GameObject.Find("Rampage1").GetComponent<BoxCollider>().enabled = true;
        }
        else if (levelObjNo == 6)
        {
            GameObject.Find("Rampage2").GetComponent<BoxCollider>().enabled = true;
        }

        if (sC)
        {
            sC.GetComponent<AudioSource>().Stop();
        }

        levelState = LevelState.Complete;

        levelCompleteObj.SetActive(true);
        Constants.SetTotalCash(1000);

        print("Rampage Level Complete");
       

        if (rampageKillImg.activeSelf)
        {
            rampageKillImg.SetActive(false);
        }
        if (killCivilians.activeSelf)
        {
            killCivilians.SetActive(false);
        }

        playerdmg.playerHealth = 100;

        if (sC != null)
        {
          
            sC.LevelCompleteSound();
        }

        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnGameComplete();
        }
    }

    /// <summary>
    /// OK button of the objective panel, shown only after PlayText finishes typing; it unfreezes
    /// the vehicle and switches back to the gameplay HUD and music.
    /// </summary>
    public void Done()
    {
        if (tempVehicle != null)
        { tempVehicle.GetComponent<Rigidbody>().isKinematic = false; }

        ObjectivePanel.SetActive(false);
        GamePlayPanel.SetActive(true);
        if (sC != null)
        {
            sC.ButtonSoundPlay();
        }

        print("Ok Button Pressed");
        if (sC != null)
        {
            sC.IngameMusicPlay();
        }
    }

    /// <summary>
    /// 1-based objective number: CoroutinePlay reads LevelObj[levelObjNo - 1], and LevelComplete
    /// checks for 5 and 6.
    /// </summary>
    public int levelObjNo;

    public void CoroutinePlay()
    {
        // For example, levelObjNo 3 shows LevelObj[2]; a value of 0 would index -1 and throw.
        story = LevelObj[levelObjNo - 1];

        print("Level Objective Index :" + levelObjNo);

        // Stops a typewriter effect already running so two never write into the same text.
        StopAllCoroutines();
        StartCoroutine(PlayText());
    }

    /// <summary>
    /// Closes the mission game-over panel and returns to free roam with full health.
    /// </summary>
    public void GameOverOKButton()
    {

        if (tempVehicle != null)
        { tempVehicle.GetComponent<Rigidbody>().isKinematic = false; }

        gameOverObj.SetActive(false);
        levelState = LevelState.Default;
        playerdmg.playerHealth = 100;
        if (sC != null)
        {
            sC.ButtonSoundPlay();
        }
    }
    /// <summary>
    /// Player-death recovery: resets health, the civilian counter and the death animation
    /// parameter, then hides the killed panel one second later through replay.
    /// </summary>
    public void PlayerGameOverOkButton()
    {
        if (sC != null)
        {
            sC.ButtonSoundPlay();
        }
        levelState = LevelState.Default;
        playerdmg.playerHealth = 100;

        if (tempVehicle != null)
        { tempVehicle.GetComponent<Rigidbody>().isKinematic = false; }

        civilianCounter = 0;
        playerdmg.anim.SetInteger("Player", 0);
        playerdmg.isDied = false;
        Invoke("replay", 1f);
    }
    void replay()
    {
        playerKilledObj.SetActive(false);
    }

    /// <summary>
    /// Loads the menu scene through the Loading component and shows the banner that Start hid.
    /// </summary>
    public void BackToMenu()
    {
        if (sC != null)
        {
            sC.ButtonSoundPlay();
        }
        loadingObj.SetActive(true);
        loadingObj.GetComponent<Loading>().LoadScene("Main_Menu");

        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnHomeButton();
            AdsManager.Instance.ShowBanner();
        }
    }

    public void RestartButton()
    {
        if (sC != null)
        {
            sC.ButtonSoundPlay();
        }

        // Reloads the current scene by index, which resets all scene state including this manager.
        SceneManager.LoadScene(Application.loadedLevel);

        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnReplayButton();
        }
    }
    /// <summary>
    /// Freezes the vehicle and shows the pause panel; time scale is not changed here, and
    /// ResumeButton forces it to 1.
    /// </summary>
    public void PauseButton()
    {
        if (sC != null)
        {
            sC.ButtonSoundPlay();
        }
        pausePanel.SetActive(true);

        if (tempVehicle != null)
        { tempVehicle.GetComponent<Rigidbody>().isKinematic = true; }



        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnGamePause();
            AdsManager.Instance.SetEvent("Game Paused");
        }
    }

    public void ResumeButton()
    {
        if (sC != null)
        {
            sC.ButtonSoundPlay();
        }
        pausePanel.SetActive(false);

        if (tempVehicle != null)
        { tempVehicle.GetComponent<Rigidbody>().isKinematic = false; }

        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Clears rampageComplete so a later rampage can complete again, returns to Default and resets
    /// the skybox to the first material.
    /// </summary>
    public void LevelCompleteOKButton()
    {
        rampageComplete = false;
        if (sC != null)
        {
            sC.ButtonSoundPlay();
        }

        levelCompleteObj.SetActive(false);
        levelState = LevelState.Default;

        if (tempVehicle != null)
        { tempVehicle.GetComponent<Rigidbody>().isKinematic = false; }


        if (skyBoxMaterials[1])
        {
            RenderSettings.skybox = skyBoxMaterials[0];
        }
    }

    void deactivated()
    {
        policeActiveImg.SetActive(false);
    }

    public GameObject police;

    /// <summary>
    /// Random.Range(0, 2) gives 0 or 1. The new instance is kept in police, which Update's rampage
    /// branch checks before clearing police, and the alert image hides after three seconds via
    /// deactivated.
    /// </summary>
    void PoliceManSpawner()
    {

        int rPos = Random.Range(0, 2);

        if (policeMan != null)
        {
            police = GameObject.Instantiate(policeMan, policeManInst[rPos].transform.position, policeManInst[rPos].transform.rotation);
            print("Police Activate");
            _levelManager.isDead = false;
        }

        policeActiveImg.SetActive(true);
        civilianCounter = 0;
        Invoke("deactivated", 3f);
    }

    /// <summary>
    /// Plays the rampage or checkpoint objective sound, then types the story one character every
    /// 0.03 seconds; a 100-character objective takes about 3 seconds before the OK button appears.
    /// </summary>
    IEnumerator PlayText()
    {

        if (levelState == LevelState.RampageStart)
        {
            if (sC != null)
            {

                sC.RampageObjectiveSound();
            }

        }
        else

        if (sC != null)
        {
          
            sC.CheckPointObjSound();
        }


        LevelObjtxt.text = string.Empty;
        foreach (char letter in story.ToCharArray())
        {
            LevelObjtxt.text += letter;

            if (sC != null)
            {
           
                sC.TypeWriterSound();
            }
            yield return new WaitForSeconds(0.03f);
        }

        okbutton.SetActive(true);

        yield return null;
    }


}
