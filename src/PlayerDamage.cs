/*
 * Tracks player health and death, and switches the melee strike colliders. Each Enable/Disable
 * pair flips one collider, and DisableCollider turns all five off at Start. Update shows the arrow
 * only while a mission or flying mission runs and the player walks or flies. Damage lowers health,
 * plays a hit reaction only when the player stands still on the ground, and at 0 or below, when
 * death applies, marks death, runs PlayerDied and sets the level to Failed.
 */
using UnityEngine;

public class PlayerDamage : MonoBehaviour
{
    public bool isDied;
    /// <summary>
    /// Starting health, written to the HUD text at Start and lowered by Damage.
    /// </summary>
    public float playerHealth = 100f;
    public Animator anim;
    public GameObject arrow;
    public BoxCollider rightHandCollider, leftHandCollider, swordCollider;
    public SphereCollider rightFootCollider, leftFootCollider;
    /// <summary>
    /// Damage reads the h and v values of userControl to tell whether the player is standing still.
    /// </summary>
    ThirdPersonUserControl userControl;
    public GameObject SwordObj;
    bool once;
    // Start is called before the first frame update
    void Start()
    {
        LevelManager._levelManager.healthTxt.text = playerHealth.ToString();
        // All strike colliders start disabled, so no hit lands until an Enable call.
        DisableCollider();
        anim = GetComponent<Animator>();
        userControl = FindObjectOfType<ThirdPersonUserControl>();
        arrow.SetActive(false);
    }

    public void RightHandPunchEnable()
    {
        rightHandCollider.enabled = true;
    }
    public void RightHandPunchDisable()
    {
        rightHandCollider.enabled = false;
    }

    public void LeftHandPunchEnable()
    {
        leftHandCollider.enabled = true;
    }
    public void LeftHandPunchDisable()
    {
        leftHandCollider.enabled = false;
    }

    public void RightFootKickEnable()
    {
        rightFootCollider.enabled = true;
    }
    public void RightFootKickDisable()
    {
        rightFootCollider.enabled = false;
    }

    public void LeftFootKickEnable()
    {
        leftFootCollider.enabled = true;
    }
    public void LeftFootKickDisable()
    {
        leftFootCollider.enabled = false;
    }

    public void SwordEnable()
    {
        swordCollider.enabled = true;
    }
    public void SwordDisable()
    {
        swordCollider.enabled = false;
    }

    public void DisableCollider()
    {
        leftFootCollider.enabled = false;
        rightFootCollider.enabled = false;
        leftHandCollider.enabled = false;
        rightHandCollider.enabled = false;
        swordCollider.enabled = false;
    }
    // Update is called once per frame
    void Update()
    {

        if (LevelManager._levelManager.levelState == LevelManager.LevelState.Start || LevelManager._levelManager.levelState == LevelManager.LevelState.FlyingMission)
        {
            if (LevelManager._levelManager.playerState == LevelManager.PlayerState.Walk || LevelManager._levelManager.playerState == LevelManager.PlayerState.Fly)
            {
                arrow.SetActive(true);
            }

            else
            {
                if (arrow.activeSelf)
                {
                    arrow.SetActive(false);
                }
            }
        }
        else
        {
            if (arrow.activeSelf)
            {
                arrow.SetActive(false);
            }
        }
    }

    public void Damage(float dmg)
    {
        // After death, levelState is Failed, so the death block below does not run a second time.
        if (!isDied)
        {
            playerHealth -= dmg;

            // The Hit trigger fires only when the player is grounded with no movement input. A
            // moving player loses health without the reaction.
            if (anim.GetBool("OnGround") && userControl.h == 0 && userControl.v == 0)
            {
                anim.SetTrigger("Hit");

            }
        }

        // Death is handled in Start, RampageStart or free roam (Default). Example: 100 health and
        // ten hits of 10 reach 0. In FlyingMission the value keeps dropping below 0 and isDied stays false.
        if (playerHealth <= 0)
        {
            if (LevelManager._levelManager.levelState == LevelManager.LevelState.Start || LevelManager._levelManager.levelState == LevelManager.LevelState.RampageStart ||
                LevelManager._levelManager.levelState == LevelManager.LevelState.Default)
            {
                // Health is clamped to 0 before death is handled.
                playerHealth = 0;
                isDied = true;
                PlayerDied();
                LevelManager._levelManager.levelState = LevelManager.LevelState.Failed;
                print("Health = 0");
            }
        }
    }
    /// <summary>
    /// Sets the animator's Player integer to 2 and shows the killed screen. When LevelManager holds
    /// a police reference, it also destroys every Human-tagged object named as an instance of a
    /// Police prefab.
    /// </summary>
    void PlayerDied()
    {
        anim.SetInteger("Player", 2);
        LevelManager._levelManager.playerKilledObj.SetActive(true);
        if (LevelManager._levelManager.police!= null)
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
        }

    }
}
