/*
 * Runs the splash, menu, store, settings and gameplay scenes through the GameTest base. Each test
 * loads a scene by name and fires UI handlers by component and method name through Commands.Click.
 * It moves time forward with Commands.Wait, then checks the outcome through Commands.Show strings,
 * Shown flags, PlayerPrefs, the active scene name, the log and the recorded sounds. PlayerPrefs
 * written before a Load shape the scene that loads, so setup order matters. Show strings are
 * compared exactly, so changing a text, a sprite name or the fill format breaks the matching
 * assertions.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
    [Fact]
    public void Job01_SplashShowsLoadingAndLoadsTheMenuOnce()
    {
        Load("Splash");
        // The splash component is kept so the test can call SceneChange a second time once the
        // menu is already active.
        SplashUI splash = Object.FindObjectOfType<SplashUI>();
        Commands.Click("SplashUI", "SceneChange");
        // The loading text must be visible straight after the click, before any time has passed.
        Assert.Equal("Loading_txt: shown text \"Loading...\"", Commands.Show("Loading_txt"));
        Commands.Wait(0.1f);
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        MainMenuScript menu = Object.FindObjectOfType<MainMenuScript>();
        // A second SceneChange plus a wait must leave the very same MainMenuScript instance, so a
        // repeated request does not load the menu again.
        splash.SceneChange();
        Commands.Wait(0.1f);
        Assert.Same(menu, Object.FindObjectOfType<MainMenuScript>());
    }

    [Fact]
    public void Job02_MainMenuNavigation()
    {
        Load("Main_Menu");
        // QuitButton acts as back from settings and from selection, and only opens the quit panel
        // when pressed on the main menu itself, as the sequence below checks.
        Commands.Click("MainMenuScript", "SettingButton");
        Assert.True(Shown("settingPanel") && !Shown("mainMenuPanel"));
        Commands.Click("MainMenuScript", "QuitButton");
        Assert.True(Shown("mainMenuPanel") && !Shown("settingPanel"));
        Commands.Click("MainMenuScript", "SelectionPanelBtn");
        Assert.True(Shown("selectionPanel"));
        Commands.Click("MainMenuScript", "QuitButton");
        Assert.True(Shown("mainMenuPanel") && !Shown("selectionPanel"));
        Commands.Click("MainMenuScript", "QuitButton");
        Assert.True(Shown("quitPanel") && !Shown("mainMenuPanel"));
        Commands.Click("MainMenuScript", "NoQuit");
        Assert.True(Shown("mainMenuPanel") && !Shown("quitPanel"));

        Commands.Click("MainMenuScript", "PrivacyPolicy");
        Assert.True(Shown("privacyPanel"));
        // PrivacyView and PrivacyCancel both close the privacy panel, so the panel is reopened
        // before the cancel path is tested.
        Commands.Click("MainMenuScript", "PrivacyView");
        Assert.False(Shown("privacyPanel"));
        Commands.Click("MainMenuScript", "PrivacyPolicy");
        Commands.Click("MainMenuScript", "PrivacyCancel");
        Assert.False(Shown("privacyPanel"));
        Commands.Click("MainMenuScript", "More_Games");
        Assert.True(Shown("moreGames"));
        Commands.Click("MainMenuScript", "RateUs");
        // Single requires exactly one opened URL, so no earlier click in this test may open a
        // link.
        Assert.Equal("https://play.google.com/store/apps/details?id=" + Program.Identifier, Application.openedURLs.Single());

        // Cash is changed after the menu has loaded, and the wait lets cashTxt show the new value,
        // so the label must refresh while running and not only at load.
        PlayerPrefs.SetInt("TotalCash", 250);
        Commands.Wait(0.1f);
        Assert.Equal("cashTxt: shown text \"250\"", Commands.Show("cashTxt"));
        Commands.Click("MainMenuScript", "QuitButton");
        Commands.Click("MainMenuScript", "YesQuit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Job03_SoundAndMusicSettings()
    {
        Load("Main_Menu");
        // Passing false stores 1 under music, and MusicClicked later stores 0 and shows btnOn_Img,
        // so in this key 1 means music off and 0 means on.
        Commands.Click("MainMenuScript", "setMusic", "false");
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Equal("Musics: shown off", Commands.Show("Musics"));
        Assert.False(Find<AudioSource>("MusicSource").isPlaying);
        Commands.Click("MainMenuScript", "setSound", "false");
        // before marks the sound count, so only sounds played after this point are checked.
        int before = SoundCount;
        Commands.Click("MainMenuScript", "SettingButton");
        Assert.Equal(0, SoundCount - before);

        Commands.Click("OptionsUIController", "MusicClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.Equal("music_Img: shown sprite btnOn_Img fill 1.00", Commands.Show("music_Img"));
        // Turning music back on restarts menu_music_clip on SoundSource.
        Assert.Equal("menu_music_clip", SoundSource.clip.name);
        Commands.Click("OptionsUIController", "SoundClicked");
        Assert.Equal("sound_Img: shown sprite btnOn_Img fill 1.00", Commands.Show("sound_Img"));
        // Sounds(before) lists the clips since the mark in order: the music clip from
        // MusicClicked, then the button sound once SoundClicked turns sound back on.
        Assert.Equal(new[] { "menu_music_clip", "btn_sound_clip" }, Sounds(before));

        Commands.Click("OptionsUIController", "MusicClicked");
        Assert.False(SoundSource.isPlaying);
        Assert.Equal("music_Img: shown sprite btnOff_Img fill 1.00", Commands.Show("music_Img"));
    }

    [Fact]
    public void Job04_VehicleControlSetting()
    {
        Load("Main_Menu");
        Commands.Click("MainMenuScript", "SettingButton");
        // The choice is read back through Constants, and both checkbox sprites flip together.
        Commands.Click("OptionsUIController", "CheckBoxClicked", "buttons");
        Assert.Equal("buttons", Constants.GetVehicleControl());
        Assert.Equal("tilt_Img: shown sprite checkboxOff fill 1.00", Commands.Show("tilt_Img"));
        Assert.Equal("button_Img: shown sprite checkboxOn fill 1.00", Commands.Show("button_Img"));

        Load("GamePlay");
        // On entering GamePlay the VehicleSettings prefab clone must be visible, and choosing tilt
        // there both stores the control and hides it.
        Assert.True(Shown("VehicleSettings(Clone)"));
        Commands.Click("VehicleSettings", "ControlSelection", "tilt");
        Assert.Equal("tilt", Constants.GetVehicleControl());
        Assert.False(Shown("VehicleSettings(Clone)"));
    }

    [Fact]
    public void Job05_StartTheGameAndBackToTheMenu()
    {
        Load("Main_Menu");
        Commands.Click("MainMenuScript", "GamePlayButton");
        Assert.True(Shown("LoadingPanel"));
        Commands.Wait(0.1f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        // BackToMenu shows loadingObj first, and the scene switch happens only after the wait.
        Commands.Click("LevelManager", "BackToMenu");
        Assert.True(Shown("loadingObj"));
        Commands.Wait(0.1f);
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job06_RemoveAdsOfferUnpaid()
    {
        Load("Main_Menu");
        Commands.Click("MainMenuScript", "RemoveAds", "remove_ads");
        // The purchase request is only logged; with no payment the RemoveAds key is never written.
        Assert.Contains("AdsManager.PurchaseProduct remove_ads", Log);
        Assert.False(PlayerPrefs.HasKey("RemoveAds"));

        Load("GamePlay");
        Commands.Drive("Car");
        // After 240 seconds of driving the offer must be up and the car body frozen as kinematic;
        // RemoveAdsNo clears both.
        Commands.Wait(240f);
        Assert.True(Shown("removeAdsPanel"));
        Assert.True(Find<Rigidbody>("Car").isKinematic);
        Commands.Click("LevelManager", "RemoveAdsNo");
        Assert.False(Shown("removeAdsPanel") || Find<Rigidbody>("Car").isKinematic);
        // Timing after dismissal: no panel at 230 seconds, panel back by 242 seconds, so the next
        // offer falls within that window.
        Commands.Wait(230f);
        Assert.False(Shown("removeAdsPanel"));
        Commands.Wait(12f);
        Assert.True(Shown("removeAdsPanel"));
        Commands.Click("LevelManager", "RemoveAdsYes");
        Assert.False(Shown("removeAdsPanel"));
        // Splitting the log on the marker yields one more piece than there are matches, so 2
        // counts the menu request plus the one from RemoveAdsYes.
        Assert.Equal(2, Log.Split("AdsManager.PurchaseProduct remove_ads").Length - 1);
        // After Yes the key holds the string false, not a paid state.
        Assert.Equal("false", PlayerPrefs.GetString("RemoveAds"));
    }

    [Fact]
    public void Job07_SkinStoreUnpaidAndSelect()
    {
        Load("Main_Menu");
        Commands.Click("MainMenuScript", "SelectionPanelBtn");
        // The short wait lets the store set up its buttons before they are checked.
        Commands.Wait(0.02f);
        // The first skin is owned, so Select shows and there is no previous button; the second is
        // not owned, so Buy shows with its own popup image.
        Assert.True(Shown("SelectBtn") && !Shown("BuyBtn") && !Shown("prvBtn"));
        Commands.Click("SkinStoreManger", "NextBtnClick");
        Assert.True(Shown("BuyBtn") && !Shown("SelectBtn") && Shown("rCPopupImg2") && !Shown("rCPopupImg1"));
        Commands.Click("SkinStoreManger", "OnBuy_Clicked");
        Assert.Contains("AdsManager.PurchaseProduct nt_2", Log);
        // An unpaid purchase leaves the Buy button in place.
        Assert.True(Shown("BuyBtn"));
        Commands.Click("SkinStoreManger", "prvBtnClick");
        Assert.True(Shown("SelectBtn") && !Shown("BuyBtn") && Shown("rCPopupImg1"));
        // Marking nt_3 as Purchased before moving there makes the third skin selectable; two Next
        // clicks from the first skin reach it, and Select stores 3 under Owned.
        PlayerPrefs.SetString("nt_3", "Purchased");
        Commands.Click("SkinStoreManger", "NextBtnClick");
        Commands.Click("SkinStoreManger", "NextBtnClick");
        Assert.True(Shown("SelectBtn") && Shown("rCPopupImg3"));
        Commands.Click("SkinStoreManger", "Select_Clicked");
        Assert.Equal(3, PlayerPrefs.GetInt("Owned"));
        Assert.Equal("price: shown text \"Selected\"", Commands.Show("price"));

        Load("GamePlay");
        // The gameplay player body takes the material of the selected skin, Skin3.
        Assert.Equal("PlayerBody: shown material Skin3", Commands.Show("PlayerBody"));
    }

    [Fact]
    public void Job08_VehicleSelection()
    {
        Load("Main_Menu");
        // Left from the first vehicle wraps round to Vehicle5, which is locked, priced at 10000
        // and has continue disabled.
        Commands.Click("VehicleSelection", "ArrowBtnClicked", "Left");
        Assert.True(Shown("Vehicle5") && !Shown("Vehicle1") && Shown("StatsList5") && Shown("vehicle_CenterLock"));
        Assert.Equal("vehicleBuy_txt: shown text \"10000\"", Commands.Show("vehicleBuy_txt"));
        Assert.Equal("continueBtn: shown disabled", Commands.Show("continueBtn"));
        Commands.Click("VehicleSelection", "ArrowBtnClicked", "Right");
        Assert.True(Shown("Vehicle1") && !Shown("vehicle_CenterLock"));
        Assert.Equal("continueBtn: shown", Commands.Show("continueBtn"));
        // DirectVehicleShow takes a zero-based index, so 2 shows Vehicle3 and its stats.
        Commands.Click("VehicleSelection", "DirectVehicleShow", "2");
        Assert.True(Shown("Vehicle3") && Shown("StatsList3"));
        Assert.Equal("vehicleBuy_txt: shown text \"7000\"", Commands.Show("vehicleBuy_txt"));

        // ColorClicked is zero-based as well: 1 applies Colour2 to both body and trim.
        Commands.Click("VehicleSelection", "ColorClicked", "1");
        Assert.Equal("Body3: shown material Colour2", Commands.Show("Body3"));
        Assert.Equal("Trim3: shown material Colour2", Commands.Show("Trim3"));

        Commands.Click("VehicleSelection", "DirectVehicleShow", "0");
        // With the starting energy, continuing is refused with a message popup that replaces the
        // cars panel.
        Commands.Click("VehicleSelection", "ContinueBtnClicked");
        Assert.True(Shown("MsgPopUp") && !Shown("carsPanel"));
        Assert.StartsWith("EnergyMsg: shown text \"You Don't have enough energy to play", Commands.Show("EnergyMsg"));
        Commands.Click("VehicleSelection", "BackBtnPopUp");
        Assert.True(Shown("carsPanel") && !Shown("MsgPopUp"));
        // With 2 energy, continuing spends one unit, leaving 1, and starts loading.
        PlayerPrefs.SetFloat("Energy", 2f);
        Commands.Click("VehicleSelection", "ContinueBtnClicked");
        Assert.Equal(1f, PlayerPrefs.GetFloat("Energy"));
        Assert.True(Shown("LoadingPanel") && !Shown("VehicleSelection"));
        Commands.Wait(0.1f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job09_MissionModeAndLevelSelection()
    {
        // MissionMode_2 of 3 unlocks levels 1 to 3 of mode 2, so Level4 is disabled; 2 stars on
        // level 1 show Star2 but not Star3.
        PlayerPrefs.SetInt("MissionMode_2", 3);
        PlayerPrefs.SetInt("MissionModeStars_2_1", 2);
        PlayerPrefs.SetInt("TotalCash", 300);
        PlayerPrefs.SetInt("TotalScore", 40);
        Load("Main_Menu");
        Assert.Equal("totalCash: shown text \"300\"", Commands.Show("totalCash"));
        Assert.Equal("totalScore: shown text \"40\"", Commands.Show("totalScore"));
        Commands.Click("UIController", "PressedMissionMode", "2");
        Assert.Equal("Level3: shown sprite LevelImgList3 fill 1.00", Commands.Show("Level3"));
        Assert.Equal("Level4: shown sprite LevelImgList4 fill 1.00 disabled", Commands.Show("Level4"));
        Assert.True(Shown("Level1Star2") && !Shown("Level1Star3") && !Shown("Level2Star1"));

        Commands.Click("LevelSelection", "LevelsClick", "3");
        // Only the objectives of the chosen level are shown; going back and waiting hides the play
        // button and the objectives.
        Assert.True(Shown("totalObjectivesList3") && !Shown("totalObjectivesList4") && Shown("playBtn"));
        Commands.Click("LevelSelection", "BackBtnClicked");
        Commands.Wait(0.2f);
        Assert.False(Shown("playBtn") || Shown("totalObjectivesList1"));

        // Repeated store clicks keep a single popup, and free cash opens nothing while the store
        // is open.
        Commands.Click("UIController", "StoreBtnClicked");
        Commands.Click("UIController", "StoreBtnClicked");
        Commands.Click("UIController", "FreeCashBtnClicked");
        Assert.Equal(1, Count("StorePopup(Clone)"));
        Assert.Equal(0, Count("FreeGoldPopup(Clone)"));
        Commands.Click("Store", "BackBtnClicked");
        Commands.Click("UIController", "FreeCashBtnClicked");
        // Two free cash clicks still leave a single popup.
        Commands.Click("UIController", "FreeCashBtnClicked");
        Assert.Equal(1, Count("FreeGoldPopup(Clone)"));
        Commands.Click("UIController", "MoreGameBtnClicked");
        Assert.StartsWith("https://play.google.com/store/apps/dev?id=", Application.openedURLs.Last());

        Commands.Click("LevelSelection", "LevelsClick", "3");
        Commands.Click("LevelSelection", "PlayBtnClicked");
        Assert.True(Shown("LoadingPanel"));
        Commands.Wait(0.1f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job10_StoreAndPopUps()
    {
        Load("Main_Menu");
        Commands.Click("UIController", "StoreBtnClicked");
        Commands.Wait(0.02f);
        // The store popup starts below -700 on y and slides up to the zero position within about a
        // second.
        Assert.True(GameObject.Find("StorePopup(Clone)").transform.localPosition.y < -700f);
        Commands.Wait(1.1f);
        Assert.Equal(Vector3.zero.ToString(), GameObject.Find("StorePopup(Clone)").transform.localPosition.ToString());
        Commands.Click("Store", "BackBtnClicked");
        // Back destroys the menu store popup outright.
        Assert.Equal(0, Count("StorePopup(Clone)"));

        Commands.Click("PopUp", "InitPopUp", "Title", "Message", "OK", "Back");
        Assert.Equal("title_txt: shown text \"Title\"", Commands.Show("title_txt"));
        Assert.Equal("msg_txt: shown text \"Message\"", Commands.Show("msg_txt"));
        Assert.Equal("btn_txt: shown text \"OK\"", Commands.Show("btn_txt"));
        Commands.Click("PopUp", "BackBtn");
        // BackBtn removes the popup object.
        Assert.Equal(0, Count("PopUp"));

        Load("GamePlay");
        Commands.Click("LevelManager", "PauseButton");
        Commands.Click("BaseUI", "StoreBtnClicked");
        Assert.True(Shown("Store"));
        Commands.Click("Store", "BackBtnClicked");
        // In gameplay the Store object stays in the scene after back and is only hidden.
        Assert.Equal(1, Count("Store"));
        Assert.False(Shown("Store"));
    }

    [Fact]
    public void Job11_LuckyBonus()
    {
        Load("Main_Menu");
        // The first lucky bonus is set for level 3 and its button stays disabled until that level
        // is reached.
        Assert.Equal("ref_BonusText: shown text \"on Level: 3\"", Commands.Show("ref_BonusText"));
        Assert.Equal("ref_Bonus_btn: shown disabled", Commands.Show("ref_Bonus_btn"));
        // Selecting level 3 and reloading the menu is enough to enable the bonus and show the
        // pointer.
        Commands.Click("LevelSelection", "LevelsClick", "3");
        Load("Main_Menu");
        Assert.Equal("ref_Bonus_btn: shown", Commands.Show("ref_Bonus_btn"));
        Assert.True(Shown("ref_HandPointing"));
        Assert.Equal("ref_Locker: shown image off sprite none fill 1.00", Commands.Show("ref_Locker"));

        Commands.Click("GameStatePanel", "showRewardPOP");
        int gold = Constants.GetTotalCash();
        // The reward is one of three amounts, and the inventory sprite index is gold / 50 - 1: 100
        // gives 1, 150 gives 2 and 200 gives 3.
        Assert.Contains(gold, new[] { 100, 150, 200 });
        Assert.Equal("ref_bonusMsg: shown text \"You have been awarded with " + gold + " Gold\"", Commands.Show("ref_bonusMsg"));
        Assert.Equal("ref_inventorySprites" + (gold / 50 - 1), Find<Image>("ref_inventory").sprite.name);
        Assert.True(Shown("ref_congratsPanel"));
        Commands.Click("GameStatePanel", "disableCongratsPanel");
        // Closing the congrats panel records the first bonus as taken and moves the target to
        // level 6, disabling the button again.
        Assert.Equal(1, PlayerPrefs.GetInt("luckyLevelStatus0"));
        Assert.Equal("ref_BonusText: shown text \"On Level: 6\"", Commands.Show("ref_BonusText"));
        Assert.Equal("ref_Bonus_btn: shown disabled", Commands.Show("ref_Bonus_btn"));
        Assert.False(Shown("ref_congratsPanel") || Shown("ref_HandPointing"));
    }

    [Fact]
    public void Job12_QuitDialog()
    {
        Load("Main_Menu");
        Commands.Click("MainMenuScript", "QuitButton");
        int before = SoundCount;
        // No must not quit, and plays only the button sound.
        Commands.Click("QuitUIController", "NoPressed");
        Assert.DoesNotContain("Application.Quit", Log);
        Assert.Equal(new[] { "btn_sound_clip" }, Sounds(before));
        // Yes logs the quit request.
        Commands.Click("QuitUIController", "YesPressed");
        Assert.Contains("Application.Quit", Log);
    }
}
