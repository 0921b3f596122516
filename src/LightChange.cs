using UnityEngine;

public class LightChange : MonoBehaviour
{
    public Light lite;
    // Use this for initialization
    void Start()
    {
        lite = GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {

    }


}
