// Builds the game's scenes in code, as the editor's scene files would hold them: every object with
// the game's own components and the references they use. Art, sounds and texts are blank
// placeholders; Fill names each one after the field that holds it.
using System;
using System.Linq;
using System.Reflection;
using UltraReal.WeaponSystem;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Register hands each builder below to SceneManager.AddScene, and each builder makes its
    /// objects with Obj and Trigger. It sets the references that must point at one another by hand,
    /// then calls Fill so that any reference still unset gets a named placeholder.
    /// </summary>
    public static class Scenes
    {
        /// <summary>Registers the scenes in build order: the splash first.</summary>
        public static void Register()
        {
            // Program.Main calls LoadScene(0) right after Register, so the scene added first is
            // the one the game opens with; changing this order changes the opening scene.
            SceneManager.AddScene("Splash", Splash);
            SceneManager.AddScene("Main_Menu", MainMenu);
            SceneManager.AddScene("GamePlay", GamePlay);
        }

        static void Splash()
        {
            // SplashUI gets no hand-set references, so every public reference it has is a Fill
            // placeholder under the SplashUI object.
            Fill(Obj("SplashUI").AddComponent<SplashUI>());
        }

        static void MainMenu()
        {
            // Both MainMenu and GamePlay start with their own SoundController object, built by
            // Sound.
            Sound();
            Obj("AdsManager").AddComponent<AdsManager>();
            GameObject canvas = Obj("Canvas");
            // A single inactive loading panel is shared: the menu, the vehicle selection and the
            // level selection all hold this same object.
            GameObject loading = Obj("LoadingPanel", canvas, active: false);
            loading.AddComponent<Loading>();
            GameObject camera = Obj("MenuCamera", tag: "MainCamera");
            camera.AddComponent<Camera>();
            // With no parent, Obj writes localPosition, which is the world position, so the menu
            // camera stands at (0, 2, -5).
            camera.transform.position = new Vector3(0f, 2f, -5f);
            CamRotation orbit = camera.AddComponent<CamRotation>();
            // CamCenter is an empty object at the origin, because Obj sets the default position
            // (0, 0, 0).
            orbit.center = Obj("CamCenter").transform;
            Fill(Obj("PlayerPreview").AddComponent<CharacterRotation>());

            // The menu's panels are assigned before Fill(menu), and Fill only fills fields that
            // are still null, so these panels keep their hand-made objects.
            MainMenuScript menu = Obj("MainMenu", canvas).AddComponent<MainMenuScript>();
            menu.canvasObject = canvas;
            menu.loading = loading;
            menu.settingPanel = Obj("settingPanel", canvas, active: false);
            Fill(menu.settingPanel.AddComponent<OptionsUIController>());
            menu.quitPanel = Obj("quitPanel", canvas, active: false);
            Fill(menu.quitPanel.AddComponent<QuitUIController>());
            menu.selectionPanel = Obj("selectionPanel", canvas, active: false);
            SkinStoreManger skins = menu.selectionPanel.AddComponent<SkinStoreManger>();
            // The array is allocated with four null slots so that Fill can fill them. It names
            // them rCPopupImg1 to rCPopupImg4, and the Hide below leaves only the first one shown.
            skins.rCPopupImg = new GameObject[4];
            Fill(skins);
            Hide(skins.rCPopupImg.Skip(1).ToArray());
            Fill(menu);
            // privacyPanel and moreGames are made active by Fill, so they are switched off here,
            // after Fill has run.
            Hide(menu.privacyPanel, menu.moreGames);

            VehicleSelection vehicles = VehicleSelection(canvas, loading, camera);

            UIController modes = Obj("MissionModes", canvas).AddComponent<UIController>();
            // There are three disabled position tweens, Mode1 to Mode3, each a direct child of the
            // canvas.
            modes.missionModeAnim = Enumerable.Range(1, 3).Select(i => Tween<TweenPosition>("Mode" + i, canvas)).ToArray();
            // Store with a null parent builds a root-level store object, and Prefab returns that
            // same object for the field.
            modes.storeUI = Prefab(Store("StorePopup", null));
            modes.freeCash = Prefab(Obj("FreeGoldPopup"));
            // This points to the menu's moreGames object, which is already hidden, so Fill(modes)
            // leaves the field as it is and creates no second object.
            modes.moreGames = menu.moreGames;
            Fill(modes);

            LevelSelection levels = Obj("LevelSelection", canvas).AddComponent<LevelSelection>();
            levels.Loading = loading;
            // Both arrays need fixed sizes because Fill fills only arrays that already exist. Here
            // the loop fills every slot, so Fill adds nothing to them.
            levels.levelList = new GameObject[10];
            levels.levelwiseStars = new LevelSelection.Stars[10];
            for (int i = 0; i < 10; i++)
            {
                GameObject level = Obj("Level" + (i + 1), levels.gameObject);
                level.AddComponent<Button>();
                level.AddComponent<Image>();
                levels.levelList[i] = level;
                // Each level gets three star children named from the level, e.g. Level4Star1 to
                // Level4Star3 for i = 3.
                levels.levelwiseStars[i] = new LevelSelection.Stars { name = level.name, totalStar = Enumerable.Range(1, 3).Select(j => Obj(level.name + "Star" + j, level)).ToArray() };
            }
            // The four null sprite slots and four null objective slots become placeholders from
            // Fill, e.g. LevelImgList1 and totalObjectivesList4.
            levels.LevelImgList = new Sprite[4];
            levels.totalObjectivesList = new GameObject[4];
            Fill(levels);
            Hide(levels.playBtn);

            GameStatePanel lucky = Obj("GameStatePanel", canvas).AddComponent<GameStatePanel>();
            lucky.luckyLevels = new[] { 3, 6, 9 };
            lucky.isLevelClearState = true;
            lucky.ref_inventorySprites = new Sprite[3];
            lucky.ref_Bonus_btn = Obj("ref_Bonus_btn", lucky.gameObject).AddComponent<Button>();
            // The bonus button is built non-interactable, so "show ref_Bonus_btn" prints
            // "disabled".
            lucky.ref_Bonus_btn.interactable = false;
            Fill(lucky);
            // These two are made by Fill as active objects, so they are hidden only after Fill has
            // run.
            Hide(lucky.ref_HandPointing, lucky.ref_congratsPanel);

            Fill(Obj("PopUp", canvas).AddComponent<PopUp>());
        }

        /// <summary>
        /// This builds the vehicle picker under the canvas and shares the menu's loading panel and
        /// camera with it.
        /// </summary>
        static VehicleSelection VehicleSelection(GameObject canvas, GameObject loading, GameObject camera)
        {
            GameObject panel = Obj("VehicleSelection", canvas);
            VehicleSelection vs = panel.AddComponent<VehicleSelection>();
            vs.vehicleSelection_UI = panel;
            vs.loadingPanel = loading;
            vs.mainCam = camera;
            // Five blank materials are named Colour1 to Colour5. Each vehicle's Material_changer
            // holds this same array rather than a separate list.
            vs.vehicleMaterialList = Enumerable.Range(1, 5).Select(i => Asset<Material>("Colour" + i)).ToArray();
            vs.vehicleList = new GameObject[5];
            vs.vehicleBodyList = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                GameObject vehicle = Obj("Vehicle" + (i + 1), panel);
                Material_changer changer = vehicle.AddComponent<Material_changer>();
                changer.matList = vs.vehicleMaterialList;
                // Each vehicle gets one trim renderer (TrimN) and one body renderer (BodyN), both
                // children of that vehicle, e.g. Trim2 and Body2 under Vehicle2.
                changer.MateriaList = new[] { Obj("Trim" + (i + 1), vehicle).AddComponent<MeshRenderer>() };
                vs.vehicleBodyList[i] = Obj("Body" + (i + 1), vehicle);
                vs.vehicleBodyList[i].AddComponent<MeshRenderer>();
                vs.vehicleList[i] = vehicle;
            }
            vs.ColorList = Enumerable.Range(1, 5).Select(i => Obj("ColourButton" + i, panel)).ToArray();
            foreach (GameObject colour in vs.ColorList) colour.AddComponent<Button>();
            // These three arrays are left as five null slots each, so Fill(vs) makes child
            // placeholders such as StatsList1 to StatsList5.
            vs.vehicle_LowerLockList = new GameObject[5];
            vs.ColorBtnList = new GameObject[5];
            vs.StatsList = new GameObject[5];
            vs.continueBtn = Obj("continueBtn", panel);
            vs.continueBtn.AddComponent<Button>();
            vs.purchasingPopUp = Obj("PurchasingPopUp", panel, active: false);
            PurchasingPopUp purchase = vs.purchasingPopUp.AddComponent<PurchasingPopUp>();
            // The popup's own references are filled before those of vs. Its storePop is a Fill
            // placeholder, so it is hidden only after that Fill.
            Fill(purchase);
            Hide(purchase.storePop);
            Fill(vs);
            Hide(vs.MsgPopUp);
            return vs;
        }

        static void GamePlay()
        {
            Sound();
            GameObject canvas = Obj("Canvas");
            GameObject camera = Obj("MainCamera", tag: "MainCamera");
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0f, 5f, -10f);

            GameObject root = Obj("LevelManager");
            LevelManager lm = root.AddComponent<LevelManager>();
            // There are five spawn points along x, at 0, 2, 4, 6 and 8.
            lm.PlayerPos = Enumerable.Range(0, 5).Select(i => Obj("PlayerPos" + (i + 1), position: new Vector3(i * 2f, 0f, 0f))).ToArray();
            // The two police points are 8 apart along x, both at z = 10.
            lm.policeManInst = Enumerable.Range(0, 2).Select(i => Obj("PolicePoint" + (i + 1), position: new Vector3(i * 8f, 0f, 10f)).transform).ToArray();
            // There are eleven objective texts, one for each level number used below: checkpoints
            // 1 to 8 and flying missions 9 to 11.
            lm.LevelObj = Enumerable.Range(1, 11).Select(i => "Objective " + i).ToArray();
            lm.skyBoxMaterials = new[] { Asset<Material>("DaySky"), Asset<Material>("NightSky") };
            lm.ObjectivePanel = Obj("ObjectivePanel", canvas, active: false);
            lm.loadingObj = Obj("loadingObj", canvas);
            lm.loadingObj.AddComponent<Loading>();
            lm.policeMan = Police();
            // Checkpoints 5 and 6 are named Rampage1 and Rampage2, and the rest are named
            // CheckPointN. Checkpoint n is placed at x = 20n, z = 40 under the LevelManager, e.g.
            // CheckPoint3 at (60, 0, 40).
            for (int n = 1; n <= 8; n++) CheckPoint(root, n, n == 5 ? "Rampage1" : n == 6 ? "Rampage2" : "CheckPoint" + n, lm.ObjectivePanel);
            // Each mission shows its finish as the flying point it names: 9 the first, 10 the third, 11 the second.
            lm.flyingPoint1 = FlyingMission(root, 9, lm.ObjectivePanel);
            // Each FlyingMission call returns the mission's finish object, not its trigger. The
            // Hide call further down switches off all three finishes.
            lm.flyingPoint3 = FlyingMission(root, 10, lm.ObjectivePanel);
            lm.flyingPoint2 = FlyingMission(root, 11, lm.ObjectivePanel);
            // The player's scripts run after the missions', so its arrow looks for a finish once the mission has shown it.
            lm.Player = Player();

            UIManager ui = Obj("UIManager", canvas).AddComponent<UIManager>();
            ui.mainCam = camera;
            // The pause screen is one object held by both the UIManager and the LevelManager.
            ui.pause = lm.pausePanel = Obj("Pause", canvas, active: false);
            ui.pause.AddComponent<BaseUI>();
            ui.gameOver = Obj("GameOver", canvas, active: false);
            ui.gameOver.AddComponent<GameOverUI>();
            ui.levelComplete = Obj("LevelComplete", canvas, active: false);
            Fill(ui.levelComplete.AddComponent<LevelCompleteUI>());
            ui.controlSettings = Obj("VehicleSettings", canvas, active: false);
            ui.controlSettings.AddComponent<VehicleSettings>();
            ui.crashPopUp = Obj("CrashPopUp", canvas, active: false);
            Fill(ui.crashPopUp.AddComponent<CrashPopUP>());
            ui.Rate_us = Obj("RateUs", canvas, active: false);
            ui.storeUI = Store("Store", canvas);
            // The store is deactivated only after Store has built and filled it, so Fill works on
            // it while it is still active.
            ui.storeUI.SetActive(false);
            Fill(ui);
            Hide(ui.taskTimerPanel, ui.crashedImg);

            // tempVehicle and police are left null. Commands.Drive sets tempVehicle to the
            // vehicle's root object, and Commands.Walk clears it.
            Fill(lm, "tempVehicle", "police");
            // Most of these objects are placeholders that Fill(lm) has just made active. The three
            // flying finishes are hidden too, so each one stays off until something switches it
            // on.
            Hide(lm.policeActiveImg, lm.CivilianKillImage, lm.completeSelectedMission, lm.pickACar, lm.leftCar, lm.leftBike,
                lm.gameOverObj1, lm.flyingPoint1, lm.flyingPoint2, lm.flyingPoint3);

            for (int i = 1; i <= 5; i++)
            {
                // The five civilians are tagged Human and stand at x = 3 to 15, z = 5.
                GameObject person = Obj("Person" + i, tag: "Human", position: new Vector3(i * 3f, 0f, 5f));
                person.AddComponent<BoxCollider>();
                person.AddComponent<Rigidbody>();
                person.AddComponent<Animator>();
                person.AddComponent<NavMeshAgent>();
                person.AddComponent<CivilianDamage>();
                person.AddComponent<AICharacterControl>();
            }
            Biker();
            Car();
            CarService();

            PickUpManager pickUps = Obj("PickUpManager").AddComponent<PickUpManager>();
            // The cash pick-up handed to the manager is itself a PickUp object made into a prefab.
            // Two more pick-ups are placed in the scene directly.
            pickUps.cashPickUp = Prefab(PickUp("CashPickUp"));
            PickUp("CashPickUp1");
            PickUp("CashPickUp2");

            // The door is a trigger, so it has the enabled collider that the enter and exit
            // commands look for.
            GameObject door = Trigger("CarDoor");
            door.AddComponent<VehicleDoorGuide>().GuideImg = Prefab(Obj("GuideImg"));
            Obj("NameTag").AddComponent<LookAt>();
            Obj("Spotlight").AddComponent<lookatPlayer>();
            GameObject sun = Obj("Sun");
            sun.AddComponent<Light>();
            sun.AddComponent<LightChange>();
            GameObject flyer = Obj("Flyer");
            flyer.AddComponent<CharacterController>();
            flyer.AddComponent<FlyScript>();
            // The level's boundary is a trigger tagged LOC.
            Trigger("Boundary", "LOC");
        }

        /// <summary>
        /// This builds the player tagged Player, with its limbs, its checkpoint arrow and its skin
        /// as children.
        /// </summary>
        static GameObject Player()
        {
            GameObject player = Obj("Player", tag: "Player");
            player.AddComponent<BoxCollider>();
            player.AddComponent<FlyingController>();
            player.AddComponent<ThirdPersonUserControl>();
            // pTarget sits one unit above the player in the player's local space, because Obj sets
            // localPosition after parenting.
            Obj("pTarget", player, position: new Vector3(0f, 1f, 0f));
            PlayerDamage damage = player.AddComponent<PlayerDamage>();
            // The arrow starts inactive.
            damage.arrow = Obj("Arrow", player, active: false);
            damage.arrow.AddComponent<LookAtCheckPoint>();
            damage.rightHandCollider = Limb<BoxCollider>(player, "RightHand", "Punch", 50f);
            damage.leftHandCollider = Limb<BoxCollider>(player, "LeftHand", "Punch", 50f);
            damage.swordCollider = Limb<BoxCollider>(player, "Sword", "Punch", 100f);
            damage.rightFootCollider = Limb<SphereCollider>(player, "RightFoot", "Kick", 50f);
            damage.leftFootCollider = Limb<SphereCollider>(player, "LeftFoot", "Kick", 50f);
            // anim is left unset, and every other null reference of PlayerDamage gets a
            // placeholder.
            Fill(damage, "anim");
            GameObject body = Obj("PlayerBody", player);
            // The player's body starts with the DefaultSkin material, and SkinChanger holds four
            // more materials, Skin1 to Skin4.
            body.AddComponent<SkinnedMeshRenderer>().material = Asset<Material>("DefaultSkin");
            SkinChanger skin = body.AddComponent<SkinChanger>();
            skin.mymaterial = Enumerable.Range(1, 4).Select(i => Asset<Material>("Skin" + i)).ToArray();
            return player;
        }

        /// <summary>
        /// A limb is a tagged child that carries a FightDamageManager with its damage, plus a
        /// collider of type T, which is returned. For example, Sword is tagged Punch with 100
        /// damage and a box collider.
        /// </summary>
        static T Limb<T>(GameObject player, string name, string tag, float damage) where T : Collider
        {
            GameObject limb = Obj(name, player, tag);
            limb.AddComponent<FightDamageManager>().dmgAmount = damage;
            return limb.AddComponent<T>();
        }

        /// <summary>
        /// Checkpoint n is a trigger holding a three-step route. The first two steps are inactive
        /// PointN_1 and PointN_2 triggers tagged CheckPoint, with point numbers 1 and 2, and the
        /// third is the inactive finish.
        /// </summary>
        static void CheckPoint(GameObject root, int n, string name, GameObject objPanel)
        {
            GameObject cp = Trigger(name, parent: root, position: new Vector3(n * 20f, 0f, 40f));
            checkPoint c = cp.AddComponent<checkPoint>();
            c.levelno = n;
            c.objPanel = objPanel;
            // The particle and sprite objects are shared: the checkpoint and its finish's
            // LevelCompletePoint both point at them.
            GameObject particle = Obj("HideParticle", cp);
            GameObject sprite = Obj("Sprite" + n, cp);
            sprite.AddComponent<SpriteRenderer>();
            c.SliderImage = Obj("Slider" + n, cp).AddComponent<Image>();
            c.levelPoints = Obj("Route" + n, cp);
            LevelPoints route = c.levelPoints.AddComponent<LevelPoints>();
            route.points = new GameObject[3];
            for (int i = 0; i < 2; i++)
            {
                route.points[i] = Trigger("Point" + n + "_" + (i + 1), "CheckPoint", c.levelPoints);
                route.points[i].AddComponent<PointActivator>().point = i + 1;
                route.points[i].SetActive(false);
            }
            route.points[2] = Finish("Finish" + n, c.levelPoints, sprite, particle);
            route.points[2].SetActive(false);
            // Fill runs last, so only the references not set above get placeholders.
            Fill(c);
        }

        /// <summary>
        /// Flying mission n is a trigger at x = 20n, z = -40, e.g. (180, 0, -40) for n = 9. Only
        /// its finish is returned to the caller.
        /// </summary>
        static GameObject FlyingMission(GameObject root, int n, GameObject objPanel)
        {
            GameObject trigger = Trigger("FlyingMission" + n, parent: root, position: new Vector3(n * 20f, 0f, -40f));
            FlyingMissionScript f = trigger.AddComponent<FlyingMissionScript>();
            f.levelNo = n;
            f.objPanel = objPanel;
            f.sprite = Obj("FlyingSprite" + n, trigger);
            f.sprite.AddComponent<SpriteRenderer>();
            f.particle = Obj("FlyingParticle" + n, trigger);
            f.levelPoint = Obj("LevelPoint" + n, trigger);
            return Finish("FlyingFinish" + n, f.levelPoint, f.sprite, f.particle);
        }

        /// <summary>
        /// A finish is a trigger tagged CheckPoint under the given parent. It points at the sprite
        /// and particle it is given, and its completion effect is hidden after Fill makes it.
        /// </summary>
        static GameObject Finish(string name, GameObject parent, GameObject sprite, GameObject particle)
        {
            GameObject finish = Trigger(name, "CheckPoint", parent);
            LevelCompletePoint point = finish.AddComponent<LevelCompletePoint>();
            point.sprite = sprite;
            point.particle = particle;
            Fill(point);
            Hide(point.levelCompletePartcale);
            return finish;
        }

        /// <summary>
        /// The bullet is made into a prefab for the launcher, and the police officer, tagged Human,
        /// is made into a prefab for the LevelManager. Neither keeps any other reference in this
        /// scene.
        /// </summary>
        static GameObject Police()
        {
            GameObject bullet = Obj("Bullet");
            bullet.AddComponent<SphereCollider>();
            bullet.AddComponent<Rigidbody>();
            bullet.AddComponent<PlayerDamageManager>();
            GameObject police = Obj("Police", tag: "Human");
            police.AddComponent<BoxCollider>();
            police.AddComponent<Rigidbody>();
            police.AddComponent<Animator>();
            police.AddComponent<NavMeshAgent>();
            police.AddComponent<ThirdPersonCharacter>();
            police.AddComponent<CivilianDamage>();
            police.AddComponent<PoliceShoot>();
            Obj("Launcher", police).AddComponent<UltraRealLauncherBase>().projectile = Prefab(bullet);
            return Prefab(police);
        }

        static void Biker()
        {
            // The bike's root is tagged Biker, which is the tag Commands.Drive maps to BikeDrive.
            GameObject bike = Obj("Bike", tag: "Biker", position: new Vector3(-10f, 0f, 5f));
            bike.AddComponent<Rigidbody>();
            bike.AddComponent<BoxCollider>();
            bike.AddComponent<AIVehicle>();
            // The rider is a trigger child with a kinematic Rigidbody, so it is both the bike's
            // driver reference and an object that can take contacts.
            GameObject rider = Trigger("BikeRider", parent: bike);
            rider.AddComponent<Rigidbody>().isKinematic = true;
            rider.AddComponent<AudioSource>().clip = Asset<AudioClip>("BikeCrash");
            rider.AddComponent<bikerTrigger>();
            bike.AddComponent<BikeComponents>().driver = rider;
        }

        static void Car()
        {
            // The car's root is tagged Driving, which Commands.Drive maps to CarDrive. Because
            // Drive uses transform.root, "drive Bumper" also picks this car.
            GameObject car = Obj("Car", tag: "Driving", position: new Vector3(-5f, 0f, 0f));
            car.AddComponent<Rigidbody>();
            car.AddComponent<BoxCollider>();
            car.AddComponent<VehicleControl>();
            // The bumper is a Vehicle-tagged child whose FightDamageManager deals 100 damage.
            GameObject bumper = Obj("Bumper", car, "Vehicle");
            bumper.AddComponent<BoxCollider>();
            bumper.AddComponent<FightDamageManager>().dmgAmount = 100f;
            PlayerController pc = car.AddComponent<PlayerController>();
            // The gate doors and barriers are built at the scene root, not under the car, and
            // start disabled. The doors tween to (0, 3, 0) and the barriers to 90 degrees around
            // z.
            pc.gateList = new[] { Tween<TweenPosition>("Gate1Door"), Tween<TweenPosition>("Gate2Door") };
            pc.trafficGateList = new[] { Tween<TweenRotation>("Gate1Barrier"), Tween<TweenRotation>("Gate2Barrier") };
            foreach (TweenPosition door in pc.gateList) door.to = new Vector3(0f, 3f, 0f);
            foreach (TweenRotation barrier in pc.trafficGateList) barrier.to = new Vector3(0f, 0f, 90f);
            pc.starParticlesEffect = Prefab(Obj("StarParticle"));
            CarColorChange colours = car.AddComponent<CarColorChange>();
            colours.bodyMesh = Obj("CarBody", car).AddComponent<MeshRenderer>();
            colours.CarColorList = Enumerable.Range(1, 3).Select(i => Asset<Material>("CarColour" + i)).ToArray();
            colours.tweenRotaionList = new[] { Tween<TweenRotation>("Wheel1", car), Tween<TweenRotation>("Wheel2", car) };
            // Tween creates each wheel tween disabled, so they are switched back on here to start
            // the 360-degree turn on x.
            foreach (TweenRotation wheel in colours.tweenRotaionList)
            {
                wheel.to = new Vector3(360f, 0f, 0f);
                wheel.enabled = true;
            }
            colours.DisableTime = 5f;
            // Each of these tagged triggers is a plain root-level object with only a box collider;
            // the Star trigger sits under StarHolder.
            Trigger("Gate1", "Gate_1");
            Trigger("Gate2", "Gate_2");
            Trigger("Ring1", "GreenPointer");
            Trigger("Ring2", "GreenPointer");
            Trigger("Star", "Star", Obj("StarHolder"));
            Trigger("Hurdle", "Hurdles");
            Trigger("FinalDestination", "FinalDestination");
        }

        static void CarService()
        {
            // The car-service level has five tasks, YellowRing_Paint to YellowRing_Engine. All but
            // Paint are hidden, so the tasks start with one ring shown.
            Level level = Obj("Level").AddComponent<Level>();
            level.TotalNoTask = 5;
            level.TaskList = new[] { "Paint", "Washing", "Lifter", "Oil", "Engine" }.Select(task => Trigger("YellowRing_" + task)).ToArray();
            Fill(level);
            Hide(level.TaskList.Skip(1).ToArray());
        }

        static GameObject PickUp(string name)
        {
            GameObject pickUp = Trigger(name);
            pickUp.AddComponent<PickUp_Script>();
            // Each pick-up is a trigger with a Sparkle particle child.
            Obj("Sparkle", pickUp).AddComponent<ParticleSystem>();
            return pickUp;
        }

        /// <summary>
        /// The store's tween starts from 800 below, y = -800, and is disabled. Its three list text
        /// slots become Fill placeholders, listItem1 to listItem3.
        /// </summary>
        static GameObject Store(string name, GameObject parent)
        {
            GameObject store = Obj(name, parent);
            Store s = store.AddComponent<Store>();
            s.tweenPos = store.AddComponent<TweenPosition>();
            s.tweenPos.from = new Vector3(0f, -800f, 0f);
            s.tweenPos.enabled = false;
            s.listItem = new Text[3];
            Fill(s);
            return store;
        }

        static void Sound()
        {
            GameObject sound = Obj("SoundController");
            sound.AddComponent<AudioSource>();
            Fill(sound.AddComponent<SoundController>());
        }

        /// <summary>
        /// The parent is set with worldPositionStays false, and the position is then written as a
        /// local position. Active state is applied last, so an object made with active false is
        /// still built in full.
        /// </summary>
        static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true, Vector3 position = default)
        {
            GameObject go = new GameObject(name);
            if (tag != null) go.tag = tag;
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = position;
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// A trigger is any Obj with an added BoxCollider. The contact commands in Commands need
        /// that enabled collider on both objects.
        /// </summary>
        static GameObject Trigger(string name, string tag = null, GameObject parent = null, Vector3 position = default)
        {
            GameObject go = Obj(name, parent, tag, true, position);
            go.AddComponent<BoxCollider>();
            return go;
        }

        /// <summary>
        /// Tweens are disabled on creation so that they stay still until a script or a builder
        /// enables them.
        /// </summary>
        static T Tween<T>(string name, GameObject parent = null) where T : UITweener
        {
            T tween = Obj(name, parent).AddComponent<T>();
            tween.enabled = false;
            return tween;
        }

        /// <summary>
        /// Blank assets are created with the parameterless constructor and only given a name; they
        /// get no parent.
        /// </summary>
        static T Asset<T>(string name) where T : Object, new()
        {
            return new T { name = name };
        }

        static GameObject Prefab(GameObject root)
        {
            // The same object is returned so that a field can be assigned in one step.
            EngineLoop.MakePrefab(root);
            return root;
        }

        static void Hide(params GameObject[] objects)
        {
            // This must run after Fill wherever Fill creates the objects, since Fill's
            // placeholders start active.
            foreach (GameObject go in objects) go.SetActive(false);
        }

        /// <summary>Fills every reference the scene leaves unset (and every empty slot of an array) with a blank placeholder named after its field.</summary>
        static void Fill(MonoBehaviour script, params string[] leaveUnset)
        {
            // The walk goes from the script's own type up to, but not including, MonoBehaviour.
            // DeclaredOnly makes each declaring class give only its own fields, so no field is
            // visited twice.
            for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    // Names in leaveUnset are skipped whatever their type, which is how
                    // tempVehicle, police and anim stay null.
                    if (leaveUnset.Contains(f.Name)) continue;
                    // A null array field is skipped, and only existing slots are filled, so
                    // builders allocate sizes first. For new GameObject[4] on rCPopupImg, the
                    // slots become rCPopupImg1 to rCPopupImg4. Non-Object fields are left alone.
                    if (typeof(Object).IsAssignableFrom(f.FieldType) && (Object)f.GetValue(script) == null)
                        f.SetValue(script, Blank(f.FieldType, f.Name, script.gameObject));
                    else if (f.GetValue(script) is Array slots && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                        for (int i = 0; i < slots.Length; i++)
                            if ((Object)slots.GetValue(i) == null) slots.SetValue(Blank(f.FieldType.GetElementType(), f.Name + (i + 1), script.gameObject), i);
                }
            }
        }

        /// <summary>A placeholder object under the owner, named after the field (after the owner too where that name is taken), or a named blank asset.</summary>
        static Object Blank(Type type, string name, GameObject owner)
        {
            // Only one prefix is added. If an object named arrow already exists and the owner is
            // Player, the placeholder becomes Player_arrow.
            if (EngineLoop.SceneObjects().Any(go => go.name == name)) name = owner.name + "_" + name;
            if (type == typeof(GameObject)) return Obj(name, owner);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject holder = Obj(name, owner);
                // The holder is new, so GetComponent finds only what a new object already has. A
                // Transform field therefore gets the holder's own transform instead of a second
                // one.
                return holder.GetComponent(type) ?? holder.AddComponent(type);
            }
            // Anything that is neither a GameObject nor a Component, such as a Sprite, Material or
            // AudioClip, becomes a blank asset named after the field.
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
    }
}
