/*
 * Crash popup that shows a message and leads either to game over or back into play.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrashPopUP : MonoBehaviour {
    UIManager uiManager;
    public Text msg;
    VehicleCamera vehicleCamera;
    enum AdsType{heyzap,unityAds,nul};
    AdsType video_Via;
    // Use this for initialization
    void Start () {
       
    }
    public void WatchVideoToContinue()
    {
    }
    public void MsgChange(string val)
    {
        msg.text = val;
        print("Msg Change");
    }
    public void BackBtn()
    {
        // UIManager is looked up on each call because Start never fills the field.
        uiManager = FindObjectOfType<UIManager>();

        uiManager.GameOver();
        this.gameObject.SetActive(false);
    }
    void RestartGame()
    {
        uiManager = FindObjectOfType<UIManager>();
        vehicleCamera = FindObjectOfType<VehicleCamera>();

        this.gameObject.SetActive(false);
        uiManager.crashedImg.SetActive(false);
        // Turning kinematic off hands the player's body back to physics so the vehicle can move
        // again.
        FindObjectOfType<PlayerController>().gameObject.GetComponent<Rigidbody>().isKinematic = false;
        uiManager.vehiclesBtn.SetActive(true);
    }
}
