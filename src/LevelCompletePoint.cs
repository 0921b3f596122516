/*
 * Ends a mission when the player reaches this point. For a car mission it ends at once; for a
 * flying mission on foot it ends after a 2-second delay. Both paths re-enable the parent trigger's
 * BoxCollider, show the sprite and particle, set levelState to Complete and show the completion
 * object. They also call Constants.SetTotalCash(1000), stop the SoundController's AudioSource
 * before playing the completion sound, notify AdsManager and deactivate this point.
 */
using UnityEngine;

public class LevelCompletePoint : MonoBehaviour
{
    SoundController sC;
    public GameObject sprite, particle,levelCompletePartcale;
    // Start is called before the first frame update
    void Start()
    {
        sC = FindObjectOfType<SoundController>();
    }

    private void OnTriggerEnter(Collider col)
    {
        // The driving branch answers the car: a Driving root while playerState is CarDrive.
        if (LevelManager._levelManager.levelState == LevelManager.LevelState.Start && LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive)
        {
            if (col.gameObject.transform.root.tag == "Driving")
            {
                if (LevelManager._levelManager.tempVehicle != null)
                {
                    // Making the car kinematic stops physics from moving it once it reaches the
                    // finish.
                    LevelManager._levelManager.tempVehicle.GetComponent<Rigidbody>().isKinematic = true;
                }
                gameObject.GetComponentInParent<checkPoint>().GetComponent<BoxCollider>().enabled = true;
                sprite.GetComponent<SpriteRenderer>().enabled = true;
                particle.SetActive(true);
                sprite.SetActive(true);
                // Hides the first LevelPoints found, which holds the checkpoints that
                // PointActivator steps through.
                FindObjectOfType<LevelPoints>().gameObject.SetActive(false);
                // Deactivating this object stops further triggers, so the car branch completes
                // once.
                gameObject.SetActive(false);

                LevelManager._levelManager.levelState = LevelManager.LevelState.Complete;

                LevelManager._levelManager.levelCompleteObj.SetActive(true);
                Constants.SetTotalCash(1000);
                print("Level Complete");
                if (sC)
                {
                    sC.GetComponent<AudioSource>().Stop();
                }
                if (sC != null)
                {
                    sC.LevelCompleteSound();
                }
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnGameComplete();
                }
            }
        }
        else if(LevelManager._levelManager.levelState == LevelManager.LevelState.FlyingMission && LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk && col.gameObject.transform.root.tag == "Player")
        {
            if (sC)
            {
                sC.PickUpSound();
            }
            levelCompletePartcale.SetActive(true);
            // Completion waits 2 seconds while the pickup particle plays. Entering again during
            // the wait starts the wait over, so the mission completes once.
            CancelInvoke("LevelComplete");
            Invoke("LevelComplete", 2f);
        }
    }

    /// <summary>
    /// Runs through Invoke 2 seconds after the flying branch. It mirrors the car branch, but it
    /// re-enables the parent FlyingMissionScript's collider, which reopens that mission's start
    /// trigger.
    /// </summary>
    void LevelComplete()
    {
        gameObject.GetComponentInParent<FlyingMissionScript>().GetComponent<BoxCollider>().enabled = true;
        sprite.GetComponent<SpriteRenderer>().enabled = true;
        particle.SetActive(true);
        sprite.SetActive(true);
        levelCompletePartcale.SetActive(false);
        LevelManager._levelManager.levelState = LevelManager.LevelState.Complete;
        LevelManager._levelManager.levelCompleteObj.SetActive(true);
        Constants.SetTotalCash(1000);
        print("Level Complete");
        if (sC)
        {
            sC.GetComponent<AudioSource>().Stop();
        }
        if (sC != null)
        {
            sC.LevelCompleteSound();
        }
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnGameComplete();
        }
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
