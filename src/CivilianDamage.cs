/*
 * Handles hits on a civilian or on the police character. Collisions with Punch or Kick objects
 * stop its NavMeshAgent and set the Civilian animator value, and ending the collision schedules
 * agentResume to restore movement. Damage lowers health and, once health reaches zero, marks the
 * character dead a single time. For the police object held by LevelManager, death also disables
 * PoliceShoot and ThirdPersonCharacter and plays a death sound before handing off to
 * AICharacterControl.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CivilianDamage : MonoBehaviour
{
    Animator anim;
    NavMeshAgent agent;
    public bool isDied;
    SoundController sC;

    public float civilianHealth = 100f;

    // Use this for initialization
    void Start()
    {
        sC = FindObjectOfType<SoundController>();
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Punch")
        {
            if (anim != null)
            {
                anim.SetInteger("Civilian", 1);
            }
            if (agent)
            {
                agent.isStopped = true;
                agent.speed = 0;
            }
            print("Collider Enter");
        }
        if (col.gameObject.tag == "Kick")
        {
            if (anim != null)
            {
                anim.SetInteger("Civilian", 1);
            }
            if (agent)
            {
                agent.isStopped = true;
                agent.speed = 0;
            }
        }

    }
    void OnCollisionExit(Collision col)
    {
        // The police object resumes after 0.5 s and keeps its animator value, while other
        // characters switch Civilian to 3 and wait 3 s.
        if ((col.gameObject.tag == "Punch" || col.gameObject.tag == "Kick")
            && gameObject == LevelManager._levelManager.police)
        {
            Invoke("agentResume", 0.5f);
        }
        else
            if (col.gameObject.tag == "Punch" || col.gameObject.tag == "Kick")
            {
                if (anim != null)
                {
                    anim.SetInteger("Civilian", 3);
                }
                print("Collider Exit");
                Invoke("agentResume", 3f);
            }
    }

    /// <summary>
    /// Restores speed 1 and sets the Civilian value back to 0. Invoke calls this method by name, so
    /// renaming it stops characters from resuming.
    /// </summary>
    void agentResume()
    {
        if (agent != null)
        {
            agent.isStopped = false;
            agent.speed = 1;
        }
        if (anim != null)
        {
            anim.SetInteger("Civilian", 0);
        }
    }

    public void Damage(float dmg)
    {
        if (!isDied)
        {
            civilianHealth -= dmg;
            anim.SetTrigger("Hit");
        }

        // This check runs after the subtraction, so a hit that takes health from 30 to -10 clamps
        // it to 0 and runs the death path once; isDied then blocks later hits.
        if (civilianHealth <= 0 && !isDied)
        {
            civilianHealth = 0;
            isDied = true;

            if (gameObject == LevelManager._levelManager.police)
            {
                anim.SetInteger("Police", 3);
                LevelManager._levelManager.police.GetComponent<PoliceShoot>().enabled = false;
                gameObject.GetComponent<ThirdPersonCharacter>().enabled = false;
                if(sC != null)
                {
                    sC.DeathSound();
                }
            }
                
            CivilianDied();
        }
    }
    void CivilianDied()
    {
        if (GetComponent<AICharacterControl>() != null)
        {
            GetComponent<AICharacterControl>().CivilianDeath();
        }
    }

}
