/*
 * Knocks a rider off a bike when a Punch or Vehicle object enters this trigger. The parent
 * AIVehicle is switched off, every Rigidbody on this object and its children becomes physical and
 * gets a 50-unit impulse along world X, and their colliders are enabled. The first hit also
 * updates LevelManager's counters. The object then detaches from its parent, is destroyed after
 * ten seconds, and clears the driver on the BikeComponents found at Start.
 */
using UnityEngine;

public class bikerTrigger : MonoBehaviour
{
    BikeComponents bc;

    public AIVehicle m_AIVehcle;
    bool killCounted;
    // Use this for initialization
    void Start()
    {
        bc = FindObjectOfType<BikeComponents>();
        m_AIVehcle = gameObject.GetComponentInParent<AIVehicle>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Punch" || col.gameObject.tag == "Vehicle")
        {
            if (gameObject.transform)
            {
                if (m_AIVehcle)
                {
                    m_AIVehcle.enabled = false;
                }
                Rigidbody[] rb = gameObject.transform.GetComponentsInChildren<Rigidbody>();
                foreach (var r in rb)
                {
                    r.isKinematic = false;
                    r.AddForce(new Vector3(50, 0, 0), ForceMode.Impulse);
                }
                Collider[] colliders = gameObject.transform.GetComponentsInChildren<Collider>();
                foreach (var childCollider in colliders)
                {
                    childCollider.enabled = true;
                }
                // killCounted stops repeated hits within those ten seconds from counting one rider
                // twice. civilianCounter grows only in Default state, and rampage_Counter grows
                // only during RampageStart.
                if (!killCounted)
                {
                    if (LevelManager._levelManager.levelState == LevelManager.LevelState.Default)
                    {
                        LevelManager._levelManager.civilianCounter++;
                    }
                    LevelManager._levelManager.killCounter++;
                    if (LevelManager._levelManager.levelState == LevelManager.LevelState.RampageStart)
                    {
                        LevelManager._levelManager.rampage_Counter++;
                    }
                    killCounted = true;
                }
                if (Constants.isSoundOn())
                {
                    gameObject.GetComponent<AudioSource>().Play();
                }
                Destroy(gameObject, 10f);
                // Unparenting means the bike's movement no longer carries the rider.
                gameObject.transform.parent = null;
                if (bc.driver)
                {
                    bc.driver = null;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
