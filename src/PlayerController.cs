/*
 * Handles the player vehicle's contacts in a driving scene. Hitting a hurdle freezes the vehicle
 * and shows the crash UI through UIManager. Entering a named yellow ring stops the vehicle and
 * starts a task timer, and leaving it stops the timer. Tagged gates open on entry and close on
 * exit, the final destination snaps the vehicle into place and schedules the level-complete popup,
 * and green rings and stars feed static counters. UIManager, LevelManager, VehicleCamera and
 * SoundController are looked up once in Start.
 */
using UnityEngine;
using UnityEngine.UI;



public class PlayerController : MonoBehaviour
{

    UIManager ui_manager;
    SoundController soundController;
    LevelManager levelManager;
    public TweenPosition[] gateList;
    public TweenRotation[] trafficGateList;
    public GameObject starParticlesEffect;
    VehicleCamera vehicleCamera;
    int followCounter;
    bool isParkingStart;

 
    void Start()
    {
        followCounter = 0;
        ui_manager = FindObjectOfType<UIManager>();
        levelManager = FindObjectOfType<LevelManager>();
        vehicleCamera = FindObjectOfType<VehicleCamera>();
        soundController = FindObjectOfType<SoundController>();
    }

    void Update()
    {

    }

    /// <summary>
    /// UIManager is looked up again on each hurdle hit before use; the crash freezes the rigidbody
    /// and hides the vehicle switch button.
    /// </summary>
    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag.Equals("Hurdles"))
        {
            ui_manager = FindObjectOfType<UIManager>();
            ui_manager.VideoPopUpDelay();

            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            ui_manager.crashedImg.SetActive(true);
            ui_manager.vehiclesBtn.SetActive(false);

            if (soundController != null)
            {

                soundController.CarCrashSoundPlay();
            }
        }
    }
    void DelayResetCam()
    {
    }

    /// <summary>
    /// Rings are matched by object name and everything else by tag, so renaming scene objects
    /// breaks these checks; only one ring branch runs per entry.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.name.Equals("YellowRing_Paint"))
        {
            print("YellowRing_Paint");
            // Besides starting the shared timer, the paint ring marks parking as begun and sets
            // followCounter to 1.
            isParkingStart = true;
            ui_manager.TaskTimerShow();
            this.gameObject.GetComponent<VehicleControl>().speed = 0;
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            followCounter = 1;
           
        }
        else if (coll.gameObject.name.Equals("YellowRing_Washing"))
        {
            print("YellowRing_Washing");
            ui_manager.TaskTimerShow();

            this.gameObject.GetComponent<VehicleControl>().speed = 0;
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;

        }
        else if (coll.gameObject.name.Equals("YellowRing_Lifter"))
        {
            print("YellowLifter");

            ui_manager.TaskTimerShow();

            // Unlike the other rings, the lifter freezes the body but leaves VehicleControl speed
            // unchanged.
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            Invoke("DelayResetCam", 3f);
        }
        else if (coll.gameObject.name.Equals("YellowRing_Oil"))
        {
            ui_manager.TaskTimerShow();

            this.gameObject.GetComponent<VehicleControl>().speed = 0;
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }
        else if (coll.gameObject.name.Equals("YellowRing_Engine"))
        {
            ui_manager.TaskTimerShow();
            this.gameObject.GetComponent<VehicleControl>().speed = 0;
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }


        if (coll.gameObject.tag.Equals("PaintGate"))
        {
            print("Gate OPen PLz");
        }

        if (coll.gameObject.tag.Equals("WashGate"))
        {
            print("Gate OPen PLz");
        }

        // Gate_1 drives index 0 and Gate_2 index 1 of both tween arrays, so each array needs at
        // least two entries; entry plays the tweens forward and exit reverses them.
        if (coll.gameObject.tag.Equals("Gate_1"))
        {
            gateList[0].enabled = true;
            gateList[0].PlayForward();
            trafficGateList[0].enabled = true;
            trafficGateList[0].PlayForward();
        }
        else  if (coll.gameObject.tag.Equals("Gate_2"))
        {
            gateList[1].enabled = true;
            gateList[1].PlayForward();
            trafficGateList[1].enabled = true;
            trafficGateList[1].PlayForward();
        }

        if (coll.gameObject.tag.Equals("FinalDestination"))
        {
            // The popup is delayed six seconds while the vehicle is frozen and moved to a fixed
            // local position with zero rotation.
            ui_manager.DelayPopUpShow("LevelComplete", 6f);
            this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            this.gameObject.transform.localPosition = new Vector3(-5.01f, 0.502f, -69.74f);
            this.gameObject.transform.localEulerAngles  = Vector3.zero;
          

        }

        if (coll.gameObject.tag.Equals("GreenPointer"))
        {
            UIManager.RingCrossingCounter++;
            // Destroying the ring keeps it from counting twice toward RingCrossingCounter.
            Destroy(coll.gameObject);

           if (soundController != null)
            {
                soundController.GreenRingSoundPlay();
            }

        }
        if (coll.gameObject.tag.Equals("Star"))
        {
            GameObject starParticle = Instantiate(starParticlesEffect);
            starParticle.transform.position = coll.gameObject.transform.position;
            // The star collider is a child, so destroying its parent removes the whole star after
            // the particle effect is placed at its position.
            Destroy(coll.gameObject.transform.parent.gameObject);


            print("star collide");

            if (soundController != null)
            {

                soundController.StarsSoundPlay();
            }


            UIController.LevelStar++;
            UIManager.isStarCollect = true;
           
        }
       
    }

    void OnTriggerExit(Collider coll)
    {
        // Exit stops the task timer for the paint, washing and lifter rings only.
        if (coll.gameObject.name.Equals("YellowRing_Paint"))
        {
          

            ui_manager.istasktimerStart = false;

        }
        else if (coll.gameObject.name.Equals("YellowRing_Washing"))
        {
            print("YellowRing_Washing");
            ui_manager.istasktimerStart = false;
        }
        else if (coll.gameObject.name.Equals("YellowRing_Lifter"))
        {
            print("YellowLifter");
            ui_manager.istasktimerStart = false;
            // Leaving the lifter detaches the vehicle from any parent.
            this.gameObject.transform.parent = null;
        }

        if (coll.gameObject.tag.Equals("PaintGate"))
        {

        }

        if (coll.gameObject.tag.Equals("Gate_1"))
        {
            gateList[0].enabled = true;
            gateList[0].PlayReverse();
            trafficGateList[0].enabled = true;
            trafficGateList[0].PlayReverse();
           
        }

        if (coll.gameObject.tag.Equals("Gate_2"))
        {
            gateList[1].enabled = true;
            gateList[1].PlayReverse();
            trafficGateList[1].enabled = true;
            trafficGateList[1].PlayReverse();
        }

    }
}
