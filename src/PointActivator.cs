using UnityEngine;

public class PointActivator : MonoBehaviour
{
    public int point;
    // Start is called before the first frame update
    void Start()
    {

    }
    /// <summary>
    /// Only a Driving root advances a checkpoint. It switches on points[point] in the parent
    /// LevelPoints and hides this one. point must be a valid index.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if(LevelManager._levelManager.levelState == LevelManager.LevelState.Start && LevelManager._levelManager.playerState == LevelManager.PlayerState.CarDrive)
        {
            if (col.gameObject.transform.root.tag == "Driving")
            {
                GetComponentInParent<LevelPoints>().points[point].SetActive(true);
                gameObject.SetActive(false);
                print("Check Point Num : " + point);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
