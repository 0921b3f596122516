using UnityEngine;

/// <summary>
/// Holds a damage value of 10, dealt to the player that this object strikes.
/// </summary>
public class PlayerDamageManager : MonoBehaviour
{
    public float dmgAmount = 10f;
    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.transform.root.tag == "Player")
        {
            col.gameObject.transform.root.GetComponent<PlayerDamage>().Damage(dmgAmount);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
