/*
 * Runs a mission start point: when the player stays inside it in the right mode, a UI fill grows
 * over about a second and then the mission begins. Missions 1 to 4 need the player in a car and
 * are armed through the trigger; missions 5 to 8 need the player on foot and are armed through a
 * solid collision. Contact in the wrong mode, or during a running mission, only shows a prompt
 * that Deactivator hides three seconds later. Shared state lives in LevelManager: levelState gates
 * every path, and completion sets it, resets civilianCounter and removes spawned police.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Xml.Serialization;

public class checkPoint : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// UI image whose fill shows how long the player has stayed; it is reset to 0 on start, on exit
    /// and on completion.
    /// </summary>
    public Image SliderImage;
    /// <summary>
    /// Set only while levelState is Default and the player is in the mode this checkpoint's path
    /// accepts. Update advances the fill only while it is true, and the exit handlers and
    /// completion clear it.
    /// </summary>
    public bool playerTriggered;
    /// <summary>
    /// Mission number, handled as 1 to 8 in Update; any other value arms the checkpoint but never
    /// completes it.
    /// </summary>
    public int levelno;
    public GameObject objPanel;
    /// <summary>
    /// Shown only for car missions 1 to 4, which then switch on its first point.
    /// </summary>
    public GameObject levelPoints;

    // Use this for initialization
    void Start()
    {
        // Setting timeScale to 1 matters because Update scales progress by Time.deltaTime, which
        // stays 0 while time is paused, so a scene entered with time stopped would never fill.
        SliderImage.fillAmount = 0;
        Time.timeScale = 1;
        objPanel.SetActive(false);
        levelPoints.SetActive(false);
    }

    /// <summary>
    /// Only the car path arms the checkpoint here, and it matches on the root tag so any child
    /// collider of the car counts. The other branches only show a prompt: a bike or a player on
    /// foot in Default state is asked to pick a car, and any mode during Start or RampageStart is
    /// asked to finish the current mission.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (LevelManager._levelManager.levelState == LevelManager.LevelState.Default
            && LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive
            && col.gameObject.transform.root.tag == "Driving")
        {
            playerTriggered = true;
            print("Level Value : " + levelno);
            print("Trigger Entered");
            // A LevelManager must sit on an ancestor of this checkpoint; it records which mission
            // was armed.
            GetComponentInParent<LevelManager>().levelObjNo = levelno;
            print("Game Object Find" + col.gameObject.transform.root.gameObject.name);

        }
        else if (LevelManager._levelManager.levelState == LevelManager.LevelState.Default && LevelManager._levelManager.playerState == LevelManager.PlayerState.BikeDrive
            && col.gameObject.transform.root.tag == "Biker")
        {
           
                // playerTriggered stays false on this path, so no progress builds while on a bike.
                LevelManager._levelManager.pickACar.SetActive(true);
                print("Please Select a Car to Start Mission");
                Invoke("Deactivator", 3f);

            

        }
        else if (LevelManager._levelManager.levelState == LevelManager.LevelState.Default && LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk
              && col.gameObject.transform.root.tag == "Player")
        {
            LevelManager._levelManager.pickACar.SetActive(true);
            print("Please Select a Car to Start Mission");
            Invoke("Deactivator", 3f);
        }

        else if((LevelManager._levelManager.levelState == LevelManager.LevelState.Start || LevelManager._levelManager.levelState == LevelManager.LevelState.RampageStart)
            && LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk 
              && col.gameObject.transform.root.tag == "Player")
        {
            // During a running mission every mode is refused, whichever checkpoint this is.
            LevelManager._levelManager.completeSelectedMission.SetActive(true);
            print("Please Complete Selected Task");
            Invoke("Deactivator", 3f);

        }
        else if((LevelManager._levelManager.levelState == LevelManager.LevelState.Start || LevelManager._levelManager.levelState == LevelManager.LevelState.RampageStart)
            && LevelManager._levelManager.playerState == LevelManager.PlayerState.BikeDrive 
              && col.gameObject.transform.root.tag == "Biker")
        {
            LevelManager._levelManager.completeSelectedMission.SetActive(true);
            print("Please Complete Selected Task");
            Invoke("Deactivator", 3f);

        }
        else if((LevelManager._levelManager.levelState == LevelManager.LevelState.Start || LevelManager._levelManager.levelState == LevelManager.LevelState.RampageStart)
            && LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive 
              && col.gameObject.transform.root.tag == "Driving")
        {
            LevelManager._levelManager.completeSelectedMission.SetActive(true);
            print("Please Complete Selected Task");
            Invoke("Deactivator", 3f);
        }

    }

    /// <summary>
    /// Hides all four prompts at once, whatever was shown. Each prompt schedules its own call, so
    /// if two prompts appear 2 seconds apart, the first timer hides both and the second stays
    /// visible for only about 1 second. Invoke finds this method by name, so renaming it stops
    /// prompts from closing.
    /// </summary>
    void Deactivator()
    {
        LevelManager._levelManager.completeSelectedMission.SetActive(false);
        LevelManager._levelManager.leftBike.SetActive(false);
        LevelManager._levelManager.leftCar.SetActive(false);
        LevelManager._levelManager.pickACar.SetActive(false);
    }

    /// <summary>
    /// On-foot counterpart of OnTriggerEnter: a solid collision with an object tagged Player arms
    /// the mission in Default state. The Default branches test the colliding object's own tag,
    /// while the Start and RampageStart branches test its root tag.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (LevelManager._levelManager.levelState == LevelManager.LevelState.Default
         && LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk
            && col.gameObject.tag == "Player")
        {
            playerTriggered = true;

            GetComponentInParent<LevelManager>().levelObjNo = levelno;
        }
        else if (LevelManager._levelManager.levelState == LevelManager.LevelState.Default 
            && LevelManager._levelManager.playerState == LevelManager.PlayerState.BikeDrive 
            && col.gameObject.tag == "Biker")
        {
            // Touching the checkpoint on a bike or in a car during Default state asks the player
            // to get out, since this path arms only in Walk state.
            LevelManager._levelManager.leftBike.SetActive(true);
            print("Please Left Bike to Start Mission");
            Invoke("Deactivator", 3f);
        }
        else if (LevelManager._levelManager.levelState == LevelManager.LevelState.Default 
            && LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive 
            && col.gameObject.tag == "Driving")
        {
            LevelManager._levelManager.leftCar.SetActive(true);
            print("Please Left Car to Start Mission");
            Invoke("Deactivator", 3f);
        }
        else if ((LevelManager._levelManager.levelState == LevelManager.LevelState.Start || LevelManager._levelManager.levelState == LevelManager.LevelState.RampageStart)
            && LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk 
            && col.gameObject.transform.root.tag == "Player")
        {
            LevelManager._levelManager.completeSelectedMission.SetActive(true);
            print("Please Complete Selected Task");
            Invoke("Deactivator", 3f);
        }
        else if ((LevelManager._levelManager.levelState == LevelManager.LevelState.Start || LevelManager._levelManager.levelState == LevelManager.LevelState.RampageStart)
            && LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive 
            && col.gameObject.transform.root.tag == "Driving")
        {
            LevelManager._levelManager.completeSelectedMission.SetActive(true);
            print("Please Complete Selected Task");
            Invoke("Deactivator", 3f);
        }
        else if ((LevelManager._levelManager.levelState == LevelManager.LevelState.Start || LevelManager._levelManager.levelState == LevelManager.LevelState.RampageStart)
            && LevelManager._levelManager.playerState == LevelManager.PlayerState.BikeDrive
            && col.gameObject.transform.root.tag == "Biker")
        {
            LevelManager._levelManager.completeSelectedMission.SetActive(true);
            print("Please Complete Selected Task");
            Invoke("Deactivator", 3f);
        }
    }

    /// <summary>
    /// Only the Player tag is checked here, so walking away resets the bar and the player must stay
    /// in contact for the full fill again.
    /// </summary>
    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {

            // Progress is lost rather than paused, so re-entering starts again from 0.
            playerTriggered = false;
            SliderImage.fillAmount = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Mission 1 branch. Each frame in contact adds deltaTime, about 0.0167 at 60 fps, so the
        // fill reaches 1 after roughly 60 frames, or one second. Leaving the car without leaving
        // the trigger changes playerState, which pauses the fill instead of resetting it.
        if (playerTriggered && SliderImage.fillAmount <= 1 && levelno == 1 &&
            LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive)
        {
            SliderImage.fillAmount += Time.deltaTime;

            // The equality test works because Image clamps fillAmount to 0..1: from 0.99, a 0.02
            // frame gives 1.01, which is stored as 1.
            if (SliderImage.fillAmount == 1)
            {
                // When tempVehicle is set, its Rigidbody is made kinematic so the car stops inside
                // the zone; OnTriggerExit makes it dynamic again.
                if (LevelManager._levelManager.tempVehicle != null)
                {
                    LevelManager._levelManager.tempVehicle.GetComponent<Rigidbody>().isKinematic = true;
                }
                // The skybox switches to the second material only when the first entry is set, so
                // skyBoxMaterials needs at least two entries; missions 1 and 5 do this.
                if (LevelManager._levelManager.skyBoxMaterials[0])
                {
                    RenderSettings.skybox = LevelManager._levelManager.skyBoxMaterials[1];
                }
                // Clearing playerTriggered first stops this branch from running again on the next
                // frame.
                playerTriggered = false;
                objPanel.SetActive(true);

                // The LevelManager must be on the root object here. This call runs while
                // levelState still holds its earlier value and becomes Start only afterwards,
                // whereas the walking missions set RampageStart before the call.
                transform.root.GetComponent<LevelManager>().CoroutinePlay();

                // Disabling this object's BoxCollider stops it from raising further trigger or
                // collision events, so the checkpoint cannot be re-armed. The marker sprite and
                // the child named HideParticle are hidden too; if that child is missing, Find
                // returns null and the line throws.
                gameObject.GetComponent<BoxCollider>().enabled = false;
                GetComponentInChildren<SpriteRenderer>().enabled = false;
                transform.Find("HideParticle").gameObject.SetActive(false);

                // GetComponentInChildren skips inactive objects, so if LevelPoints sits under
                // levelPoints, levelPoints must be activated before the lookup; only the first
                // point is shown.
                levelPoints.SetActive(true);
                GetComponentInChildren<LevelPoints>().points[0].SetActive(true);

                // Start makes every checkpoint refuse new entries with the finish-your-mission
                // prompt, and civilianCounter restarts at 0 when the mission begins.
                LevelManager._levelManager.levelState = LevelManager.LevelState.Start;
                LevelManager._levelManager.civilianCounter = 0;

                // When a police object is set, every object tagged Human whose name is exactly
                // Police(Clone), the name Unity gives an instantiated copy of a prefab named
                // Police, is destroyed at the end of this frame. Renamed copies are kept.
                if (LevelManager._levelManager.police != null)
                {
                    GameObject[] enemies = GameObject.FindGameObjectsWithTag("Human");
                    if (enemies != null)
                    {
                        foreach (var enemy in enemies)
                        {
                            if (enemy.gameObject.name == "Police(Clone)")
                            {
                                Destroy(enemy, 0);
                            }
                        }
                    }
                    print("policeman destroy");
                }
                SliderImage.fillAmount = 0;

            }
        }

        // Missions 2 to 4 repeat mission 1's steps without the skybox change.
        if (playerTriggered && SliderImage.fillAmount <= 1 && levelno == 2 &&
            LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive)
        {
            SliderImage.fillAmount += Time.deltaTime;

            if (SliderImage.fillAmount == 1)
            {
                if (LevelManager._levelManager.tempVehicle != null)
                {
                    LevelManager._levelManager.tempVehicle.GetComponent<Rigidbody>().isKinematic = true;
                }
                playerTriggered = false;
                objPanel.SetActive(true);

                transform.root.GetComponent<LevelManager>().CoroutinePlay();

                gameObject.GetComponent<BoxCollider>().enabled = false;
                GetComponentInChildren<SpriteRenderer>().enabled = false;
                transform.Find("HideParticle").gameObject.SetActive(false);

                levelPoints.SetActive(true);
                GetComponentInChildren<LevelPoints>().points[0].SetActive(true);

                LevelManager._levelManager.levelState = LevelManager.LevelState.Start;
                LevelManager._levelManager.civilianCounter = 0;


                if (LevelManager._levelManager.police != null)
                {
                    GameObject[] enemies = GameObject.FindGameObjectsWithTag("Human");
                    if (enemies != null)
                    {
                        foreach (var enemy in enemies)
                        {
                            if (enemy.gameObject.name == "Police(Clone)")
                            {
                                Destroy(enemy, 0);
                            }
                        }
                    }
                    print("policeman destroy");
                }
                SliderImage.fillAmount = 0;

            }
        }

        if (playerTriggered && SliderImage.fillAmount <= 1 && levelno == 3 &&
            LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive)
        {
            SliderImage.fillAmount += Time.deltaTime;

            if (SliderImage.fillAmount == 1)
            {
                if (LevelManager._levelManager.tempVehicle != null)
                {
                    LevelManager._levelManager.tempVehicle.GetComponent<Rigidbody>().isKinematic = true;
                }
                playerTriggered = false;
                objPanel.SetActive(true);

                transform.root.GetComponent<LevelManager>().CoroutinePlay();

                gameObject.GetComponent<BoxCollider>().enabled = false;
                GetComponentInChildren<SpriteRenderer>().enabled = false;
                transform.Find("HideParticle").gameObject.SetActive(false);

                levelPoints.SetActive(true);
                GetComponentInChildren<LevelPoints>().points[0].SetActive(true);

                LevelManager._levelManager.levelState = LevelManager.LevelState.Start;
                LevelManager._levelManager.civilianCounter = 0;


                if (LevelManager._levelManager.police != null)
                {
                    GameObject[] enemies = GameObject.FindGameObjectsWithTag("Human");
                    if (enemies != null)
                    {
                        foreach (var enemy in enemies)
                        {
                            if (enemy.gameObject.name == "Police(Clone)")
                            {
                                Destroy(enemy, 0);
                            }
                        }
                    }
                    print("policeman destroy");
                }
                SliderImage.fillAmount = 0;

            }
        }

        if (playerTriggered && SliderImage.fillAmount <= 1 && levelno == 4 && LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive)
        {
            SliderImage.fillAmount += Time.deltaTime;

            if (SliderImage.fillAmount == 1)
            {
                if (LevelManager._levelManager.tempVehicle != null)
                {
                    LevelManager._levelManager.tempVehicle.GetComponent<Rigidbody>().isKinematic = true;
                }
                playerTriggered = false;
                objPanel.SetActive(true);

                transform.root.GetComponent<LevelManager>().CoroutinePlay();

                gameObject.GetComponent<BoxCollider>().enabled = false;
                GetComponentInChildren<SpriteRenderer>().enabled = false;
                transform.Find("HideParticle").gameObject.SetActive(false);

                levelPoints.SetActive(true);
                GetComponentInChildren<LevelPoints>().points[0].SetActive(true);

                LevelManager._levelManager.levelState = LevelManager.LevelState.Start;
                LevelManager._levelManager.civilianCounter = 0;


                if (LevelManager._levelManager.police != null)
                {
                    GameObject[] enemies = GameObject.FindGameObjectsWithTag("Human");
                    if (enemies != null)
                    {
                        foreach (var enemy in enemies)
                        {
                            if (enemy.gameObject.name == "Police(Clone)")
                            {
                                Destroy(enemy, 0);
                            }
                        }
                    }
                    print("policeman destroy");
                }
                SliderImage.fillAmount = 0;

            }
        }

        // Missions 5 to 8 are on-foot rampages. They need Walk state, set RampageStart before
        // calling CoroutinePlay, and leave the marker sprite, the HideParticle child and
        // levelPoints as they were.
        if (playerTriggered && SliderImage.fillAmount <= 1 && levelno == 5 && LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk)
        {
            SliderImage.fillAmount += Time.deltaTime;

            if (SliderImage.fillAmount == 1)
            {
                if (LevelManager._levelManager.skyBoxMaterials[0])
                {
                    RenderSettings.skybox = LevelManager._levelManager.skyBoxMaterials[1];
                }
                playerTriggered = false;
                objPanel.SetActive(true);

                // bikerTrigger adds to rampage_Counter only in RampageStart, so rider kills count
                // toward the rampage from here on.
                LevelManager._levelManager.levelState = LevelManager.LevelState.RampageStart;
                transform.root.GetComponent<LevelManager>().CoroutinePlay();

                gameObject.GetComponent<BoxCollider>().enabled = false;

                if (LevelManager._levelManager.police != null)
                {
                    GameObject[] enemies = GameObject.FindGameObjectsWithTag("Human");
                    if (enemies != null)
                    {
                        foreach (var enemy in enemies)
                        {
                            if (enemy.gameObject.name == "Police(Clone)")
                            {
                                Destroy(enemy, 0);
                            }
                        }
                    }
                    print("policeman destroy");
                }
                SliderImage.fillAmount = 0;

            }
        }

        // Missions 6 to 8 match mission 5, except that the skybox stays unchanged.
        if (playerTriggered && SliderImage.fillAmount <= 1 && levelno == 6 && LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk)
        {
            SliderImage.fillAmount += Time.deltaTime;

            if (SliderImage.fillAmount == 1)
            {
                playerTriggered = false;
                objPanel.SetActive(true);

                LevelManager._levelManager.levelState = LevelManager.LevelState.RampageStart;
                transform.root.GetComponent<LevelManager>().CoroutinePlay();

                gameObject.GetComponent<BoxCollider>().enabled = false;

                if (LevelManager._levelManager.police != null)
                {
                    GameObject[] enemies = GameObject.FindGameObjectsWithTag("Human");
                    if (enemies != null)
                    {
                        foreach (var enemy in enemies)
                        {
                            if (enemy.gameObject.name == "Police(Clone)")
                            {
                                Destroy(enemy, 0);
                            }
                        }
                    }
                    print("policeman destroy");
                }
                SliderImage.fillAmount = 0;

            }
        }

        if (playerTriggered && SliderImage.fillAmount <= 1 && levelno == 7 && LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk)
        {
            SliderImage.fillAmount += Time.deltaTime;

            if (SliderImage.fillAmount == 1)
            {
                playerTriggered = false;
                objPanel.SetActive(true);

                LevelManager._levelManager.levelState = LevelManager.LevelState.RampageStart;
                transform.root.GetComponent<LevelManager>().CoroutinePlay();

                gameObject.GetComponent<BoxCollider>().enabled = false;

                if (LevelManager._levelManager.police != null)
                {
                    GameObject[] enemies = GameObject.FindGameObjectsWithTag("Human");
                    if (enemies != null)
                    {
                        foreach (var enemy in enemies)
                        {
                            if (enemy.gameObject.name == "Police(Clone)")
                            {
                                Destroy(enemy, 0);
                            }
                        }
                    }
                    print("policeman destroy");
                }
                SliderImage.fillAmount = 0;

            }
        }

        if (playerTriggered && SliderImage.fillAmount <= 1 && levelno == 8 && LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk)
        {
            SliderImage.fillAmount += Time.deltaTime;

            if (SliderImage.fillAmount == 1)
            {
                playerTriggered = false;
                objPanel.SetActive(true);

                LevelManager._levelManager.levelState = LevelManager.LevelState.RampageStart;
                transform.root.GetComponent<LevelManager>().CoroutinePlay();

                gameObject.GetComponent<BoxCollider>().enabled = false;

                if (LevelManager._levelManager.police != null)
                {
                    GameObject[] enemies = GameObject.FindGameObjectsWithTag("Human");
                    if (enemies != null)
                    {
                        foreach (var enemy in enemies)
                        {
                            if (enemy.gameObject.name == "Police(Clone)")
                            {
                                Destroy(enemy, 0);
                            }
                        }
                    }
                    print("policeman destroy");
                }
                SliderImage.fillAmount = 0;

            }
        }


    }
         

    /// <summary>
    /// Only the car leaving resets progress, matched on the root tag as in OnTriggerEnter. It also
    /// re-enables VehicleControl on tempVehicle and clears isKinematic, undoing the freeze done on
    /// completion.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.transform.root.tag == "Driving")
        {
            playerTriggered = false;
            SliderImage.fillAmount = 0;
            if (LevelManager._levelManager.tempVehicle != null)
            {
                LevelManager._levelManager.tempVehicle.GetComponent<VehicleControl>().enabled = true;
                LevelManager._levelManager.tempVehicle.GetComponent<Rigidbody>().isKinematic = false;
            }
        }

    }



}
