/*
 * Switches the player between walking and flying through UI button callbacks, with the current
 * mode kept in LevelManager's playerState. PointerDown works only while walking: it turns off root
 * motion and gravity and makes the Rigidbody kinematic, and PointerUp restores them. While flying,
 * Update lifts the character until it passes a height of 80, and the Player animator value picks
 * the climbing or near-top pose. Entering a trigger tagged LOC fails the level unless it has
 * already failed.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(ThirdPersonCharacter))]
[RequireComponent(typeof(Animator))]
public class FlyingController : MonoBehaviour
{
    public bool flying;
    private Animator m_Animator;
    private ThirdPersonCharacter m_Character;
    private Rigidbody m_Rigidbody;
    public float upwardforce = 10f;
    public bool shouldMove = true;

    // Use this for initialization
    void Start ()
    {
        m_Animator = GetComponent<Animator>();
        m_Character = GetComponent<ThirdPersonCharacter>();

        m_Rigidbody = GetComponent<Rigidbody>();



    }

    // Update is called once per frame
    void Update ()
    {
        if (flying == true)
        {
            // Below 75 the value is 10 and from 75 to 80 it is 11. Above 80 MoveUp no longer runs,
            // and the kinematic body holds its height.
            if (transform.position.y <= 80)
            {
                if (transform.position.y < 75)
                {
                    m_Animator.SetInteger("Player", 10);
                } else
                {
                    m_Animator.SetInteger("Player", 11);
                }
              MoveUp();
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "LOC")
        {
           if(LevelManager._levelManager.levelState != LevelManager.LevelState.Failed)
            {
                LevelManager._levelManager.LevelFailed1();
                print("Level Failed on LOC");

            }
        }
    }


    public void MoveUp()
    {
        // Lift speed ramps toward 15 at 2.5 per second, so from the default 10 it reaches 15 after
        // two seconds of flight. PointerUp does not reset it.
        upwardforce = Mathf.MoveTowards(upwardforce, 15, Time.deltaTime * 2.5f);
        transform.Translate(Vector3.up * upwardforce * Time.deltaTime);
    }
    public void PointerDown()
    {
        if(LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk)
        {
            if (transform.position.y > 80)
            {
                m_Animator.SetInteger("Player", 11);
            }
            m_Animator.applyRootMotion = false;
            m_Rigidbody.useGravity = false;
            m_Rigidbody.isKinematic = true;
            LevelManager._levelManager.playerState = LevelManager.PlayerState.Fly;
            flying = true;
        }

    }

    public void PointerUp()
    {
        if (LevelManager._levelManager.playerState == LevelManager.PlayerState.Fly)
        {
            m_Animator.SetInteger("Player",0);
            m_Animator.applyRootMotion = true;
            m_Rigidbody.useGravity = true;
            m_Rigidbody.isKinematic = false;
            flying = false;

            LevelManager._levelManager.playerState = LevelManager.PlayerState.Walk;

        }


    }



}
