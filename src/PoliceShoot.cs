/*
 * Steers a police officer toward the object named pTarget with a NavMeshAgent and shoots it at
 * close range. Each frame, while the target exists and LevelManager.isDead is false, the officer
 * acts by distance. Within 15 units it stops, faces the target and fires at most once per second;
 * within 100 it chases at speed; beyond 100 it chases at speed 100.
 */
using UnityEngine;
using UnityEngine.AI;
using UltraReal.WeaponSystem;


public class PoliceShoot : MonoBehaviour {
    public GameObject target;
    private UltraRealLauncherBase launcher;
    public float speed = 5f;
    /// <summary>
    /// Counts down by frame time. Firing needs it at or below 0 and resets it to 1, so shots are at
    /// least a second apart; at 60 fps that is about 60 frames.
    /// </summary>
    float timer = 1f;
    public float dist;
    NavMeshAgent agent;
    Animator anim;
    CivilianDamage cD;
    SoundController sC;
    void Start()
    {
        cD = GetComponent<CivilianDamage>();
        target = GameObject.Find("pTarget");
        launcher = GetComponentInChildren<UltraRealLauncherBase>();
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        sC = FindObjectOfType<SoundController>();
    }

    void Update()
    {
        
        timer -= Time.deltaTime;
        if (target && !LevelManager._levelManager.isDead)
        {
            dist = Vector3.Distance(target.transform.position, transform.position);
            if (dist <= 100)
            {
                // cD is this officer's own CivilianDamage. The officer stops to shoot only while
                // that health is above 0.
                if (dist <= 15 && cD.civilianHealth >0)
                {
                  
                    anim.SetInteger("Police", 2);
                    agent.Stop();
                    transform.LookAt(target.transform);
                    if (launcher != null && timer <= 0)
                    {
                        launcher.Fire();
                        timer = 1f;
                        if (sC)
                        {
                            sC.BulletHitSound();
                        }
                    }

                }
                else
                {
                    agent.Resume();
                    anim.SetInteger("Police", 1);
                    agent.speed = speed;
                    agent.SetDestination(target.transform.position);
                }

            }
            else
            {
                print("Distance > 100");
                if (agent != null)
                {
                    agent.Resume();
                    anim.SetInteger("Police", 1);
                    // Beyond 100 units the agent runs at 100 to catch up, ignoring the speed
                    // field.
                    agent.speed = 100;
                    agent.SetDestination(target.transform.position);
                }
            }

        }
    }
}
