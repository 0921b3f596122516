/*
 * Plays the GamePlay and Main_Menu scenes through the host's commands (drive, enter and exit
 * triggers, hit, click, wait, touch, axis) and asserts on what is shown, on the level state in
 * LevelManager._levelManager, on PlayerPrefs totals and on the clips the kept SoundController has
 * played. Each test starts from the state GameTest resets and loads its scene first, because a
 * load only takes effect on the next frame. Helpers bundle repeated sequences: starting a driving
 * mission, killing with the sword, crashing and giving up, flying mission 9 and completing a
 * level. Waits often sit just below and just above an expected delay, so a pair of asserts pins
 * that timing from both sides.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class GameplayTests : GameTest
{
    /// <summary>
    /// Read on each use, because a restart or reload gives a new LevelManager instance (Job23
    /// checks that the instance changes).
    /// </summary>
    static LevelManager Level { get { return LevelManager._levelManager; } }

    /// <summary>
    /// Goes through CheckPoint1's transform because Transform.Find also returns an inactive child,
    /// while GameObject.Find searches only active objects, and the driving mission deactivates this
    /// child.
    /// </summary>
    static GameObject HideParticle1 { get { return GameObject.Find("CheckPoint1").transform.Find("HideParticle").gameObject; } }

    /// <summary>
    /// Positions are compared as their text forms, so two positions match when they print the same.
    /// </summary>
    static string At(string name) { return GameObject.Find(name).transform.position.ToString(); }

    /// <summary>Drives into the checkpoint, stays until its slider fills, reads the objective and taps OK.</summary>
    static void StartDrivingMission(string checkPoint = "CheckPoint1")
    {
        Commands.Drive("Car");
        Commands.Enter("Car", checkPoint);
        // Just past the one second the slider takes to fill (Job14 reads 0.50 after half a
        // second), which starts the mission and opens the objective panel.
        Commands.Wait(1.1f);
        // The OK button appears only about a second after the objective panel, so Done is clicked
        // after that.
        Commands.Wait(1f);
        // Done closes the objective panel and frees the car, which stays kinematic while the panel
        // is open.
        Commands.Click("LevelManager", "Done");
    }

    /// <summary>
    /// Enables the sword first, as Job18 does for a hand and a foot, whose hits are rejected with
    /// BadCommandException until they are enabled.
    /// </summary>
    static void KillWithSword(params string[] people)
    {
        Commands.Click("PlayerDamage", "SwordEnable");
        foreach (string person in people) Commands.Hit("Sword", person);
    }

    /// <summary>
    /// Crashes the car, waits past the delay before the crash pop-up (Job25 finds it hidden at 3.9
    /// s and shown at 4.1 s) and presses its back button, which leads to the GameOver screen.
    /// </summary>
    static void CrashIntoHurdleAndGiveUp()
    {
        Commands.Hit("Car", "Hurdle");
        Commands.Wait(4.1f);
        Commands.Click("CrashPopUP", "BackBtn");
    }

    [Fact]
    public void Job13_StartAndHud()
    {
        Load("GamePlay");
        foreach (string panel in new[] { "Pause", "okbutton", "playerKilledObj", "gameOverObj", "levelCompleteObj", "removeAdsPanel", "loadingObj", "rampageKillImg" })
            Assert.False(Shown(panel), panel);
        // The player is placed at one of the five spawn points PlayerPos1 to PlayerPos5, so any of
        // them is accepted.
        Assert.Contains(At("Player"), Enumerable.Range(1, 5).Select(i => At("PlayerPos" + i)));
        Assert.Equal("DaySky", RenderSettings.skybox.name);
        // Set after loading, this value is expected on the HUD within the next 0.1 s, so the HUD
        // reads TotalCash while playing and not only at load.
        PlayerPrefs.SetInt("TotalCash", 50);
        Commands.Wait(0.1f);
        Assert.Equal("healthTxt: shown text \"100\"", Commands.Show("healthTxt"));
        Assert.Equal("killsTxt: shown text \"0\"", Commands.Show("killsTxt"));
        Assert.Equal("cashTxt: shown text \"50\"", Commands.Show("cashTxt"));
        AudioSource music = SoundSource;
        Assert.True(music.isPlaying && music.clip.name == "ingame_music_clip");
        Assert.Equal(1, Count("VehicleSettings(Clone)"));
        // A second load must not add another copy: the count is zero here after the one clone of
        // the first load.
        Load("GamePlay");
        Assert.Equal(0, Count("VehicleSettings(Clone)"));
    }

    [Fact]
    public void Job14_DrivingMission()
    {
        Load("GamePlay");
        Commands.Drive("Car");
        Commands.Enter("Car", "CheckPoint1");
        // Half a second inside gives a half-filled slider, so a full fill takes one second, and
        // leaving the trigger resets it to 0.00.
        Commands.Wait(0.5f);
        Assert.Equal("Slider1: shown sprite none fill 0.50", Commands.Show("Slider1"));
        Commands.Exit("Car", "CheckPoint1");
        Assert.Equal("Slider1: shown sprite none fill 0.00", Commands.Show("Slider1"));

        // The fill starts again from empty, so 1.1 s is needed to complete it this time.
        Commands.Enter("Car", "CheckPoint1");
        Commands.Wait(1.1f);
        Assert.True(Shown("ObjectivePanel") && Shown("Route1") && Shown("Point1_1") && !HideParticle1.activeSelf);
        Assert.False(Find<BoxCollider>("CheckPoint1").enabled || Find<SpriteRenderer>("Sprite1").enabled);
        Assert.Equal(LevelManager.LevelState.Start, Level.levelState);
        // Starting the mission switches to the night sky, and DaySky returns once the level
        // complete screen is dismissed.
        Assert.Equal("NightSky", RenderSettings.skybox.name);
        Assert.True(Find<Rigidbody>("Car").isKinematic);
        Assert.False(Shown("okbutton"));
        Commands.Wait(1f);
        Assert.Equal("LevelObjtxt: shown text \"Objective 1\"", Commands.Show("LevelObjtxt"));
        Assert.True(Shown("okbutton"));
        Commands.Click("LevelManager", "Done");
        Assert.False(Shown("ObjectivePanel") || Find<Rigidbody>("Car").isKinematic);

        // Points are taken in order: entering Point1_1 hides it and shows Point1_2.
        Commands.Enter("Car", "Point1_1");
        Assert.True(Shown("Point1_2") && !Shown("Point1_1"));
        Commands.Enter("Car", "Point1_2");
        Commands.Enter("Car", "Finish1");
        // GameTest clears PlayerPrefs, so from zero cash the finish leaves exactly the 1000
        // reward.
        Assert.Equal(1000, Constants.GetTotalCash());
        Assert.True(Shown("levelCompleteObj") && !Shown("Route1") && HideParticle1.activeSelf);
        // Completion restores the checkpoint's collider and sprite, so the mission can be started
        // again.
        Assert.True(Find<BoxCollider>("CheckPoint1").enabled && Find<SpriteRenderer>("Sprite1").enabled);
        Commands.Click("LevelManager", "LevelCompleteOKButton");
        Assert.False(Shown("levelCompleteObj"));
        Assert.Equal(LevelManager.LevelState.Default, Level.levelState);
        Assert.Equal("DaySky", RenderSettings.skybox.name);
    }

    [Fact]
    public void Job15_DrivingMissionFailsAfterThreeCivilians()
    {
        Load("GamePlay");
        StartDrivingMission("CheckPoint2");
        // Counting from here leaves out the clips played by loading and by starting the mission.
        int before = SoundCount;
        Commands.Hit("Bumper", "Person1");
        Commands.Hit("Bumper", "Person2");
        Commands.Hit("Bumper", "Person3");
        // Game over comes between 2.8 s and 3.1 s after the third civilian is hit, and the route
        // is hidden along with it.
        Commands.Wait(2.8f);
        Assert.True(Shown("Route2") && !Shown("gameOverObj"));
        Commands.Wait(0.3f);
        Assert.True(Shown("gameOverObj") && !Shown("Route2"));
        Assert.Contains("game_over", Sounds(before));
        // The checkpoint is enabled again after the failure, and the mission is started again from
        // it at the end of this test.
        Assert.True(Find<BoxCollider>("CheckPoint2").enabled);
        Commands.Click("LevelManager", "GameOverOKButton");
        Assert.False(Shown("gameOverObj"));
        Assert.Equal(LevelManager.LevelState.Default, Level.levelState);
        // 0.1 s after the OK button, health reads 100 again.
        Commands.Wait(0.1f);
        Assert.Equal("healthTxt: shown text \"100\"", Commands.Show("healthTxt"));
        StartDrivingMission("CheckPoint2");
        Assert.Equal(LevelManager.LevelState.Start, Level.levelState);
    }

    [Fact]
    public void Job16_RampageMission()
    {
        Load("GamePlay");
        int before = SoundCount;
        Commands.Hit("Player", "Rampage1");
        // After 1.1 s the rampage has started, and its start plays rampage_Sound and not the
        // checkpoint sound.
        Commands.Wait(1.1f);
        Assert.Equal(LevelManager.LevelState.RampageStart, Level.levelState);
        Assert.Contains("rampage_Sound", Sounds(before));
        Assert.DoesNotContain("checkPoint_Sound", Sounds(before));
        Assert.False(Find<BoxCollider>("Rampage1").enabled);
        Commands.Wait(1f);
        Assert.Equal("LevelObjtxt: shown text \"Objective 5\"", Commands.Show("LevelObjtxt"));
        Commands.Click("LevelManager", "Done");
        // Each of the four sword kills counts on the rampage counter, which reads 4.
        KillWithSword("Person1", "Person2", "Person3", "Person4");
        Commands.Wait(0.1f);
        Assert.Equal("rmpgKillTxt: shown text \"4\"", Commands.Show("rmpgKillTxt"));
        // The rider is the fifth kill, and level complete shows between 2.8 s and 3.1 s later,
        // with the rampage image hidden.
        Commands.Enter("Sword", "BikeRider");
        Commands.Wait(2.8f);
        Assert.False(Shown("levelCompleteObj"));
        Commands.Wait(0.3f);
        Assert.True(Shown("levelCompleteObj") && !Shown("rampageKillImg"));
        Assert.Equal(1000, Constants.GetTotalCash());
        Assert.True(Find<BoxCollider>("Rampage1").enabled);
        // After completion the player's health is back at 100.
        Assert.Equal(100f, Object.FindObjectOfType<PlayerDamage>().playerHealth);
    }

    /// <summary>Flies mission 9: up to 80 with the fly button (let go once first, as the mission sets the player flying), down onto the finish.</summary>
    static void FlyToFinish9()
    {
        Commands.Click("FlyingController", "PointerUp");
        Commands.Click("FlyingController", "PointerDown");
        // Eight seconds of holding the fly button should lift the player to between 80 and 81 in
        // height, with the animator's Player value at 11.
        Commands.Wait(8f);
        Assert.InRange(GameObject.Find("Player").transform.position.y, 80f, 81f);
        Assert.Equal(11, Find<Animator>("Player").GetInteger("Player"));
        // Releasing the button and entering the finish lands the player, who then walks with
        // gravity on (see Job17).
        Commands.Click("FlyingController", "PointerUp");
        Commands.Enter("Player", "FlyingFinish9");
    }

    [Fact]
    public void Job17_FlyingMission()
    {
        Load("GamePlay");
        // The finish marker is hidden until the mission starts.
        Assert.False(Shown("FlyingFinish9"));
        Commands.Enter("Player", "FlyingMission9");
        Commands.Wait(0.1f);
        Assert.Equal(LevelManager.LevelState.FlyingMission, Level.levelState);
        Assert.True(Shown("LevelPoint9") && Shown("FlyingFinish9") && Shown("ObjectivePanel"));
        // The start trigger's collider and sprite are off while the mission runs, and the collider
        // is back on after completion.
        Assert.False(Find<BoxCollider>("FlyingMission9").enabled || Shown("FlyingSprite9"));
        Commands.Wait(1f);
        Assert.Equal("LevelObjtxt: shown text \"Objective 9\"", Commands.Show("LevelObjtxt"));

        // While flying to the finish, the only clip expected is pickUp_Sound.
        int before = SoundCount;
        FlyToFinish9();
        Assert.Equal(LevelManager.PlayerState.Walk, Level.playerState);
        Assert.True(Find<Rigidbody>("Player").useGravity);
        Assert.Equal(new[] { "pickUp_Sound" }, Sounds(before));
        Commands.Exit("Player", "FlyingFinish9");
        Commands.Enter("Player", "FlyingFinish9");
        // Level complete shows within 2.1 s, together with the start sprite, and the finish marker
        // is hidden.
        Commands.Wait(2.1f);
        Assert.True(Shown("levelCompleteObj") && Shown("FlyingSprite9") && !Shown("FlyingFinish9"));
        Assert.Equal(1000, Constants.GetTotalCash());
        Assert.True(Find<BoxCollider>("FlyingMission9").enabled);

        // Dismissing the screen lets mission 9 be flown again, and the second completion adds
        // another 1000, giving 2000.
        Commands.Click("LevelManager", "LevelCompleteOKButton");
        Commands.Enter("Player", "FlyingMission9");
        Commands.Wait(0.1f);
        Assert.True(Shown("FlyingFinish9"));
        FlyToFinish9();
        Commands.Wait(2.1f);
        Assert.Equal(2000, Constants.GetTotalCash());
    }

    [Fact]
    public void Job18_Fighting()
    {
        Load("GamePlay");
        // A punch before RightHandPunchEnable is rejected by the host with BadCommandException,
        // and the same happens again after RightHandPunchDisable.
        Assert.Throws<BadCommandException>(() => Commands.Hit("RightHand", "Person1"));
        Commands.Click("PlayerDamage", "RightHandPunchEnable");
        Commands.Hit("RightHand", "Person1");
        CivilianDamage person = Find<CivilianDamage>("Person1");
        NavMeshAgent agent = Find<NavMeshAgent>("Person1");
        // One punch leaves Person1 at 50 health, stops the person's agent and sets the animator's
        // Civilian value to 1.
        Assert.Equal(50f, person.civilianHealth);
        Assert.True(agent.isStopped && Find<Animator>("Person1").GetInteger("Civilian") == 1);
        Commands.Part("RightHand", "Person1");
        // About three seconds after the hand parts, the person walks again with Civilian back at
        // 0.
        Commands.Wait(3.1f);
        Assert.False(agent.isStopped);
        Assert.Equal(0, Find<Animator>("Person1").GetInteger("Civilian"));
        Commands.Click("PlayerDamage", "RightHandPunchDisable");
        Assert.Throws<BadCommandException>(() => Commands.Hit("RightHand", "Person1"));

        Commands.Click("PlayerDamage", "LeftFootKickEnable");
        // A single kick brings the health to 0, and the kill shows on killsTxt after the next
        // frame.
        Commands.Hit("LeftFoot", "Person1");
        Assert.True(person.isDied && person.civilianHealth == 0f);
        Commands.Wait(0.1f);
        Assert.Equal("killsTxt: shown text \"1\"", Commands.Show("killsTxt"));

        // After this third kill a Police(Clone) exists for the kick below to hit.
        KillWithSword("Person2", "Person3");
        Commands.Wait(0.1f);
        int before = SoundCount;
        Commands.Hit("LeftFoot", "Police(Clone)");
        CivilianDamage officer = Find<CivilianDamage>("Police(Clone)");
        Assert.True(officer.isDied && officer.civilianHealth == 0f);
        // A dead officer stops shooting: PoliceShoot is disabled.
        Assert.False(Find<PoliceShoot>("Police(Clone)").enabled);
        Assert.Contains("death_Sound", Sounds(before));
    }

    [Fact]
    public void Job19_Biker()
    {
        Load("GamePlay");
        GameObject rider = GameObject.Find("BikeRider");
        // The bumper knocks the rider off. The bike's AI stops, the rider gets physics with an x
        // velocity of 50 and becomes his own root, and the bike has no driver.
        Commands.Enter("Bumper", "BikeRider");
        Assert.False(Find<AIVehicle>("Bike").enabled);
        Assert.False(rider.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(50f, rider.GetComponent<Rigidbody>().velocity.x);
        Assert.Same(rider.transform, rider.transform.root);
        Assert.Null(Find<BikeComponents>("Bike").driver);
        Assert.Equal("BikeCrash", rider.GetComponent<AudioSource>().played.Single().name);
        // Knocking the rider off counts as one kill and one civilian kill.
        Assert.Equal(1, Level.killCounter);
        Assert.Equal(1, Level.civilianCounter);
        // The rider is removed between 9.9 s and 10.1 s after the knock.
        Commands.Wait(9.9f);
        Assert.Equal(1, Count("BikeRider"));
        Commands.Wait(0.2f);
        Assert.Equal(0, Count("BikeRider"));
    }

    [Fact]
    public void Job20_Police()
    {
        Load("GamePlay");
        KillWithSword("Person1", "Person2", "Person3");
        int before = SoundCount;
        // Half a second after the third kill the officer stands, stopped, at one of the two police
        // points, and the police icon is shown.
        Commands.Wait(0.5f);
        Assert.Contains(At("Police(Clone)"), new[] { At("PolicePoint1"), At("PolicePoint2") });
        Assert.True(Shown("policeActiveImg"));
        Assert.True(Find<NavMeshAgent>("Police(Clone)").isStopped);
        // The first shot comes between 0.5 s and 1.1 s after the third kill and the second between
        // 1.6 s and 2.2 s, and each plays bulletHit_Sound.
        Assert.Equal(0, Count("Bullet(Clone)"));
        Commands.Wait(0.6f);
        Assert.Equal(1, Count("Bullet(Clone)"));
        Commands.Wait(0.5f);
        Assert.Equal(1, Count("Bullet(Clone)"));
        Commands.Wait(0.6f);
        Assert.Equal(2, Count("Bullet(Clone)"));
        Assert.Equal(new[] { "bulletHit_Sound", "bulletHit_Sound" }, Sounds(before));
        // At 3.2 s after the third kill the police icon is off again.
        Commands.Wait(1f);
        Assert.False(Shown("policeActiveImg"));

        // The player runs off: the stand-in has no physics, so the test moves him.
        Transform player = GameObject.Find("Player").transform;
        player.position = player.position + new Vector3(50f, 0f, 0f);
        Commands.Wait(0.1f);
        NavMeshAgent agent = Find<NavMeshAgent>("Police(Clone)");
        // A 50-unit gap sets the agent chasing pTarget at speed 5, and at 150 units its speed
        // rises to 100.
        Assert.False(agent.isStopped);
        Assert.Equal(5f, agent.speed);
        Assert.Equal(At("pTarget"), agent.destination.ToString());
        player.position = player.position + new Vector3(100f, 0f, 0f);
        Commands.Wait(0.1f);
        Assert.Equal(100f, agent.speed);

        // Starting a rampage removes the police within 1.1 s.
        Commands.Hit("Player", "Rampage1");
        Commands.Wait(1.1f);
        Assert.Equal(0, Count("Police(Clone)"));
    }

    [Fact]
    public void Job21_PlayerDamageAndDeath()
    {
        Load("GamePlay");
        KillWithSword("Person1", "Person2", "Person3");
        // Job20 sees the first bullet by 1.1 s, so after 1.2 s a Bullet(Clone) exists for the hits
        // below to name.
        Commands.Wait(1.2f);
        // Nine hits take health from 100 to 10, so each bullet does 10, and the tenth hit kills
        // the player.
        for (int i = 0; i < 9; i++) Commands.Hit("Bullet(Clone)", "Player");
        Commands.Wait(0.02f);
        Assert.Equal("healthTxt: shown text \"10\"", Commands.Show("healthTxt"));
        Assert.False(Shown("playerKilledObj"));
        Commands.Hit("Bullet(Clone)", "Player");
        Assert.True(Shown("playerKilledObj"));
        // Death sets the animator's Player value to 2, removes the police and fails the level.
        Assert.Equal(2, Find<Animator>("Player").GetInteger("Player"));
        Assert.Equal(0, Count("Police(Clone)"));
        Assert.Equal(LevelManager.LevelState.Failed, Level.levelState);
        Commands.Click("LevelManager", "PlayerGameOverOkButton");
        Assert.Equal(LevelManager.LevelState.Default, Level.levelState);
        // After 1.1 s the player is back, with the panel hidden and health at 100.
        Commands.Wait(1.1f);
        Assert.False(Shown("playerKilledObj"));
        Assert.Equal("healthTxt: shown text \"100\"", Commands.Show("healthTxt"));
    }

    [Fact]
    public void Job22_GoldPickUps()
    {
        Load("GamePlay");
        int before = SoundCount;
        Commands.Enter("Player", "CashPickUp1");
        // Collecting a cash pick-up pays between 100 and 499, plays pickUp_Sound and removes the
        // pick-up.
        Assert.InRange(Constants.GetTotalCash(), 100, 499);
        Assert.Equal(new[] { "pickUp_Sound" }, Sounds(before));
        Assert.Equal(0, Count("CashPickUp1"));
        // Entered by Person1 instead of the player, the pick-up stays and is gone between 9.9 s
        // and 10.1 s later.
        Commands.Enter("Person1", "CashPickUp2");
        Commands.Wait(9.9f);
        Assert.Equal(1, Count("CashPickUp2"));
        Commands.Wait(0.2f);
        Assert.Equal(0, Count("CashPickUp2"));

        // CashPickUpSpawer takes PlayerPos3 as its argument and puts the new pick-up there, and a
        // bike entering it collects it as well.
        Commands.Click("PickUpManager", "CashPickUpSpawer", "PlayerPos3");
        Assert.Equal(At("PlayerPos3"), At("CashPickUp(Clone)"));
        int gold = Constants.GetTotalCash();
        Commands.Enter("Bike", "CashPickUp(Clone)");
        Assert.InRange(Constants.GetTotalCash() - gold, 100, 499);

        // Starting from -50, two SetCash(200) calls leave 400, so the negative balance is not
        // carried into the sum.
        PlayerPrefs.SetInt("Cash", -50);
        Commands.Click("PickUpManager", "SetCash", "200");
        Commands.Click("PickUpManager", "SetCash", "200");
        Assert.Equal(400, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void Job23_PauseResumeRestartHome()
    {
        Load("GamePlay");
        Commands.Drive("Car");
        Commands.Click("LevelManager", "PauseButton");
        Assert.True(Shown("Pause") && Find<Rigidbody>("Car").isKinematic);
        Commands.Click("LevelManager", "ResumeButton");
        Assert.False(Shown("Pause") || Find<Rigidbody>("Car").isKinematic);

        Commands.Click("UIManager", "GamePause");
        Commands.Wait(0.1f);
        Assert.True(Shown("Pause") && !Shown("MainCamera") && Time.timeScale == 0f);
        Commands.Click("BaseUI", "VehicleSettingsClicked");
        Assert.True(Shown("VehicleSettings"));
        Commands.Click("BaseUI", "Resume");
        Assert.True(!Shown("Pause") && Shown("MainCamera") && Time.timeScale == 1f);

        LevelManager first = Level;
        Commands.Click("LevelManager", "RestartButton");
        Commands.Wait(0.1f);
        Assert.NotSame(first, Level);
        LevelManager second = Level;
        Commands.Click("LevelManager", "PauseButton");
        Commands.Click("BaseUI", "Replay");
        Commands.Wait(0.1f);
        Assert.NotSame(second, Level);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Commands.Click("LevelManager", "PauseButton");
        Commands.Click("BaseUI", "Home");
        Commands.Wait(0.1f);
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job24_CarServiceTasks()
    {
        // This 100 pays for a skip below: skipping Washing costs 10 (100 to 90), and with only 5
        // cash a skip changes nothing.
        PlayerPrefs.SetInt("TotalCash", 100);
        Load("GamePlay");
        Assert.True(Shown("YellowRing_Paint") && !Shown("YellowRing_Washing"));
        Commands.Enter("Car", "YellowRing_Paint");
        Commands.Wait(0.1f);
        Assert.True(Shown("taskTimerPanel") && !Shown("VehicleControlsPanel"));
        // While the task runs the car is frozen with zero speed and the vehicle controls are
        // hidden.
        Assert.True(Find<Rigidbody>("Car").isKinematic && Find<VehicleControl>("Car").speed == 0f);
        Assert.Equal("msgTaskDoing: shown text \"Hi,\n Car Painting Start\"", Commands.Show("msgTaskDoing"));
        // Shortly after the start the timer shows 4 to 8 seconds left, and the task has completed
        // by 9 s.
        Assert.Matches("^eachTaskTimer_txt: shown text \"00h:00m:0[4-8]s\"$", Commands.Show("eachTaskTimer_txt"));
        Commands.Wait(9f);
        Assert.Equal("msgTaskDoing: shown text \"Task Completed!\"", Commands.Show("msgTaskDoing"));
        Assert.True(Shown("VehicleControlsPanel") && !Shown("taskTimerPanel") && !Find<Rigidbody>("Car").isKinematic);

        // The task counter starts before the first task: the first call shows Paint again.
        Commands.Click("Level", "AssignNextTask");
        Assert.True(Shown("YellowRing_Paint") && !Shown("YellowRing_Washing"));
        Commands.Click("Level", "AssignNextTask");
        Assert.True(Shown("YellowRing_Washing") && !Shown("YellowRing_Paint"));
        Commands.Enter("Car", "YellowRing_Washing");
        Commands.Click("UIManager", "SkipToContinueClick");
        Commands.Wait(0.02f);
        // The skip finishes Washing at once and takes 10 from the 100.
        Assert.Equal(90, Constants.GetTotalCash());
        Assert.Equal("msgTaskDoing: shown text \"Task Completed!\"", Commands.Show("msgTaskDoing"));

        Commands.Click("Level", "AssignNextTask");
        Assert.True(Shown("YellowRing_Lifter") && !Shown("YellowRing_Washing"));
        PlayerPrefs.SetInt("TotalCash", 5);
        Commands.Enter("Car", "YellowRing_Lifter");
        Commands.Click("UIManager", "SkipToContinueClick");
        Commands.Wait(0.02f);
        // With 5 cash the skip is refused: cash stays 5 and the timer panel stays open.
        Assert.Equal(5, Constants.GetTotalCash());
        Assert.True(Shown("taskTimerPanel"));

        // Three more calls land on Engine, with Oil hidden.
        for (int i = 0; i < 3; i++) Commands.Click("Level", "AssignNextTask");
        Assert.True(Shown("YellowRing_Engine") && !Shown("YellowRing_Oil"));
    }

    [Fact]
    public void Job25_CarCrash()
    {
        Load("GamePlay");
        int before = SoundCount;
        Commands.Hit("Car", "Hurdle");
        // The crash freezes the car, shows the crashed image and hides the vehicle button, and the
        // pop-up follows between 3.9 s and 4.1 s.
        Assert.True(Find<Rigidbody>("Car").isKinematic && Shown("crashedImg") && !Shown("vehiclesBtn"));
        Commands.Wait(3.9f);
        Assert.False(Shown("CrashPopUp"));
        Commands.Wait(0.2f);
        Assert.True(Shown("CrashPopUp"));
        Commands.Click("CrashPopUP", "BackBtn");
        // Back leads to GameOver with time stopped, after the carCrash and game_over clips.
        Assert.True(Shown("GameOver") && !Shown("CrashPopUp"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(new[] { "carCrash", "game_over" }, Sounds(before));
    }

    [Fact]
    public void Job26_GatesRingsStarAndFinish()
    {
        Load("GamePlay");
        // Entering Gate1 opens it within 1.1 s: the door rises to a local y of 3 and the barrier
        // turns to 90 degrees about z, and leaving closes the door again.
        Commands.Enter("Car", "Gate1");
        Commands.Wait(1.1f);
        Assert.Equal(new Vector3(0f, 3f, 0f).ToString(), GameObject.Find("Gate1Door").transform.localPosition.ToString());
        Assert.InRange(GameObject.Find("Gate1Barrier").transform.localEulerAngles.z, 89.9f, 90.1f);
        Commands.Exit("Car", "Gate1");
        Commands.Wait(1.1f);
        Assert.Equal(Vector3.zero.ToString(), GameObject.Find("Gate1Door").transform.localPosition.ToString());

        int before = SoundCount, stars = UIController.LevelStar;
        Commands.Enter("Car", "Ring1");
        // The ring is counted in UIManager.RingCrossingCounter and removed.
        Assert.Equal(1, UIManager.RingCrossingCounter);
        Assert.Equal(0, Count("Ring1"));
        // The star's position is read before it is collected, because its holder is removed and
        // the particle appears where the star stood.
        string star = At("Star");
        Commands.Enter("Car", "Star");
        Assert.Equal(star, At("StarParticle(Clone)"));
        Assert.Equal(0, Count("StarHolder"));
        Assert.Equal(stars + 1, UIController.LevelStar);
        Assert.True(UIManager.isStarCollect);
        Assert.Equal(new[] { "greenRing", "starsCollect" }, Sounds(before));

        Commands.Enter("Car", "FinalDestination");
        // The final destination freezes the car at a fixed spot, and LevelComplete shows between
        // 5.9 s and 6.1 s, with time stopped.
        Assert.True(Find<Rigidbody>("Car").isKinematic);
        Assert.Equal(new Vector3(-5.01f, 0.502f, -69.74f).ToString(), At("Car"));
        Commands.Wait(5.9f);
        Assert.False(Shown("LevelComplete"));
        Commands.Wait(0.2f);
        Assert.True(Shown("LevelComplete"));
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>Drives through the given rings and stars to the final destination and waits for the level complete screen.</summary>
    static void CompleteLevel(params string[] pickUps)
    {
        Load("GamePlay");
        foreach (string pickUp in pickUps) Commands.Enter("Car", pickUp);
        Commands.Enter("Car", "FinalDestination");
        // 6.2 s is past the roughly six seconds before LevelComplete shows (Job26).
        Commands.Wait(6.2f);
    }

    [Fact]
    public void Job27_LevelCompleteScreen()
    {
        Load("Main_Menu");
        // Level 1 is selected from the menu, so the completions below are recorded for it.
        Commands.Click("LevelSelection", "LevelsClick", "1");
        // Energy starts at 9 and reads 10 after the three completions below.
        PlayerPrefs.SetFloat("Energy", 9f);
        // A plain finish gives level 1 two stars, and finishing it again does not add more.
        CompleteLevel();
        Assert.Equal(2, LevelSelection.GetTotalStarsInEachLevel(1));
        CompleteLevel();
        Assert.Equal(2, LevelSelection.GetTotalStarsInEachLevel(1));

        CompleteLevel("Ring1", "Ring2", "Star");
        // With two rings and the star the bonuses add up to 100 + 50 + 10 = 160, so the two rings
        // give 10 together.
        Assert.Equal("levelBonus_lbl: shown text \"100\"", Commands.Show("levelBonus_lbl"));
        Assert.Equal("starCollectBonus_lbl: shown text \"50\"", Commands.Show("starCollectBonus_lbl"));
        Assert.Equal("ringBonus_lbl: shown text \"10\"", Commands.Show("ringBonus_lbl"));
        Assert.Equal("totalBonus_lbl: shown text \"160\"", Commands.Show("totalBonus_lbl"));
        // 360 is the total score over the three finishes of this test.
        Assert.Equal(360, Constants.GetTotalScore());
        Assert.Equal(10f, PlayerPrefs.GetFloat("Energy"));
        // Level 2 is unlocked, and level 1 now holds three stars, one more than after the plain
        // finishes.
        Assert.Equal(2, LevelSelection.GetTotalUnlockLevels());
        Assert.Equal(3, LevelSelection.GetTotalStarsInEachLevel(1));
        // Next returns to Main_Menu with timeScale back at 1.
        Commands.Click("LevelCompleteUI", "NextPressed");
        Commands.Wait(0.1f);
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Job28_RateUs()
    {
        // The prompt first shows at the game over after the third load. After No or Later it shows
        // again three loads later, and once Yes has opened the store page for Program.Identifier
        // it no longer shows.
        Load("GamePlay");
        Load("GamePlay");
        CrashIntoHurdleAndGiveUp();
        Assert.True(Shown("GameOver") && !Shown("RateUs"));
        Load("GamePlay");
        CrashIntoHurdleAndGiveUp();
        Assert.True(Shown("RateUs"));
        Commands.Click("UIManager", "Rateus_No");
        Assert.False(Shown("RateUs"));
        for (int i = 0; i < 3; i++) Load("GamePlay");
        CrashIntoHurdleAndGiveUp();
        Commands.Click("UIManager", "Rateus_Later");
        Assert.False(Shown("RateUs"));
        for (int i = 0; i < 3; i++) Load("GamePlay");
        CrashIntoHurdleAndGiveUp();
        Commands.Click("UIManager", "Rateus_Yes");
        Assert.False(Shown("RateUs"));
        Assert.Equal("https://play.google.com/store/apps/details?id=" + Program.Identifier, Application.openedURLs.Single());
        for (int i = 0; i < 3; i++) Load("GamePlay");
        CrashIntoHurdleAndGiveUp();
        Assert.True(Shown("GameOver") && !Shown("RateUs"));
    }

    /// <summary>
    /// Cosine of the angle between from's forward and the direction to to, so a value above 0.999
    /// means pointing at it within about 2.6 degrees.
    /// </summary>
    static float Facing(string from, string to)
    {
        Transform t = GameObject.Find(from).transform;
        return Vector3.Dot(t.rotation * Vector3.forward, (GameObject.Find(to).transform.position - t.position).normalized);
    }

    [Fact]
    public void Job29_SceneBehaviours()
    {
        Load("Main_Menu");
        Transform camera = GameObject.Find("MenuCamera").transform;
        string start = camera.position.ToString();
        // The menu camera moves within a second and stays two units from the origin, so it circles
        // around it.
        Commands.Wait(1f);
        Assert.NotEqual(start, camera.position.ToString());
        Assert.InRange(Vector3.Distance(camera.position, Vector3.zero), 1.99f, 2.01f);
        Transform preview = GameObject.Find("PlayerPreview").transform;
        // The preview turns by itself: starting from 0, after a second it reads 359.7 to 359.9, a
        // turn of 0.1 to 0.3 degrees the negative way.
        preview.localEulerAngles = Vector3.zero;
        Commands.Wait(1f);
        Assert.InRange(preview.localEulerAngles.y, 359.7f, 359.9f);
        // A 10-unit touch drag turns it further, to 343 to 344.5, which is 15.5 to 17 degrees from
        // 0.
        Commands.Touch(10f, 0f);
        Commands.Wait(1f);
        Assert.InRange(preview.localEulerAngles.y, 343f, 344.5f);

        Load("GamePlay");
        // The name tag faces the main camera and the spotlight faces pTarget right after loading.
        Assert.True(Facing("NameTag", "MainCamera") > 0.999f);
        Assert.True(Facing("Spotlight", "pTarget") > 0.999f);
        Assert.StartsWith("CarBody: shown material CarColour", Commands.Show("CarBody"));
        // The wheel tween runs at first and is off after five seconds.
        Assert.True(Find<TweenRotation>("Wheel1").enabled);
        Commands.Wait(5f);
        Assert.False(Find<TweenRotation>("Wheel1").enabled);

        // Half a second at full horizontal axis moves Flyer to between 2 and 3.1 along x.
        Commands.Axis("Horizontal", 1f);
        Commands.Wait(0.5f);
        Transform flyer = GameObject.Find("Flyer").transform;
        Assert.InRange(flyer.position.x, 2f, 3.1f);
        Commands.Axis("Horizontal", 0f);
        // Holding the fly button lifts it above 0.5 in 0.2 s, and after release it is back at 0
        // within 2 s.
        Commands.Click("FlyScript", "PointerDown");
        Commands.Wait(0.2f);
        Assert.True(flyer.position.y > 0.5f);
        Commands.Click("FlyScript", "PointerUp");
        Commands.Wait(2f);
        Assert.Equal(0f, flyer.position.y);

        // Entering CarDoor puts a GuideImage under Canvas that is gone after 3.1 s, and a second
        // entry and exit leave none.
        Commands.Enter("Player", "CarDoor");
        Assert.Same(GameObject.Find("Canvas").transform, GameObject.Find("GuideImage").transform.parent);
        Commands.Wait(3.1f);
        Assert.Equal(0, Count("GuideImage"));
        Commands.Enter("Player", "CarDoor");
        Commands.Exit("Player", "CarDoor");
        Assert.Equal(0, Count("GuideImage"));

        // Starting mission 9 shows an arrow pointing at its finish.
        Commands.Enter("Player", "FlyingMission9");
        Commands.Wait(0.1f);
        Assert.True(Shown("Arrow"));
        Assert.True(Facing("Arrow", "FlyingFinish9") > 0.999f);
    }

    [Fact]
    public void CheckPointPromptsOnFootOnABikeInACarAndDuringAMission()
    {
        Load("GamePlay");
        // On foot, and then on a bike, the checkpoint asks for a car, and the prompt hides within
        // 3.1 s.
        Commands.Enter("Player", "CheckPoint1");
        Assert.True(Shown("pickACar"));
        Commands.Wait(3.1f);
        Assert.False(Shown("pickACar"));
        Commands.Drive("Bike");
        Commands.Enter("Bike", "CheckPoint1");
        Assert.True(Shown("pickACar"));
        // Hitting Rampage1 from a bike or a car asks the player to leave the vehicle.
        Commands.Hit("Bike", "Rampage1");
        Assert.True(Shown("leftBike"));
        Commands.Wait(3.1f);
        Commands.Drive("Car");
        Commands.Hit("Car", "Rampage1");
        Assert.True(Shown("leftCar"));
        Commands.Wait(3.1f);
        // During a driving mission another checkpoint asks the player to complete the selected
        // mission, and its slider stays empty.
        StartDrivingMission();
        Commands.Enter("Car", "CheckPoint2");
        Assert.True(Shown("completeSelectedMission"));
        Assert.Equal("Slider2: shown sprite none fill 0.00", Commands.Show("Slider2"));
    }

    [Fact]
    public void FlyingMissionPromptsAndOutOfBounds()
    {
        Load("GamePlay");
        Commands.Drive("Car");
        // The flying start asks the player to leave a car or a bike, without the complete-mission
        // prompt.
        Commands.Enter("Car", "FlyingMission9");
        Assert.True(Shown("leftCar") && !Shown("completeSelectedMission"));
        Commands.Wait(3.1f);
        Commands.Drive("Bike");
        Commands.Enter("Bike", "FlyingMission9");
        Assert.True(Shown("leftBike"));
        Commands.Wait(3.1f);
        Commands.Drive("Car");
        StartDrivingMission();
        // During a driving mission the flying start gives the complete-mission prompt instead of
        // starting mission 9.
        Commands.Enter("Car", "FlyingMission9");
        Assert.True(Shown("completeSelectedMission") && !Shown("LevelPoint9"));
        Commands.Click("LevelManager", "GameOverOKButton");

        Commands.Walk();
        // On foot in mission 10, entering Boundary shows gameOverObj1 and plays game_over.
        Commands.Enter("Player", "FlyingMission10");
        int before = SoundCount;
        Commands.Enter("Player", "Boundary");
        Assert.True(Shown("gameOverObj1"));
        Assert.Contains("game_over", Sounds(before));
    }

    [Fact]
    public void KillsCountOncePerPersonOrBikerByState()
    {
        Load("GamePlay");
        KillWithSword("Person1");
        // A second hit on a dead person and a second entry into the rider add nothing: two kills,
        // both counted as civilian.
        Commands.Hit("Sword", "Person1");
        Commands.Enter("Sword", "BikeRider");
        Commands.Enter("Sword", "BikeRider");
        Assert.Equal(new[] { 2, 2, 0 }, new[] { Level.killCounter, Level.civilianCounter, Level.rampage_Counter });
        StartDrivingMission();
        Commands.Hit("Bumper", "Person2");
        Commands.Hit("Bumper", "Person2");
        // The bumper kill raises killCounter to 3 while civilianCounter reads 1, so starting the
        // mission reset that counter.
        Assert.Equal(new[] { 3, 1, 0 }, new[] { Level.killCounter, Level.civilianCounter, Level.rampage_Counter });

        Load("GamePlay");
        Commands.Hit("Player", "Rampage1");
        Commands.Wait(1.1f);
        KillWithSword("Person1");
        Commands.Enter("Sword", "BikeRider");
        // During a rampage the same two kills go to rampage_Counter instead of civilianCounter.
        Assert.Equal(new[] { 2, 0, 2 }, new[] { Level.killCounter, Level.civilianCounter, Level.rampage_Counter });
    }
}
