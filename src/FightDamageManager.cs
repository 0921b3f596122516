/*
 * Deals melee damage on collision. When this object hits a Human-tagged body, that body's
 * CivilianDamage takes a hit, its Rigidbody gets an impulse, and a punch sound plays if Start
 * found a SoundController. The object held in LevelManager's police field takes a fixed 100
 * instead of dmgAmount.
 */
using UnityEngine;

public class FightDamageManager : MonoBehaviour
{
    public float dmgAmount;
    SoundController sC;
    // Start is called before the first frame update
    void Start()
    {

        sC = FindObjectOfType<SoundController>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Human")
        {
            if (LevelManager._levelManager.police == col.gameObject)
            {

                col.gameObject.GetComponent<CivilianDamage>().Damage(100f);
                // The impulse is 100 along world +Z, whatever direction the hit came from.
                col.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0f, 100f), ForceMode.Impulse);
                if(sC )
                {
                    sC.PunchHitSound();
                }
                
            }
            else
            {

                col.gameObject.GetComponent<CivilianDamage>().Damage(dmgAmount);
                col.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0f, 100f), ForceMode.Impulse);
              
                print("Damage Collider Trigger");
                if (sC)
                {
                    sC.PunchHitSound();
                }
            }
        }

    }
}
