/*
 * Checks game rules by reading stored preferences and driving scenes through Commands.Click by
 * object and method name. It covers sound, music and gold in Constants, level unlocks and stars
 * per mission mode, buying vehicles and colours with gold, and paid purchases. The last test swaps
 * the scene's AdsManager for a double that always answers paid, then destroys it in finally.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class RuleTests : GameTest
{
    /// <summary>A test-only double of the billing stand-in: it answers every purchase paid.</summary>
    class PaidBilling : AdsManager
    {
        /// <summary>
        /// Returning true for any product id sends remove ads, skin buying and unlock all down
        /// their paid branch.
        /// </summary>
        protected override bool IsPaid(string productId) { return true; }
    }

    [Fact]
    public void ConstantsStoreZeroForOnAndKeepGoldAtLeastZero()
    {
        Assert.True(Constants.isSoundOn() && Constants.isMusicOn());
        // The asserts expect 1 to mean off and 0 to mean on.
        Constants.setSound(1);
        Constants.setMusic(1);
        Assert.False(Constants.isSoundOn() || Constants.isMusicOn());
        Constants.setMusic(0);
        Assert.True(Constants.isMusicOn());
        Constants.SetTotalCash(100);
        Constants.ConsumeTotalCash(30);
        Assert.Equal(70, Constants.GetTotalCash());
        // Consuming 500 from 70 is expected to leave 0, not -430.
        Constants.ConsumeTotalCash(500);
        Assert.Equal(0, Constants.GetTotalCash());
    }

    [Fact]
    public void LevelSelectionUnlocksOnlyFromTheHighestLevelAndCapsStars()
    {
        // Unlocks are kept per mission mode: starting from 3, finishing level 2 leaves 3, while
        // finishing level 3 raises it to 4.
        UIController.SelectedMissionMode = 2;
        PlayerPrefs.SetInt("MissionMode_2", 3);
        UIController.SelectedLevel = 2;
        LevelSelection.SetTotalUnlockLevels();
        Assert.Equal(3, LevelSelection.GetTotalUnlockLevels());
        UIController.SelectedLevel = 3;
        LevelSelection.SetTotalUnlockLevels();
        Assert.Equal(4, LevelSelection.GetTotalUnlockLevels());
        // With 10 stored and level 10 finished, the count stays 10.
        PlayerPrefs.SetInt("MissionMode_2", 10);
        UIController.SelectedLevel = 10;
        LevelSelection.SetTotalUnlockLevels();
        Assert.Equal(10, LevelSelection.GetTotalUnlockLevels());

        UIController.SelectedLevel = 1;
        UIController.LevelStar = 2;
        LevelSelection.SetTotalStarsInEachLevel(2);
        Assert.Equal(2, LevelSelection.GetTotalStarsInEachLevel(1));
        // Stars keep the best result: 2 then 3 gives 3, and a later 1 does not lower it.
        UIController.LevelStar = 3;
        LevelSelection.SetTotalStarsInEachLevel(3);
        Assert.Equal(3, LevelSelection.GetTotalStarsInEachLevel(1));
        UIController.LevelStar = 1;
        LevelSelection.SetTotalStarsInEachLevel(1);
        Assert.Equal(3, LevelSelection.GetTotalStarsInEachLevel(1));
    }

    [Fact]
    public void PurchasePopUpWithEnoughAndNotEnoughGold()
    {
        Load("Main_Menu");
        PurchasingPopUp popUp = Object.FindObjectOfType<VehicleSelection>().purchasingPopUp.GetComponent<PurchasingPopUp>();
        Commands.Click("VehicleSelection", "DirectVehicleShow", "1");
        // Here 6500 leaves 500, so vehicle 1 costs 6000. With 5999 the pop-up warns and offers
        // only the store button.
        PlayerPrefs.SetInt("TotalCash", 5999);
        Commands.Click("VehicleSelection", "vehicleBuyBtnClicked");
        Assert.Equal("Warning", popUp.title.text);
        Assert.True(popUp.storeBtn.activeSelf && !popUp.yesBtn.activeSelf);
        Commands.Click("PurchasingPopUp", "StoreBtnClicked");
        Assert.True(popUp.storePop.activeSelf);
        Commands.Click("PurchasingPopUp", "BackBtnClicked");
        Assert.False(Shown("PurchasingPopUp"));

        PlayerPrefs.SetInt("TotalCash", 6500);
        Commands.Click("VehicleSelection", "vehicleBuyBtnClicked");
        Assert.Equal("Are You Sure ?", popUp.msg.text);
        Commands.Click("PurchasingPopUp", "YesBtnClicked");
        Assert.Equal(500, Constants.GetTotalCash());
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle_1"));
        Assert.False(Shown("vehicle_CenterLock") || Shown("vehicle_LowerLockList2") || Shown("PurchasingPopUp"));

        PlayerPrefs.SetInt("TotalCash", 1000);
        // Per the asserts, colour 0 costs 1000: No leaves the gold unchanged, and Yes spends all
        // of it and unlocks ColourButton1.
        Commands.Click("VehicleSelection", "ColorBuyBtnClicked", "0");
        Commands.Click("PurchasingPopUp", "NoBtnClicked");
        Assert.Equal(1000, Constants.GetTotalCash());
        Commands.Click("VehicleSelection", "ColorBuyBtnClicked", "0");
        Commands.Click("PurchasingPopUp", "YesBtnClicked");
        Assert.Equal(0, Constants.GetTotalCash());
        Assert.False(Shown("ColorBtnList1"));
        Assert.Equal("ColourButton1: shown", Commands.Show("ColourButton1"));
    }

    [Fact]
    public void PaidBillingStoresRemoveAdsSkinsAndUnlockAll()
    {
        Load("Main_Menu");
        Object.Destroy(AdsManager.Instance.gameObject);
        new GameObject("PaidBilling").AddComponent<PaidBilling>();
        try
        {
            Commands.Click("MainMenuScript", "RemoveAds", "remove_ads");
            Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
            Commands.Click("MainMenuScript", "SelectionPanelBtn");
            // After Next, buying stores nt_2 and counts two owned skins. UnLockAll then reaches
            // nt_4 and sets unlock_all.
            Commands.Click("SkinStoreManger", "NextBtnClick");
            Commands.Click("SkinStoreManger", "OnBuy_Clicked");
            Assert.Equal("Purchased", PlayerPrefs.GetString("nt_2"));
            Assert.Equal(2, PlayerPrefs.GetInt("Owned"));
            Assert.True(Shown("SelectBtn") && !Shown("BuyBtn"));
            Commands.Click("SkinStoreManger", "UnLockAll");
            Assert.Equal("Purchased", PlayerPrefs.GetString("nt_4"));
            Assert.Equal(4, PlayerPrefs.GetInt("Owned"));
            Assert.Equal(1, PlayerPrefs.GetInt("unlock_all"));
            Assert.False(Shown("BuyBtn") || Shown("unLockBtn"));

            // Ads are switched back on so the gameplay scene's remove-ads offer starts from the
            // unpaid state.
            PlayerPrefs.SetString("RemoveAds", "false");
            Load("GamePlay");
            Assert.Equal("PlayerBody: shown material Skin4", Commands.Show("PlayerBody"));
            Commands.Click("LevelManager", "RemoveAdsYes");
            Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
            // Once ads are removed, the timer should stop, so it must read the same after a
            // one-second wait.
            float timer = LevelManager._levelManager.adsTimer;
            Commands.Wait(1f);
            Assert.Equal(timer, LevelManager._levelManager.adsTimer);
        }
        finally
        {
            // The double is removed in finally, even when an assert fails, so later tests don't
            // get its always-paid answers.
            Object.Destroy(AdsManager.Instance.gameObject);
        }
    }
}
