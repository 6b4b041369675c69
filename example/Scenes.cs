/*
 * Builds each scene as a tree of placeholder objects and fills in the fields the scripts read,
 * standing in for the Inspector. Register hands both builders to the engine, which runs one when
 * its scene loads. Waking is suppressed until the builder returns, so every field is set before
 * any Awake or Start runs. Each builder first empties clicks and then records a handler for every
 * button, so Commands can click it by name. Objects created inactive stay out of name lookups and
 * frame updates until something activates them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Builds the two scenes as the Inspector sets them up: placeholder objects carrying the scripts.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Shared with Commands: maps each button object to the handler a click runs. It is cleared at
    /// the start of each build, so handlers for the previous scene's objects do not linger.
    /// </summary>
    public static Dictionary<GameObject, Action> clicks = new Dictionary<GameObject, Action>();

    public static void Register()
    {
        Engine.Register("_MainMenu", BuildMainMenu);
        Engine.Register("_GamePlay", BuildGamePlay);
    }

    /// <summary>
    /// A new GameObject already starts as a root; SetParent with null keeps it there, while a
    /// parent moves it under that parent. Setting it active during a build wakes nothing, because
    /// the engine skips waking while building.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The handler is keyed by the button object itself, which is what Commands gets back from its
    /// name lookup.
    /// </summary>
    static GameObject MakeButton(string name, GameObject parent, Action click)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Button>();
        clicks[go] = click;
        return go;
    }

    static Text MakeText(string name, GameObject parent = null, bool active = true) => Make(name, parent, active).AddComponent<Text>();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void BuildMainMenu()
    {
        clicks.Clear();
        MainMenuScript menu = Make("MainMenu").AddComponent<MainMenuScript>();
        menu.mmSound = Clip("mmSound");
        menu.buttonClick = Clip("buttonClick");
        menu._COINSobject = Make("Coins");
        MakeText("Value", menu._COINSobject);

        menu._MMobject = Make("MM");
        MakeButton("Play", menu._MMobject, menu.SS_Select);
        menu.Sound_On_Button = MakeButton("SoundOn", menu._MMobject, menu.disableSound);
        menu.Sound_Off_Button = MakeButton("SoundOff", menu._MMobject, menu.enableSound);
        MakeButton("MoreApps", menu._MMobject, menu.moreApps);
        MakeButton("RateUs", menu._MMobject, menu.rateUs);
        MakeButton("Privacy", menu._MMobject, menu.privacyPolicy);

        // Declared before the lambdas but assigned further down. The lambdas read the variable
        // when clicked, by which time it holds the Showroom script.
        SS_Script showroom = null;
        menu._SSobject = Make("CarSelection", null, false);
        MakeButton("Prev", menu._SSobject, () => showroom.prevCar());
        MakeButton("Next", menu._SSobject, () => showroom.nextCar());
        GameObject buy = MakeButton("Buy", menu._SSobject, () => showroom.buyCar());
        GameObject select = MakeButton("Select", menu._SSobject, () => showroom.selectCar());
        GameObject price = MakeText("Price", menu._SSobject).gameObject;
        GameObject bought = Make("Bought", menu._SSobject, false);
        GameObject notEnoughCoins = Make("NotEnoughCoins", menu._SSobject, false);

        menu._LSSobject = Make("LevelSelection", null, false);
        menu._LEVELcards = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // Copied on each iteration because the for variable is a single shared variable: a
            // lambda using i + 1 would give 8 for every card once the loop ends.
            int level = i + 1;
            menu._LEVELcards[i] = MakeButton("Level" + level, menu._LSSobject, () => menu.playLevel(level));
        }
        MakeButton("Back", menu._LSSobject, menu.backtoMM);

        menu.MM_Stuff = Make("MM_Stuff");
        GameObject menuCamera = Make("MenuCamera", menu.MM_Stuff);
        menuCamera.AddComponent<SmoothFollow>();
        menuCamera.AddComponent<AutoMoveAndRotate>().enabled = false;
        Make("CrashZone", menu.MM_Stuff).AddComponent<mmCollision>().cam = menuCamera;
        // Four menu cars, Ecar1 to Ecar4, each tagged EnemyCar, with a visible Car child and an
        // inactive Crashed child.
        for (int i = 1; i <= 4; i++)
        {
            GameObject car = Make("Ecar" + i, menu.MM_Stuff);
            car.tag = "EnemyCar";
            Make("Car", car);
            Make("Crashed", car, false);
        }

        menu.SS_Stuff = Make("SS_Stuff", null, false);
        GameObject showroomObject = Make("Showroom", menu.SS_Stuff);
        showroom = showroomObject.AddComponent<SS_Script>();
        showroom.MMScript = menu;
        showroom.car1 = Make("Car1", showroomObject);
        showroom.car2 = Make("Car2", showroomObject);
        showroom.car3 = Make("Car3", showroomObject);
        showroom.car4 = Make("Car4", showroomObject);
        showroom.cam = Make("ShowroomCamera", showroomObject);
        showroom.cam.AddComponent<SmoothFollow>();
        showroom.selectButton = select;
        showroom.buyButton = buy;
        showroom.priceBar = price;
        showroom.feedback_wrong = notEnoughCoins;
        showroom.feedback_successfull = bought;
        // Four prices, one for each of the four cars assigned above; the first is 0.
        showroom.carsPrice = new int[] { 0, 500, 1500, 3000 };
    }

    static void BuildGamePlay()
    {
        clicks.Clear();
        GamePlayScript game = Make("GamePlay").AddComponent<GamePlayScript>();
        // Timer sits on the same object as GamePlayScript; its text is a separate root object made
        // just below.
        Timer timer = game.gameObject.AddComponent<Timer>();
        game.showBannerAd = true;
        game.buttonclickSound = Clip("buttonClick");
        game.levelfailedSound = Clip("levelFailed");
        game.levelcompleteSound = Clip("levelComplete");
        game.pauseSound = Clip("pause");
        game.gpSound = Clip("gpSound");

        game.gpButtons = Make("GPButtons");
        MakeButton("Pause", game.gpButtons, game.Pause);
        timer.txt = MakeText("Timer");
        game.Timer = timer.txt.gameObject;
        // Coins and CountDown start hidden, so Found cannot reach them until they are activated.
        game.Coins = MakeText("Coins", null, false).gameObject;
        game.Coins.AddComponent<CoinsText>().coins = Clip("coins");
        game.countDown = MakeText("CountDown", null, false).gameObject;

        game.objectiveScreen = Make("Objective", null, false);
        MakeText("Text", Make("Panel", game.objectiveScreen)).gameObject.AddComponent<AutoText>();
        MakeButton("OK", game.objectiveScreen, game.OK_ButtonPressed);

        game.CrashResults = Make("CrashResults", null, false);
        // Each crash-result figure is a parent with a child text named Value, so all five children
        // share that name.
        foreach (string figure in new[] { "TimeTaken", "CarsCrashed", "Collision", "MoneyRequired", "MoneyEarned" })
        {
            MakeText("Value", Make(figure, game.CrashResults));
        }

        game.pauseScreen = Make("PauseScreen", null, false);
        MakeButton("Resume", game.pauseScreen, game.Resume);
        MakeButton("Restart", game.pauseScreen, game.Restart);
        MakeButton("Home", game.pauseScreen, game.Home);
        game.levelcompleteScreen = Make("LevelComplete", null, false);
        MakeButton("Next", game.levelcompleteScreen, game.NextLevel);
        MakeButton("Home", game.levelcompleteScreen, game.Home);
        MakeButton("RateUs", game.levelcompleteScreen, game.showRateScreen);
        game.levelfailScreen = Make("LevelFailed", null, false);
        MakeButton("Restart", game.levelfailScreen, game.Restart);
        MakeButton("Home", game.levelfailScreen, game.Home);
        game.rateScreen = Make("RateScreen", null, false);
        MakeButton("Rate", game.rateScreen, game.Rate);
        MakeButton("NotNow", game.rateScreen, game.NotNow);

        Make("RCC_Car Camera").AddComponent<RCC_Camera>();
        GameObject crashCamera = Make("CrashCamera", null, false);
        crashCamera.AddComponent<RCC_Camera>();
        crashCamera.AddComponent<CamScriptCustomized>().cars = new List<GameObject>();
        Make("Camera", Make("Pivot", crashCamera)).AddComponent<CameraFilterPack_3D_Scan_Scene>();
        GameObject ding = Make("Ding");
        // The plane sits one unit below the cars, which are placed at y 0.
        Make("Plane").transform.position = new Vector3(0, -1, 0);

        // Five slots, so car numbers match indices 1 to 4; slot 0 stays null.
        GameObject[] playerCars = new GameObject[5];
        // The explosion template sits under an inactive Prefabs root, so it never wakes or
        // updates. Instantiate copies it as a new active root, whose scripts then wake.
        GameObject explosion = Make("Explosion", Make("Prefabs", null, false));
        explosion.AddComponent<ParticleSystem>();
        explosion.AddComponent<ParticleCollision>();
        explosion.AddComponent<IgnoreTimeScaleParticles>();
        for (int i = 1; i <= 4; i++)
        {
            // Player cars are inactive roots shared by all levels: every LevleHandler gets the
            // same four objects.
            playerCars[i] = Make("Car" + i, null, false);
            playerCars[i].tag = "Player";
            playerCars[i].AddComponent<Rigidbody>();
            playerCars[i].AddComponent<RCC_CarControllerV3>();
            Collider_Script crash = playerCars[i].AddComponent<Collider_Script>();
            // Each damaged version is its own inactive root, not a child of its car.
            crash.damageCar = Make("Car" + i + "Damaged", null, false);
            crash.ding = ding;
            crash.camera = crashCamera;
            crash.particles = explosion;
        }

        // Levels 0 to 7. moneyRequired grows by 500 per level, from 500 for Level0 to 4000 for
        // Level7; crashMoney and time are the same for all levels.
        game.Levels = new GameObject[8];
        for (int n = 0; n < 8; n++)
        {
            game.Levels[n] = Make("Level" + n, null, false);
            LevleHandler level = game.Levels[n].AddComponent<LevleHandler>();
            level.moneyRequired = 500 + 500 * n;
            level.crashMoney = 500;
            level.time = 30;
            level.pCarPosition = Make("Spawn", game.Levels[n]).transform;
            level.pCar1 = playerCars[1];
            level.pCar2 = playerCars[2];
            level.pCar3 = playerCars[3];
            level.pCar4 = playerCars[4];
            // Each level's enemy cars sit under an inactive EnemyCars group, each with a visible
            // Car child and an inactive Damaged child.
            level.enemyCars = Make("EnemyCars", game.Levels[n], false);
            for (int i = 1; i <= 2; i++)
            {
                GameObject car = Make("Ecar" + i, level.enemyCars);
                car.tag = "EnemyCar";
                // Ecar1 lands at (0,0,20) and Ecar2 at (4,0,40).
                car.transform.position = new Vector3(4 * (i - 1), 0, 20 * i);
                car.AddComponent<Renderer>();
                car.AddComponent<SWS.splineMove>();
                CarHandler handler = car.AddComponent<CarHandler>();
                handler.realCar = Make("Car", car);
                handler.damageCar = Make("Damaged", car, false);
            }
        }
    }
}
