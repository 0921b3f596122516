/*
 * Drives the vehicle selection screen: Counter is the shown vehicle and indexes the vehicle, body,
 * stats, lock and price arrays together, and ShowVehicle turns that vehicle on, saves it as
 * SelectedVehicle and refreshes its stats, lock and color buttons. Ownership lives in PlayerPrefs
 * as Vehicle_i and Color_i, where 1 means bought and a missing key reads 0. The buy buttons only
 * open purchasingPopUp with whether cash covers the price; PurchaseActiveVehicle and
 * PurchaseActiveColor then save ownership and take the cash through Constants. Continue spends one
 * Energy and loads the GamePlay scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class VehicleSelection : MonoBehaviour
{
    public GameObject[] vehicleList;
    public GameObject[] vehicleBodyList;
    public Material[] vehicleMaterialList;
    /// <summary>
    /// Index of the shown vehicle; ArrowBtnClicked wraps it within vehicleList.
    /// </summary>
    [HideInInspector]
    public int Counter;
    /// <summary>
    /// Color index last sent to the buy popup; PurchaseActiveColor charges for and unlocks this
    /// one.
    /// </summary>
    [HideInInspector]
    public int ColorCounter;
    private SoundController soundController;

    public GameObject loadingPanel;
    public GameObject vehicleSelection_UI;
    public GameObject MsgPopUp;
    public GameObject carsPanel;
    public GameObject mainCam;
    public Text EnergyMsg;
    public GameObject[] vehicle_LowerLockList,ColorBtnList,ColorList;
    public GameObject vehicle_CenterLock,buyBtn,continueBtn;
    public Text vehicleBuy_txt;
    public GameObject[] StatsList;
    public GameObject purchasingPopUp;
    /// <summary>
    /// Prices by vehicle index; CenterLock and vehicleBuyBtnClicked read vehiclePriceList[Counter],
    /// so Counter must stay below 5 there.
    /// </summary>
    int[] vehiclePriceList = new int[] { 5000, 6000, 7000, 8000, 10000 };
    /// <summary>
    /// Prices by color index 0 to 4, read with the index passed to ColorBuyBtnClicked.
    /// </summary>
    int[] colorPriceList = new int[] { 1000, 1500, 2000, 2500, 3000 };
    AdsType video_Via;


    /// <summary>
    /// On the first enable Unity runs this after Awake, so the saved color goes onto the vehicle
    /// ShowVehicle has just turned on; HideBanner then repeats every 3 seconds after a 1 second
    /// delay until OnDisable cancels it.
    /// </summary>
    void OnEnable()
    {
        InvokeRepeating("HideBanner", 1, 3);


        IsVideoAdsAvailable();
        EnergyMsg.text = "You Don't have enough energy to play \n watch video to get energy";
        int colorIndex = PlayerPrefs.GetInt("SelectedVehicleColor", 0);
        // The color index defaults to 0 when nothing is saved.
        vehicleBodyList[Counter].GetComponent<MeshRenderer>().material = vehicleMaterialList[colorIndex];
    }
    void OnDisable()
    {
        CancelInvoke("HideBanner");
    }


    void HideBanner()
    {
        Debug.Log("In hide banner vehicle");       
    }
    /// <summary>
    /// Awake refreshes the view before Start has run InitVehicleLock, so on fresh PlayerPrefs
    /// vehicle 0 reads as locked here; Start calls CenterLock and ColorEnable again once the lock
    /// keys exist.
    /// </summary>
    private void Awake()
    {
        ShowVehicle();
        CenterLock();
        ColorEnable();
        StatsShow();
        soundController = FindObjectOfType<SoundController>();
    }
    // Use this for initialization
    void Start()
    {
        InitVehicleLock();
        VehicleLowerLocksEnable();
        CenterLock();
        ColorEnable();
    }

    /// <summary>
    /// Runs only when Vehicle_0 has never been saved: vehicle 0 is set to 1 (owned) and every other
    /// index below vehicle_LowerLockList.Length to 0.
    /// </summary>
    void InitVehicleLock()
    {
        if (!PlayerPrefs.HasKey("Vehicle_" + 0))
        {
            for (int i = 0; i < vehicle_LowerLockList.Length; i++)
            {
                if (i == 0)
                {
                    PlayerPrefs.SetInt("Vehicle_" + i, 1);
                }
                else
                {
                    PlayerPrefs.SetInt("Vehicle_" + i, 0);
                }
            }
        }
    }
    /// <summary>
    /// Shows the small lock on each vehicle whose Vehicle_i reads 0.
    /// </summary>
    void VehicleLowerLocksEnable()
    {
        for (int i = 0; i < vehicle_LowerLockList.Length; i++)
        {
            if (PlayerPrefs.GetInt("Vehicle_" + i) == 0)
            {
                vehicle_LowerLockList[i].SetActive(true);
            }
            else
            {
                vehicle_LowerLockList[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Any value other than Left moves right. Both ways wrap: with 5 vehicles, Left from 0 sets 5
    /// then 4, and Right from 4 sets -1 then 0.
    /// </summary>
    public void ArrowBtnClicked(string arrowName)
    {
        if (arrowName.Equals("Left"))
        {
           
            if(Counter==0)
            {
                Counter = vehicleList.Length;
            }
            Counter--;
            ShowVehicle();
        }
        else
        {
            if (Counter == vehicleList.Length - 1)
            {
                Counter = -1;
            }
            Counter++;
            ShowVehicle();
        }

        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }

    /// <summary>
    /// Saves SelectedVehicle on every change of view, owned or not; for a locked vehicle CenterLock
    /// disables Continue.
    /// </summary>
    void ShowVehicle()
    {
        foreach (GameObject vehicle in vehicleList)
        {
            vehicle.SetActive(false);
        }
        vehicleList[Counter].SetActive(true);
        SetSelectedVehicle(Counter);
        StatsShow();
        CenterLock();
        ColorEnable();
    }

    /// <summary>
    /// Applies the material, saves the index as SelectedVehicleColor, then passes the same index to
    /// the vehicle's Material_changer; only indexes 0 to 4 reach Material_changer.
    /// </summary>
    public void ColorClicked(int index)
    {
        vehicleBodyList[Counter].GetComponent<MeshRenderer>().material = vehicleMaterialList[index];
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        SetSelectedVehicleColor(index);
        if (index==0)
        {
              vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(0);
           
        }
        else if (index == 1)
        {
             vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(1);
        }
        else if (index == 2)
        {
             vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(2);
        }
        else if (index == 3)
        {
              vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(3);
        }
        else if (index == 4)
        {
              vehicleList[Counter].GetComponent<Material_changer>().MaterialTexturesChange(4);
        }
    }
    /// <summary>
    /// index is used without a range check, so it must be valid for vehicleList, StatsList and the
    /// price list.
    /// </summary>
    public void DirectVehicleShow(int index)
    {
        Counter = index;
        ShowVehicle();
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }
    /// <summary>
    /// One stats panel per vehicle: all are hidden, then the one at Counter is shown.
    /// </summary>
    void StatsShow()
    {
        for (int i = 0; i < StatsList.Length; i++)
        {
            StatsList[i].SetActive(false);
        }
        StatsList[Counter].SetActive(true);
    }
    public void ContinueBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        // With UnlimitedEnergy at 1 the bar rises to Energy above 10 and nothing is spent;
        // otherwise Energy above 0 is needed and 1 is taken. Example: Energy 1 without the flag
        // becomes 0 and the scene loads; Energy 0 shows the energy popup instead.
        int energyGive = 0;
        if (PlayerPrefs.GetInt("UnlimitedEnergy") == 1)
        {
            energyGive = 10;
        }
        if (PlayerPrefs.GetFloat("Energy") > energyGive)
        {
            if (PlayerPrefs.GetInt("UnlimitedEnergy") != 1)
            {
                PlayerPrefs.SetFloat("Energy", PlayerPrefs.GetFloat("Energy") - 1);              
            }
           
            loadingPanel.SetActive(true);          
            vehicleSelection_UI.SetActive(false);
            loadingPanel.GetComponent<Loading>().LoadScene("GamePlay");
        }
        else
        {
            carsPanel.SetActive(false);
            MsgPopUp.SetActive(true);
        }
        print("CurrEnergy Reduce Time " + PlayerPrefs.GetFloat("Energy"));
    }
    /// <summary>
    /// Only updates EnergyMsg, when video_Via is neither heyzap nor unityAds; no energy is granted
    /// in this method.
    /// </summary>
    public void WatchVideoGetEnergy()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }

        if (video_Via != AdsType.heyzap && video_Via != AdsType.unityAds)
        {
            EnergyMsg.text = "Video Not Available Check Your Internet Connection!";
        }
        print("video_Via " + video_Via);
    }

    public void BackBtnPopUp()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        MsgPopUp.SetActive(false);
        carsPanel.SetActive(true);
    }
    /// <summary>
    /// Leaves the screen by hiding its UI and turning mainCam back on.
    /// </summary>
    public void BackBtnClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
        vehicleSelection_UI.SetActive(false);
        mainCam.SetActive(true);
    }
    /// <summary>
    /// Stores the color index for PurchaseActiveColor and tells the popup whether cash covers the
    /// price; PurchasingType false marks a color purchase. Example: 1200 cash for index 1 (price
    /// 1500) sets isPurchase false.
    /// </summary>
    public void ColorBuyBtnClicked(int index)
    {
        ColorCounter = index;
        if (Constants.GetTotalCash() >= colorPriceList[index])
        {
            purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = true;
            print("buy success");
        }
        else
        {
            purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = false;
            print("not buy");
        }
        purchasingPopUp.SetActive(true);
        purchasingPopUp.GetComponent<PurchasingPopUp>().PurchasingType = false;
    }
    /// <summary>
    /// Same check as the color case, for vehicle Counter, with PurchasingType true marking a
    /// vehicle purchase.
    /// </summary>
    public void vehicleBuyBtnClicked()
    {
        if (Constants.GetTotalCash() >= vehiclePriceList[Counter])
        {
            purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = true;            
        }
        else
        {
            purchasingPopUp.GetComponent<PurchasingPopUp>().isPurchase = false;
        }
        purchasingPopUp.SetActive(true);
        purchasingPopUp.GetComponent<PurchasingPopUp>().PurchasingType = true;
    }

    public void UnlimitedEnergyClicked()
    {
        if (soundController != null)
        {
            soundController.ButtonSoundPlay();
        }
    }

    public void SetSelectedVehicle(int index)
    {
        PlayerPrefs.SetInt("SelectedVehicle", index);
    }
    public void SetSelectedVehicleColor(int index)
    {
        PlayerPrefs.SetInt("SelectedVehicleColor", index);
    }
    public void MaterialTexturesChange(int index)
    {
        PlayerPrefs.SetInt("MaterialTexturesChange", index);
    }
    /// <summary>
    /// Cash is not rechecked here; after saving ownership and charging, both lock views are
    /// refreshed so the vehicle shows as owned.
    /// </summary>
    public void PurchaseActiveVehicle()
    {
        PlayerPrefs.SetInt("Vehicle_" + Counter, 1);
        Constants.ConsumeTotalCash(vehiclePriceList[Counter]);
        CenterLock();
        VehicleLowerLocksEnable();
    }
    /// <summary>
    /// Unlocks and charges for ColorCounter, the index last given to ColorBuyBtnClicked.
    /// </summary>
    public void PurchaseActiveColor()
    {
        PlayerPrefs.SetInt("Color_" + ColorCounter, 1);
        Constants.ConsumeTotalCash(colorPriceList[ColorCounter]);
        ColorEnable();
    }
    /// <summary>
    /// For each color, 0 or no key shows its lock overlay and makes the matching ColorList button
    /// non-interactable; a bought color reverses both.
    /// </summary>
    void ColorEnable()
    {
        for (int i = 0; i < ColorBtnList.Length; i++)
        {
            if(PlayerPrefs.GetInt("Color_" + i) == 0)
            {
                ColorBtnList[i].SetActive(true);
                ColorList[i].GetComponent<Button>().interactable=false;
            }
            else
            {
                ColorBtnList[i].SetActive(false);
                ColorList[i].GetComponent<Button>().interactable=true;
            }
        }
    }
    /// <summary>
    /// A locked vehicle shows the center lock and buy button and disables Continue; the price text
    /// is updated either way, e.g. Counter 2 shows 7000.
    /// </summary>
    void CenterLock()
    {
        if(PlayerPrefs.GetInt("Vehicle_" + Counter) == 0)
        {
            vehicle_CenterLock.SetActive(true);
            buyBtn.SetActive(true);
            continueBtn.GetComponent<Button>().interactable = false;
        }
        else
        {
            vehicle_CenterLock.SetActive(false);
            buyBtn.SetActive(false);
            continueBtn.GetComponent<Button>().interactable=true;
        }
        vehicleBuy_txt.text = vehiclePriceList[Counter].ToString();
    }

    void VideoResultComplete()
    {
        loadingPanel.SetActive(true);
        vehicleSelection_UI.SetActive(false);
    }

    void IsVideoAdsAvailable()
    {
    }

    /// <summary>
    /// WatchVideoGetEnergy shows the unavailable message only for nul.
    /// </summary>
    enum AdsType
    {
        heyzap,
        unityAds,
        nul
    }
}
