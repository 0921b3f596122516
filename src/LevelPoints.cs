using UnityEngine;

/// <summary>
/// Checkpoint objects that PointActivator switches on by index.
/// </summary>
public class LevelPoints : MonoBehaviour
{
    public GameObject[] points;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

}
