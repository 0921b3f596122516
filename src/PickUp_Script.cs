using UnityEngine;

public class PickUp_Script : MonoBehaviour
{
    int cash;
    SoundController sC;
    // Start is called before the first frame update
    void Start()
    {
        sC = FindObjectOfType<SoundController>();
    }

    private void OnTriggerEnter(Collider col)
    {
        // The player, a car or a bike can collect it. The tag is read from the root object.
        if (col.transform.root.tag == "Player" || col.transform.root.tag == "Driving" || col.transform.root.tag == "Biker")
        {
            // The engine's Destroy waits for the end of the frame, so a second collider of the
            // same vehicle can still arrive; cash is drawn once (never 0): only the first collects.
            if (cash == 0)
            {

                GetComponentInChildren<ParticleSystem>().Simulate(0);
                print("Pick Up Destroy");
                // The integer Range excludes its upper bound, giving 100 to 499.
                cash = Random.Range(100, 500);
                Constants.SetTotalCash(cash);
                if (Constants.isSoundOn())
                {
                    if (sC != null)
                    {
                        sC.PickUpSound();
                    }
                }
                Destroy(gameObject, 0f);
            }
        }
        else
        {
            // Any other collider schedules removal after 10 seconds. A later player touch still
            // collects it at once.
            if (gameObject != null)
            {
                Destroy(gameObject, 10f);

            }

        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
