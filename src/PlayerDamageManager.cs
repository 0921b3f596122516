using UnityEngine;

/// <summary>
/// Holds a damage value of 10. Collisions are received but do nothing.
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

    }

    // Update is called once per frame
    void Update()
    {

    }
}
