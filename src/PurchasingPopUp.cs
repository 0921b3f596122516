/*
 * Confirmation or warning dialog for vehicle and colour purchases. Each time it is enabled it
 * rebuilds itself from isPurchase, which the opener must set beforehand: true shows yes and no,
 * false shows back and a store button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchasingPopUp : MonoBehaviour
{
    public bool isPurchase;
    public bool PurchasingType;
    public Text msg, title;
    public GameObject noBtn, yesBtn, backBtn, storeBtn;
    public GameObject storePop;

    private void OnEnable()
    {
        PopUpInit();
        print("isPurchasing " + isPurchase);
    }

    void PopUpInit()
    {
        if (isPurchase)
        {
            noBtn.SetActive(true);
            yesBtn.SetActive(true);
            backBtn.SetActive(false);
            storeBtn.SetActive(false);
            msg.text = "Are You Sure ?";
            title.text = "Confirmation";

        }
        else
        {
            noBtn.SetActive(false);
            yesBtn.SetActive(false);
            backBtn.SetActive(true);
            storeBtn.SetActive(true);
            msg.text = "Not Enough Gold To Buy This \n Go To Store";
            title.text = "Warning";
        }
    }


    public void NoBtnClicked()
    {
        BackBtnClicked();
    }

    /// <summary>
    /// PurchasingType true buys the active vehicle and false the active colour, through the first
    /// VehicleSelection found; the popup then hides itself.
    /// </summary>
    public void YesBtnClicked()
    {
        if (PurchasingType)
        {
            FindObjectOfType<VehicleSelection>().PurchaseActiveVehicle();


        }
        else
        {
            FindObjectOfType<VehicleSelection>().PurchaseActiveColor();
        }
        BackBtnClicked();
    }

    public void BackBtnClicked()
    {
        gameObject.SetActive(false);
    }
    public void StoreBtnClicked()
    {
        storePop.SetActive(true);
    }
}
