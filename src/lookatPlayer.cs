/*
 * Turns this object every frame to face the object named pTarget, which is found once at Start.
 */
using UnityEngine;

public class lookatPlayer : MonoBehaviour
{

    public GameObject player;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("pTarget");
        
    }
    void Update()
    {
        gameObject.transform.LookAt(player.transform);
    }
}
