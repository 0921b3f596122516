/*
 * Starts one of three flying missions when the player walks into this trigger, with the
 * LevelManager singleton as the shared state. OnTriggerEnter only changes levelState and
 * playerState and sets playerTriggered. Update then polls those and calls the matching level
 * method, which clears the flag so its setup runs once. The three level methods are the same
 * except for which flyingPoint they switch on. Entering by car, by bike or in the wrong state only
 * shows a prompt, and Deactivator hides it 3 seconds later.
 */
using UnityEngine;

/// <summary>
/// Mission start trigger for flying levels. Entering on foot in free roam (Default) switches
/// the level to FlyingMission and the player to Fly. Update then starts the level that matches
/// levelNo.
/// </summary>
public class FlyingMissionScript : MonoBehaviour
{
    /// <summary>
    /// Copied into levelObjNo when the mission starts.
    /// </summary>
    public int levelNo;
    public GameObject objPanel;
    /// <summary>
    /// Set on a valid on-foot entry and read by Update each frame. It is cleared by the level
    /// method or by leaving the trigger.
    /// </summary>
    public bool playerTriggered;
    public GameObject levelPoint;
    public GameObject sprite, particle;
    // Start is called before the first frame update
    void Start()
    {
        // The level point starts hidden. It is shown when the mission starts.
        levelPoint.SetActive(false);
    }

    private void OnTriggerEnter(Collider col)
    {
        print("New Level Trigger");
        // Only this first branch changes any state. The three branches below just show a prompt.
        if (col.gameObject.transform.root.tag == "Player" && LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk && LevelManager._levelManager.levelState == LevelManager.LevelState.Default)
        {
            print("New Level Trigger at 7");
            // Update tests these two values, together with playerTriggered, before it runs a level
            // method.
            LevelManager._levelManager.levelState = LevelManager.LevelState.FlyingMission;
            LevelManager._levelManager.playerState = LevelManager.PlayerState.Fly;
            playerTriggered = true;
            levelPoint.SetActive(true);

        }
        else if (col.gameObject.transform.root.tag == "Driving" && LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive && LevelManager._levelManager.levelState == LevelManager.LevelState.Default)
        {
            LevelManager._levelManager.leftCar.SetActive(true);
            Invoke("Deactivator", 3f);
            print("Please Left The Car To Se;lect Mission");
        }
        else if (col.gameObject.transform.root.tag == "Biker" && LevelManager._levelManager.playerState == LevelManager.PlayerState.BikeDrive && LevelManager._levelManager.levelState == LevelManager.LevelState.Default)
        {
            LevelManager._levelManager.leftBike.SetActive(true);
            Invoke("Deactivator", 3f);
            print("Please Left The Bike To Se;lect Mission");
        }
        else if (col.gameObject.transform.root.tag == "Player" || col.gameObject.transform.root.gameObject == LevelManager._levelManager.tempVehicle)
        {
            LevelManager._levelManager.completeSelectedMission.SetActive(true);
            Invoke("Deactivator", 3f);
            print("Please Complete Selected Mission First");
        }
    }
    /// <summary>
    /// Hides all four prompts at once, including pickACar, which this script never shows. One call
    /// therefore clears whichever prompt a branch turned on.
    /// </summary>
    void Deactivator()
    {
        LevelManager._levelManager.completeSelectedMission.SetActive(false);
        LevelManager._levelManager.leftBike.SetActive(false);
        LevelManager._levelManager.leftCar.SetActive(false);
        LevelManager._levelManager.pickACar.SetActive(false);

    }
    // Update is called once per frame
    void Update()
    {
        // levelNo values 9, 10 and 11 run LevelNine, LevelTen and LevelEleven. Any other value
        // leaves playerTriggered set and nothing runs.
        if (playerTriggered && LevelManager._levelManager.levelState == LevelManager.LevelState.FlyingMission && levelNo == 9)
        {
            LevelNine();
        }
        else if (playerTriggered && LevelManager._levelManager.levelState == LevelManager.LevelState.FlyingMission && levelNo == 10)
        {
            LevelTen();
        }
        else if (playerTriggered && LevelManager._levelManager.levelState == LevelManager.LevelState.FlyingMission && levelNo == 11)
        {
            LevelEleven();
        }
    }
    void LevelNine()
    {
        playerTriggered = false;
        LevelManager._levelManager.levelObjNo = levelNo;
        LevelManager._levelManager.flyingPoint1.SetActive(true);
        // CoroutinePlay is called on the LevelManager on this object's root, not through
        // _levelManager.
        transform.root.GetComponent<LevelManager>().CoroutinePlay();
        LevelManager._levelManager.civilianCounter = 0;
        // Turning off the collider stops later entries from firing while the mission runs.
        // LevelCompletePoint turns it back on at completion.
        gameObject.GetComponent<BoxCollider>().enabled = false;
        // Police clones are removed only when LevelManager holds a police reference. Each one is
        // matched by the name Unity gives an instance of a prefab named Police.
        if (LevelManager._levelManager.police!=null)
        {
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Human");

            if (enemies != null)
            {
               
                // destroy all enemy objects
                foreach (GameObject enemy in enemies)
                {

                    if (enemy.gameObject.name == "Police(Clone)")
                    {
                        Destroy(enemy, 0f);
                    }
                }
            }
            print("policeman destroy");
        }
        sprite.SetActive(false);
        particle.SetActive(false);
        objPanel.SetActive(true);
    }
    void LevelTen()
    {
        playerTriggered = false;
        LevelManager._levelManager.levelObjNo = levelNo;
        // Level ten switches on flyingPoint3, while level eleven below takes flyingPoint2.
        LevelManager._levelManager.flyingPoint3.SetActive(true);
        transform.root.GetComponent<LevelManager>().CoroutinePlay();
        LevelManager._levelManager.civilianCounter = 0;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        if (LevelManager._levelManager.police != null)
        {
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Human");

            if (enemies != null)
            {

                // destroy all enemy objects
                foreach (GameObject enemy in enemies)
                {

                    if (enemy.gameObject.name == "Police(Clone)")
                    {
                        Destroy(enemy, 0f);
                    }
                }
            }
            print("policeman destroy");
        }
        sprite.SetActive(false);
        particle.SetActive(false);
        objPanel.SetActive(true);
    }
    void LevelEleven()
    {
        playerTriggered = false;
        LevelManager._levelManager.levelObjNo = levelNo;
        LevelManager._levelManager.flyingPoint2.SetActive(true);
        transform.root.GetComponent<LevelManager>().CoroutinePlay();
        LevelManager._levelManager.civilianCounter = 0;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        if (LevelManager._levelManager.police != null)
        {
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Human");

            if (enemies != null)
            {

                // destroy all enemy objects
                foreach (GameObject enemy in enemies)
                {

                    if (enemy.gameObject.name == "Police(Clone)")
                    {
                        Destroy(enemy, 0f);
                    }
                }
            }
            print("policeman destroy");
        }
        sprite.SetActive(false);
        particle.SetActive(false);
        objPanel.SetActive(true);
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.transform.root.tag == "Player")
        {
            // Only the flag is cleared here. The levelState and playerState set on entry stay as
            // they are.
            playerTriggered = false;
        }
    }
}
