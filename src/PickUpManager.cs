using UnityEngine;

public class PickUpManager : MonoBehaviour
{
    public GameObject cashPickUp;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Spawns a cash pickup at tr's position and rotation.
    /// </summary>
    public void CashPickUpSpawer(Transform tr)
    {
        Instantiate(cashPickUp, tr.position, tr.rotation);
    }

    /// <summary>
    /// Adds cash to the "Cash" key, treating a negative total as 0. Example: a stored -50 plus 200
    /// saves 200.
    /// </summary>
    public void SetCash(int cash)
    {
        int toCash = PlayerPrefs.GetInt("Cash", 0);
        if (toCash <= 0)
        {
            toCash = 0;
        }
        print("Cash" + toCash);
        toCash = toCash + cash;
        PlayerPrefs.SetInt("Cash", toCash);
    }
    public int GetCash()
    {

        return PlayerPrefs.GetInt("Cash", 0);
    }
}
