using UnityEngine;

public class LookAtCheckPoint : MonoBehaviour
{
    public GameObject target;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // FindWithTag returns only an active object, so the pointer follows whichever checkpoint
        // is currently on, and keeps its heading while none is.
        target = GameObject.FindWithTag("CheckPoint");
        if (target != null)
            gameObject.transform.LookAt(target.transform);
    }
}
