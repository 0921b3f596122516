/*
 * Runs a four-skin store carousel: current (0 to 3) is the skin on show, the next and previous
 * handlers move it, CheckItemPurchased swaps the Buy and Select buttons from the saved nt_1 to
 * nt_4 strings, and SelectPlayer shows that skin's popup image. Buying a skin or the unlock-all
 * bundle asks AdsManager.Instance for a product after subscribing Instance_OnItemPurchased, and
 * that handler writes the result to PlayerPrefs and unsubscribes itself. Selecting stores Owned as
 * current plus one, the number SkinChanger compares when it picks a material.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinStoreManger : MonoBehaviour {

    public Text msg;
    public string[] Selectable_RC;
    public Text price;
    public GameObject[] rCPopupImg;
    /// <summary>
    /// Index of the skin on show, 0 to 3; it also picks the product in OnBuy_Clicked and the Owned
    /// value in Select_Clicked.
    /// </summary>
    public int current;
    public GameObject BuyBtn;
    public GameObject SelectBtn;
    public GameObject unLockBtn;
    public GameObject nextBtn;
	public GameObject prvBtn;
 
    /// <summary>
    /// Set by CheckItemPurchased: true while the shown skin 1 to 3 is not yet purchased.
    /// </summary>
    public bool canPurchase;

    // Use this for initialization
    void Start()
    {
        current = 0;
        // Reads the stored nt_1 string (Purchased when unset) and checks for a key with that name;
        // when none exists, nt_1 is written as Purchased so the first skin counts as owned and
        // gets Select instead of Buy.
        if (!PlayerPrefs.HasKey(PlayerPrefs.GetString("nt_1", "Purchased")))
        {
            PlayerPrefs.SetString("nt_1", "Purchased");
            if (current == 0)
            {
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);       
            }
            else {
                BuyBtn.SetActive(true);
                SelectBtn.SetActive(false);
            }
        }
		// The carousel starts on the first skin, so there is nothing to go back to.
		prvBtn.SetActive (false);
    }

    /// <summary>
    /// Activates rCPopupImg[i] and deactivates the other three of indexes 0 to 3, so the array
    /// needs at least four entries; an i outside 0 to 3 changes nothing.
    /// </summary>
    void SelectPlayer(int i)
    {
        if (i == 0)
        {
            rCPopupImg[1].SetActive(false);
            rCPopupImg[0].SetActive(true);
            rCPopupImg[2].SetActive(false);
            rCPopupImg[3].SetActive(false);
        }
        if (i == 1)
        {
            rCPopupImg[1].SetActive(true);
            rCPopupImg[0].SetActive(false);
            rCPopupImg[2].SetActive(false);
            rCPopupImg[3].SetActive(false);
        }
        if (i == 2)
        {
            rCPopupImg[1].SetActive(false);
            rCPopupImg[0].SetActive(false);
            rCPopupImg[2].SetActive(true);
            rCPopupImg[3].SetActive(false);
        }
        if (i == 3)
        {
            rCPopupImg[1].SetActive(false);
            rCPopupImg[0].SetActive(false);
            rCPopupImg[2].SetActive(false);
            rCPopupImg[3].SetActive(true);
        }
        if (i == 0)
        {
            rCPopupImg[1].SetActive(false);
            rCPopupImg[0].SetActive(true);
            rCPopupImg[2].SetActive(false);
            rCPopupImg[3].SetActive(false);
        }
        if (i == 1)
        {
            rCPopupImg[1].SetActive(true);
            rCPopupImg[0].SetActive(false);
            rCPopupImg[2].SetActive(false);
            rCPopupImg[3].SetActive(false);
        }
        if (i == 2)
        {
            rCPopupImg[1].SetActive(false);
            rCPopupImg[0].SetActive(false);
            rCPopupImg[2].SetActive(true);
            rCPopupImg[3].SetActive(false);
        }
        if (i == 3)
        {
            rCPopupImg[1].SetActive(false);
            rCPopupImg[0].SetActive(false);
            rCPopupImg[2].SetActive(false);
            rCPopupImg[3].SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {
       
    }
    public void NextBtnClick()
    {
        if (current <= rCPopupImg.Length - 1)
        {
            current += 1;
            // Index 3 is the last skin, so Next is hidden there; on other indexes both arrows are
            // shown. Example: current 2 becomes 3, Next hides, and Buy or Select is set from nt_4.
            if (current == 3)
            {
				nextBtn.SetActive (false);
                CheckItemPurchased(current);
                SelectPlayer(current);
            }
            else
            {
				nextBtn.SetActive (true);
				prvBtn.SetActive (true);
                CheckItemPurchased(current);
                SelectPlayer(current);
            }
        }
    }

    public void prvBtnClick()
    {
        // The guard keeps current from going below 0.
        if (current > 0)
        {
            current -= 1;
            // On the first skin, Buy and Select are set directly after CheckItemPurchased, because
            // its case 0 changes nothing when nt_1 is not Purchased.
            if (current == 0)
            {
				prvBtn.SetActive (false);
                CheckItemPurchased(current);
                BuyBtn.SetActive(false);
                SelectBtn.SetActive(true);
                SelectPlayer(current);
            }
            else
            {
				prvBtn.SetActive (true);
				nextBtn.SetActive(true);
                CheckItemPurchased(current);
                SelectPlayer(current);
            }
        }
    }

    /// <summary>
    /// Refreshes Buy and Select for the shown skin after a purchase has changed PlayerPrefs.
    /// </summary>
    public void UpdateUI()
    {
        CheckItemPurchased(current);
    }

    public void UnLockAll()
    {
        // Without an AdsManager instance the request is dropped; otherwise the handler is attached
        // before the purchase so the result callback reaches it.
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;
            AdsManager.Instance.PurchaseProduct("unlock_all");
        }
    }

    /// <summary>
    /// Receives every purchase result while subscribed. On success, nt_2 to nt_4 mark that skin
    /// Purchased and set Owned to its number, so it is also equipped, then refresh the buttons; a
    /// failed result stores nothing.
    /// </summary>
    void Instance_OnItemPurchased(bool _result, string _productID)
    {
        if (_productID == "nt_2")
        {
            if (_result == true)
            {
                PlayerPrefs.SetString("nt_2", "Purchased");
                PlayerPrefs.SetInt("Owned", 2);
                UpdateUI();
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.SetEvent("Player Turtle Purchased");
                }
            }
        }

        if (_productID == "nt_3")
        {
            if (_result == true)
            {
                PlayerPrefs.SetString("nt_3", "Purchased");
                PlayerPrefs.SetInt("Owned", 3);
                UpdateUI();
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.SetEvent("Player Turtle Purchased");
                }
            }
        }
        if (_productID == "nt_4")
        {
            if (_result == true)
            {
                PlayerPrefs.SetString("nt_4", "Purchased");
                PlayerPrefs.SetInt("Owned", 4);
                UpdateUI();
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.SetEvent("Player Turtle Purchased");
                }
            }
        }
        if (_productID == "unlock_all")
        {
            if (_result == true)
            {
                PlayerPrefs.SetString("nt_2", "Purchased");
                PlayerPrefs.SetString("nt_3", "Purchased");
                PlayerPrefs.SetString("nt_4", "Purchased");
                // Only the last of these writes stays, so Owned ends as 4 and the fourth skin is
                // equipped.
                PlayerPrefs.SetInt("Owned", 2);
                PlayerPrefs.SetInt("Owned", 3);
                PlayerPrefs.SetInt("Owned", 4);
                // The bundle flag is saved as 1 and the Buy and unlock buttons are hidden without
                // running CheckItemPurchased.
                PlayerPrefs.SetInt("unlock_all", 1);
                HideBuyBtn();
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.SetEvent("Unlockall Purchased");
                }
            }
        }
        // Detached after any product or result, so one subscription serves one callback and the
        // next purchase must attach it again.
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnItemPurchased -= Instance_OnItemPurchased;
        }
    }

    public void HideBuyBtn()
    {
        BuyBtn.SetActive(false);
        unLockBtn.SetActive(false);
    }

    /// <summary>
    /// Maps the shown index to a product: 1 to nt_2, 2 to nt_3, 3 to nt_4. Index 0 has no case, so
    /// Buy on the first skin does nothing.
    /// </summary>
    public void OnBuy_Clicked()
    {
        switch (current)
        {
            case 1:
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;
                    AdsManager.Instance.PurchaseProduct("nt_2");
                }
                break;
            case 2:
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;
                    AdsManager.Instance.PurchaseProduct("nt_3");
                }
                break;
            case 3:
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;
                    AdsManager.Instance.PurchaseProduct("nt_4");
                }
                break;
        }
    }

    /// <summary>
    /// Saves Owned as current plus one, e.g. current 2 gives 3, which SkinChanger pairs with nt_3
    /// and mymaterial[2]. Purchase is not checked here; CheckItemPurchased is what hides Select for
    /// an unbought skin 1 to 3.
    /// </summary>
    public void Select_Clicked()
    {
        switch (current)
        {
            case 0:
                PlayerPrefs.SetInt("Owned", 1);
                price.text = "Selected";
                Debug.Log("Current==" + current);
                break;
            case 1:
                PlayerPrefs.SetInt("Owned", 2);
                price.text = "Selected";
                Debug.Log("Current==" + current);
                break;
            case 2:
                PlayerPrefs.SetInt("Owned", 3);
                price.text = "Selected";
                Debug.Log("Current==" + current);
                break;
            case 3:
                PlayerPrefs.SetInt("Owned", 4);
                price.text = "Selected";
                Debug.Log("Current==" + current);
                break;

        }
    }

    /// <summary>
    /// Index n is checked against key nt_(n+1): Purchased shows Select and clears canPurchase,
    /// anything else shows Buy and sets it. Case 0 has no else, so an unpurchased first skin leaves
    /// the buttons and flag as they were; indexes outside 0 to 3 do nothing.
    /// </summary>
    void CheckItemPurchased(int index)
    {
        switch (index)
        {
            case 0:
                if (PlayerPrefs.GetString("nt_1") == "Purchased")
                {
                    BuyBtn.SetActive(false);
                    SelectBtn.SetActive(true);
                    canPurchase = false;
                }

                break;
            case 1:
                if (PlayerPrefs.GetString("nt_2") == "Purchased")
                {
                    BuyBtn.SetActive(false);
                    SelectBtn.SetActive(true);
                    canPurchase = false;
                }
                else
                {
                    BuyBtn.SetActive(true);
                    SelectBtn.SetActive(false);
                    canPurchase = true;
                }
                break;
            case 2:
                if (PlayerPrefs.GetString("nt_3") == "Purchased")
                {
                    BuyBtn.SetActive(false);
                    SelectBtn.SetActive(true);
                    canPurchase = false;
                }
                else
                {
                    BuyBtn.SetActive(true);
                    SelectBtn.SetActive(false);
                    canPurchase = true;
                }
                break;
            case 3:
                if (PlayerPrefs.GetString("nt_4") == "Purchased")
                {
                    BuyBtn.SetActive(false);
                    SelectBtn.SetActive(true);
                    canPurchase = false;
                }
                else
                {
                    BuyBtn.SetActive(true);
                    SelectBtn.SetActive(false);
                    canPurchase = true;
                }
                break;
        }
    }
}
