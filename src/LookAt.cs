using UnityEngine;

public class LookAt : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Camera.main != null)
        {
            // Turns this object's forward axis toward the main camera every frame.
            transform.LookAt(Camera.main.transform);
        }
    }
}
