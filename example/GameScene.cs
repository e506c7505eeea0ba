// The gameplay scene as Unity would load it, built in code since no engine scene file is written:
// its objects, their components and the values the inspector would set, with made-up placeholder
// texts, sprites, textures and clips. The example and the tests both build the scene here.
using System;
using UnityEngine;
using UnityEngine.UI;

public sealed class GameScene
{
    // What each level's task 0, 1, 2 mode trigger switches to: c car, w walking, d dance, -
    // nothing. Levels 5 and 9 board the helicopter at a pad outside the tasks, since the switch
    // outlasts the fade that turns the first task, and whatever it holds, off.
    static readonly string[] Modes = { "", "cw", "c", "", "cwd", "-w", "c", "cw", "c", "-w" };

    public Gameplay_Script_Handler gsh;
    public SoundManager_Script sound;
    public HomeWorkHandler homework;
    public QuizScreenHandler quiz;
    public LevelHandler levelModes;
    public Shopping_Mall_Item_Selection picker;
    public MonoBehaviour[] stalls;
    public GameObject plants;

    /// <summary>Loads the scene, build index 1, as the menu leaves it: the level picked, the
    /// levels unlocked and the menu's sound manager; the scene then wakes.</summary>
    public static GameScene Load(int selectedLevel, int unlockedLevel = 1)
    {
        // Reset runs first because it also deletes every PlayerPrefs key; the two keys set after
        // it are the only ones the scene starts with.
        Engine.Reset();
        PlayerPrefs.SetInt("Selected_level", selectedLevel);
        PlayerPrefs.SetInt("unlockLevel", unlockedLevel);
        var scene = new GameScene();
        // The sound manager is made and woken before LoadScene and Build, so
        // SoundManager_Script._instance is already set when the scene's behaviours wake.
        scene.sound = MakeSoundManager();
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        GameObject root = scene.Build();
        // Build returns the root still inactive; turning it on here wakes every behaviour under it
        // only after all references have been assigned.
        root.SetActive(true);
        return scene;
    }

    /// <summary>
    /// Child 0 of Levels is the empty Level0, so GetChild(level) gives the level of the same
    /// number; Level(2) is Level2.
    /// </summary>
    public GameObject Level(int level) { return gsh.totalLevels_Parent.transform.GetChild(level).gameObject; }
    /// <summary>
    /// Child 5 of a level is Tasks, after CarSpawn, PlayerSpawn, HelicopterPad, Props3 and Props4
    /// in build order; Task(2, 1) is Task1 of Level2.
    /// </summary>
    public GameObject Task(int level, int task) { return Level(level).transform.GetChild(5).GetChild(task).gameObject; }
    /// <summary>Child 3 of a task is its mode trigger, 4 its spot, 5 the spot the first one opens.</summary>
    public BoxCollider Trigger(int level, int task, int child) { return Task(level, task).transform.GetChild(child).GetComponent<BoxCollider>(); }
    /// <summary>
    /// The path runs through JoystickCanvas, child 1 of ThirdPersonControl after ActionButtons,
    /// then Joystick, child 2 after JoystickBase and JoystickHandle. Reordering those Make calls
    /// breaks this and the example's Show, which reads the same path.
    /// </summary>
    public InvectorJoystick Joystick { get { return gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>(); } }

    static SoundManager_Script MakeSoundManager()
    {
        var go = new GameObject("SoundManager");
        // The object is inactive while built, so the Awake that records the instance and calls
        // DontDestroyOnLoad runs only when it is switched on below, with sources and clips already
        // set.
        go.SetActive(false);
        go.AddComponent<AudioListener>();
        var sm = go.AddComponent<SoundManager_Script>();
        // Three separate sources, so playing a click or the level-end sound never replaces the
        // music's clip.
        sm.musicSource = go.AddComponent<AudioSource>();
        sm.clickSource = go.AddComponent<AudioSource>();
        sm.levelEndSource = go.AddComponent<AudioSource>();
        sm.gpSound = Asset<AudioClip>("GameplayMusic");
        sm.clickSound = Asset<AudioClip>("Click");
        sm.levelFail = Asset<AudioClip>("LevelFail");
        sm.levelComplete = Asset<AudioClip>("LevelComplete");
        go.SetActive(true);
        return sm;
    }

    GameObject Build()
    {
        var root = new GameObject("Gameplay");
        // Every scene object hangs under this root, which stays inactive until Load turns it on,
        // so no Awake or OnEnable meets half-wired fields.
        root.SetActive(false);
        gsh = root.AddComponent<Gameplay_Script_Handler>();
        // The level timer starts disabled, so elapsedTime stays at 0 through the loading screen
        // and objective dialog.
        root.AddComponent<TimeScript>().enabled = false;
        Gameplay_Script_Handler g = gsh;

        g.objective_dailoug = Make("ObjectiveDialog", root, false);
        Make("Title", g.objective_dailoug);
        // The objective's Text sits on ObjectiveText, child 0 of Body, which is child 1 of the
        // dialog after Title.
        Add<Text>(Make("Body", g.objective_dailoug), "ObjectiveText");
        g.small_dailoug = Make("SmallDialog", root, false);
        Add<Text>(g.small_dailoug, "SmallText");
        g.secObjective_dailoug = Make("SecondaryObjectiveDialog", root, false);
        Add<Text>(g.secObjective_dailoug, "SecondaryText");
        g.objectiveText = new string[9];
        // Entry i reads Level i+1 objective, so index 1 holds Level 2 objective.
        for (int i = 0; i < 9; i++) g.objectiveText[i] = "Level " + (i + 1) + " objective";
        g.secObjective = new string[23];
        // Numbered from 0, so the entries run from Secondary objective 0 to Secondary objective
        // 22.
        for (int i = 0; i < 23; i++) g.secObjective[i] = "Secondary objective " + i;
        // An empty array, not null, so its Length is 0.
        g.smallobjtext = new string[0];

        g.gp_1 = Make("GameplayButtons1", root, false);
        g.gp_2 = Make("GameplayButtons2", root, false);
        g.gp_3 = Make("GameplayButtons3", root, false);
        g.loadingScreenObject = Make("LoadingScreen", root, false);
        g.pause_dailoug = Make("PauseDialog", root, false);
        g.level_fail = Make("LevelFailDialog", root, false);
        g.level_complete = Make("LevelCompleteDialog", root, false);
        g.rate_us_dialoug = Make("RateUsDialog", root, false);

        // Left active, unlike the cameras and other controls.
        g.thirdPersonControl = Make("ThirdPersonControl", root);
        Make("ActionButtons", g.thirdPersonControl);
        GameObject joystickCanvas = Make("JoystickCanvas", g.thirdPersonControl);
        Make("JoystickBase", joystickCanvas);
        Make("JoystickHandle", joystickCanvas);
        GameObject joystick = Make("Joystick", joystickCanvas);
        joystick.AddComponent<Image>();
        joystick.AddComponent<InvectorJoystick>();

        g.thirdPersonPlayerCam = Make("ThirdPersonCamera", root, false);
        g.vehicleCam = Make("VehicleCamera", root, false);
        g.vehicleControl = Make("VehicleControls", root, false);
        g.carcam = Make("CarCamera", root, false);
        g.helicopterCam = Make("HelicopterCamera", root, false);
        g.helicopterControls = Make("HelicopterControls", root, false);
        g.baby_cam = Make("BabyCamera", root, false);
        g.vehicleArrow = Make("VehicleArrow", root);
        // No Target is assigned, so the arrow's LookAtTargetController turns nothing until one is
        // set.
        g.vehicleArrow.AddComponent<LookAtTargetController>();

        // With no active argument Person leaves the four family members inactive, and their Player
        // tag gives each a vThirdPersonController.
        g.thirdPersonPlayer_Mother = Person("Mother", root, "Player");
        g.thirdPersonPlayer_father = Person("Father", root, "Player");
        g.thirdPersonPlayer_Daughter = Person("Daughter", root, "Player");
        g.thirdPersonPlayer_Maid = Person("Maid", root, "Player");
        GameObject plantsHand = Make("PlantsInHand", g.thirdPersonPlayer_Mother);
        // Plants starts hidden under PlantsInHand on the mother; the same object goes to
        // PlantsinHand and to the scene's plants field.
        plants = Make("Plants", plantsHand, false);
        plantsHand.AddComponent<PlantsinHand>().Plants = plants;

        // Tagged Player but created active, so Person gives the car no third-person controller; it
        // gets the car controller instead.
        g.playerCar = Person("PlayerCar", root, "Player", true);
        g.playerCar.AddComponent<RCC_CarControllerV3>();
        // Made with Make, not Person, so the yacht has no tag and no collider.
        g.Yacht = Make("Yacht", root);
        g.Yacht.AddComponent<Rigidbody>().isKinematic = true;
        g.Yacht.AddComponent<RCC_CarControllerV3>();
        // The Heli tag keeps the helicopter free of the third-person controller.
        g.helicopterModel = Person("Helicopter", root, "Heli");

        g.fadeToBlack = Make("FadeToBlack", root, false);
        g.fadeToBlack.AddComponent<Animator>();
        g.Enviornment_City = Make("City", root, false);
        g.Enviornment_MansionBuilding = Make("MansionBuilding", root, false);
        g.Enviornment_MansionDinningRoom = Make("MansionDiningRoom", root, false);
        g.Enviornment_Club = Make("Club", root, false);
        g.Cut_scene_cams = new GameObject[6];
        // Six inactive intro cameras, IntroCamera0 to IntroCamera5.
        for (int i = 0; i < 6; i++) g.Cut_scene_cams[i] = Make("IntroCamera" + i, root, false);
        g.Cutscene3 = Make("IntroCutscene", root, false);
        // Cutscene8 gets one hidden shot, Cutscene8Shot0; KidsArrival and Birthday get two each.
        g.Cutscene8 = Cutscene("Cutscene8", root, 1);
        g.Cutscene9 = Cutscene("Cutscene9", root, 1);
        g.Cutscene_new = Cutscene("CutsceneNew", root, 1);
        g.cutscene_kids_arrival = Cutscene("KidsArrival", root, 2);
        g.birthday_cutscene = Cutscene("Birthday", root, 2);

        g.DoorOpenBtn = Make("DoorOpenButton", root);
        // Door0 to Door2, each with a solid collider and an Animator that starts disabled.
        g.Door = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            g.Door[i] = Make("Door" + i, root);
            g.Door[i].AddComponent<Animator>().enabled = false;
            g.Door[i].AddComponent<BoxCollider>();
        }
        // Civil clothes start shown and firefighter clothes hidden, and the pants material begins
        // with the civil texture, so both agree from the first frame.
        g.civilClothes = Make("CivilClothes", root);
        g.fireFighterClothes = Make("FireFighterClothes", root, false);
        g.civilClothes_tex = Asset<Texture>("CivilPants");
        g.firefighterClothes_tex = Asset<Texture>("FireFighterPants");
        g.pantsMaterial = Asset<Material>("Pants");
        g.pantsMaterial.mainTexture = g.civilClothes_tex;

        // Water[0] lies 8 units along x and Water[1] 8 along z; only Water[1] gets the water tag
        // and a 2 by 2 by 2 solid collider.
        g.Water = new[] { Make("GardenWater", root), Make("FireSpot", root) };
        g.Water[0].transform.position = new Vector3(8, 0, 0);
        g.Water[1].transform.position = new Vector3(0, 0, 8);
        g.Water[1].tag = "water";
        g.Water[1].AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        g.hoseInHand_Person = Make("HoseInHand", root, false);
        // The hose holder starts hidden; its rayDistance of 10 exceeds the 8 units each water spot
        // lies from the origin.
        g.hoseInHand_Person.AddComponent<PlantingScenario>().rayDistance = 10;
        g.sprayWater = Make("SprayWater", root);
        g.sprayWater.AddComponent<AudioSource>();
        g.vaccumbutton = Make("VacuumButton", root);
        g.vaccumbutton.AddComponent<AudioSource>();
        g.VaccumMan = Make("VacuumFigure", root, false);
        g.Guitar_button = Make("GuitarButton", root);
        g.Guitar_button.AddComponent<AudioSource>();
        g.Guitar_Mom = Make("GuitarFigure", root, false);
        // Both sliders start hidden; only fireSlider's value is set, to 1.
        g.taskslider = Add<Slider>(root, "TaskSlider", false);
        g.fireSlider = Add<Slider>(root, "FireSlider", false);
        g.fireSlider.value = 1;
        // ParkingBar and ParkingBarFill are sibling objects under root, each with its own Image,
        // not parent and child.
        g.imageParent = Add<Image>(root, "ParkingBar", false);
        g.imageFiller = Add<Image>(root, "ParkingBarFill", false);

        g.Bike = Make("Bike", root);
        // The handler's hub is the bike's own controlHub, so both share one input and stunt state.
        g.hub = g.Bike.AddComponent<controlHub>();
        g.stunts = new Gameplay_Script_Handler.Stunts
        {
            Flip360 = Make("Flip360Button", root),
            Flip180 = Make("Flip180Button", root),
            BunnyHop = Make("BunnyHopButton", root)
        };

        g.totalLevels_Parent = Make("Levels", root);
        // Level0 fills child 0 so that levels 1 to 9 sit at matching child indices.
        Make("Level0", g.totalLevels_Parent, false);
        for (int level = 1; level <= 9; level++) BuildLevel(level, g.totalLevels_Parent);

        // The four builders run last and store their components in this scene's homework, quiz,
        // levelModes, picker and stalls fields.
        g.homework_panel = BuildHomework(root);
        g.maths_panel = BuildQuiz(root);
        BuildLevelModes(root);
        BuildMall(root);
        return root;
    }

    void BuildLevel(int level, GameObject parent)
    {
        // Each level starts inactive with nine children in this order: CarSpawn, PlayerSpawn,
        // HelicopterPad, Props3, Props4, Tasks, Cutscenes, People, CompleteTrigger.
        GameObject lv = Make("Level" + level, parent, false);
        // Levels are spaced 100 units apart: level 2 puts the car spawn at (200, 0, -5) and the
        // player spawn at (200, 0, -10).
        Make("CarSpawn", lv).transform.position = new Vector3(level * 100, 0, -5);
        Make("PlayerSpawn", lv).transform.position = new Vector3(level * 100, 0, -10);
        // A null name puts the PlayerEntering_Car on the pad itself; only levels 5 and 9 set
        // enableHelicopterControl.
        Add<PlayerEntering_Car>(Trigger("HelicopterPad", lv), null).enableHelicopterControl = level == 5 || level == 9;
        Make("Props3", lv);
        Make("Props4", lv);
        GameObject tasks = Make("Tasks", lv);
        for (int t = 0; t < 4; t++)
        {
            GameObject task = Make("Task" + t, tasks, false);
            // Each task starts inactive with spawns at x = level*100 + m and z = t*20; Spawn2 of
            // level 2, task 1 lies at (202, 0, 20).
            for (int m = 0; m < 3; m++) Make("Spawn" + m, task).transform.position = new Vector3(level * 100 + m, 0, t * 20);
            PlayerEntering_Car mode = Add<PlayerEntering_Car>(Trigger("ModeTrigger", task), null);
            // Tasks past the end of the level's Modes string get '-'. No string is longer than
            // three, so task 3 never switches a mode, and level 2's "c" makes only task 0 a car
            // trigger.
            char kind = t < Modes[level].Length ? Modes[level][t] : '-';
            // At most one flag is set per trigger; '-' leaves all three false.
            mode.enableCarControls = kind == 'c';
            mode.enableThirdPersonControl = kind == 'w';
            mode.enableDanceControl = kind == 'd';
            LevelTaskHandler spot = Add<LevelTaskHandler>(Trigger("Spot", task), null);
            LevelTaskHandler finalSpot = Add<LevelTaskHandler>(Trigger("FinalSpot", task, false), null);
            finalSpot.finalSpot = true;
            // The task's Spot points its spawnNextTrigger at the hidden FinalSpot of the same
            // task.
            spot.spawnNextTrigger = finalSpot.gameObject;
        }
        GameObject cutscenes = Make("Cutscenes", lv);
        // Three inactive cutscene holders per level, Cutscene0 to Cutscene2.
        for (int i = 0; i < 3; i++) Make("Cutscene" + i, cutscenes, false);
        Make("People", lv, false);
        // The complete trigger starts inactive and carries a MeshRenderer, a LevelCompletehandler
        // and a hidden Celebration child.
        GameObject complete = Trigger("CompleteTrigger", lv, false);
        complete.AddComponent<MeshRenderer>();
        complete.AddComponent<LevelCompletehandler>();
        Make("Celebration", complete, false);
    }

    GameObject BuildHomework(GameObject root)
    {
        GameObject panel = Make("HomeworkPanel", root, false);
        homework = panel.AddComponent<HomeWorkHandler>();
        homework.RightButtons = new Button[3];
        homework.WrongButtons = new Button[3];
        homework.RightTexture = new Sprite[3];
        homework.WrongTextures = new Sprite[3];
        string[] pictures = { "Cat", "Dog", "Owl" };
        for (int i = 0; i < 3; i++)
        {
            // answer copies i because a C# for loop shares one variable across iterations;
            // capturing i itself would hand every listener 3 once the loop ended.
            int answer = i;
            homework.RightButtons[i] = Add<Button>(panel, pictures[i] + "Right");
            homework.RightButtons[i].gameObject.AddComponent<Image>();
            homework.RightButtons[i].onClick.AddListener(() => homework.CompareAnswer(answer));
            homework.WrongButtons[i] = Add<Button>(panel, pictures[i] + "Wrong");
            homework.WrongButtons[i].gameObject.AddComponent<Image>();
            // Wrong buttons pass answer + 3: Cat, Dog and Owl send 0, 1 and 2 when right and 3, 4
            // and 5 when wrong, so DogWrong sends 4.
            homework.WrongButtons[i].onClick.AddListener(() => homework.CompareAnswer(answer + 3));
            // Sprite names come from the picture, such as CatTick and CatCross.
            homework.RightTexture[i] = Asset<Sprite>(pictures[i] + "Tick");
            homework.WrongTextures[i] = Asset<Sprite>(pictures[i] + "Cross");
        }
        // The OK button starts hidden; the panel itself serves as mStudyCanvas.
        homework.Ok_Button = Make("HomeworkOk", panel, false);
        homework.Ok_Button.AddComponent<Button>().onClick.AddListener(homework.Complete_Pressed);
        homework.mStudyCanvas = panel;
        return panel;
    }

    GameObject BuildQuiz(GameObject root)
    {
        GameObject panel = Make("MathsPanel", root, false);
        quiz = panel.AddComponent<QuizScreenHandler>();
        quiz.mQuizScreen = panel;
        // QuestionPanel holds the equation and both options; the alerts and answer counters sit
        // beside it on the panel.
        quiz.QuestionPanel = Make("QuestionPanel", panel);
        quiz.EquationText = Add<Text>(quiz.QuestionPanel, "Equation");
        quiz.Option1 = Option("Option1", quiz.QuestionPanel);
        quiz.Option2 = Option("Option2", quiz.QuestionPanel);
        quiz.AlertRight = Make("AlertRight", panel, false);
        quiz.AlertWrong = Make("AlertWrong", panel, false);
        quiz.RightAnwerByUserText = Add<Text>(panel, "RightAnswers");
        quiz.WrongAnswerByUserText = Add<Text>(panel, "WrongAnswers");
        return panel;
    }

    Button Option(string name, GameObject parent)
    {
        Button button = Add<Button>(parent, name);
        // Each call captures its own Label, so a press hands CheckAnswer the text of the button
        // pressed; quiz is read at click time and is set before Option runs.
        Text label = Add<Text>(button.gameObject, "Label");
        button.onClick.AddListener(() => quiz.CheckAnswer(label));
        return button;
    }

    void BuildLevelModes(GameObject root)
    {
        GameObject modes = Make("LevelModes", root, false);
        levelModes = modes.AddComponent<LevelHandler>();
        LevelHandler h = levelModes;
        // Three targets, and the mode spawn point at (3, 0, 3).
        h.TotalTargets = 3;
        h.Player = Make("ModeSpawn", modes).transform;
        h.Player.position = new Vector3(3, 0, 3);
        // The rig starts hidden; inside it SimpleMom and MomCamera are active while
        // TransformingBody, Glow and Burst are not.
        GameObject rig = Make("MomRig", modes, false);
        Make("MomCamera", rig);
        GameObject effects = Make("TransformEffects", rig);
        Make("Glow", effects, false);
        Make("Burst", effects, false);
        Make("TransformingBody", rig, false);
        h.SimpleMom = Make("SimpleMom", rig);
        h.FighterMom = Make("FighterMom", modes, false);
        h.policeVehicle = Make("PoliceVehicle", modes, false);
        Make("PoliceBody", h.policeVehicle);
        h.MomControls = Make("MomControls", modes, false);
        GameObject buttons = Make("MomButtons", h.MomControls);
        // Punch and Jump start shown, Fight and Kick hidden.
        foreach (string b in new[] { "Punch", "Jump", "Fight", "Kick" }) Make(b, buttons, b != "Fight" && b != "Kick");
        h.vehicleControls = Make("PoliceControls", modes, false);
        h.FPSPlayer = Make("FPSPlayer", modes, false);
        h.FPSControls = Make("FPSControls", modes, false);
        h.TransformButton = Make("TransformButton", modes, false);
        // StartTransform is the only listener wired here; the button starts hidden like the other
        // controls.
        h.TransformButton.AddComponent<Button>().onClick.AddListener(h.StartTransform);
    }

    void BuildMall(GameObject root)
    {
        GameObject mall = Make("Mall", root);
        GameObject scroll = Make("ShoppingScroll", mall, false);
        GameObject bucketSet = Make("BucketSet", mall, false);
        GameObject fp = Make("FirstPersonView", mall);
        picker = scroll.AddComponent<Shopping_Mall_Item_Selection>();
        // NoItem takes index 0, then each stall s takes 2s+1 and 2s+2; grocery, s = 2, gets 5 and
        // 6.
        picker.PurchasingItems = new GameObject[9];
        picker.Bucket = new GameObject[9];
        picker.PurchasingItems[0] = Make("NoItem", scroll);
        // BucketItem0 to BucketItem8 are active, but they sit under the hidden BucketSet.
        for (int i = 0; i < 9; i++) picker.Bucket[i] = Make("BucketItem" + i, bucketSet);
        string[] names = { "Clothes", "Cosmetics", "Grocery", "Toys" };
        // Five slots: the four stall triggers, then the checkout at index 4.
        GameObject[] triggers = new GameObject[5];
        GameObject[] pickers = new GameObject[4];
        for (int s = 0; s < 4; s++)
        {
            // Only the clothes stall's trigger (s = 0) starts active.
            triggers[s] = Trigger(names[s] + "Stall", mall, s == 0);
            triggers[s].AddComponent<MeshRenderer>();
            pickers[s] = Make(names[s] + "2D", mall, false);
            picker.PurchasingItems[2 * s + 1] = Make(names[s] + "Item1", pickers[s]);
            picker.PurchasingItems[2 * s + 2] = Make(names[s] + "Item2", pickers[s]);
        }
        triggers[4] = Trigger("Checkout", mall, false);
        // Each stall is a different class with no shared type, so the loop below sets their fields
        // by name through reflection.
        stalls = new MonoBehaviour[]
        {
            triggers[0].AddComponent<Shopping3dClothes>(), triggers[1].AddComponent<Shopping3dCosmetics>(),
            triggers[2].AddComponent<Shopping3dGrocery>(), triggers[3].AddComponent<Shopping3dToys>()
        };
        for (int s = 0; s < 4; s++)
        {
            // The stalls' fields share their names but for the picker's, as the inspector lists them.
            Set(stalls[s], names[s] + "2D", pickers[s]);
            Set(stalls[s], "item1", picker.PurchasingItems[2 * s + 1]);
            Set(stalls[s], "item2", picker.PurchasingItems[2 * s + 2]);
            Set(stalls[s], "ShoppingScroll", scroll);
            Set(stalls[s], "BucketSet", bucketSet);
            Set(stalls[s], "FP", fp);
            // This chains clothes to cosmetics, grocery, toys and last the checkout, triggers[4].
            Set(stalls[s], "NextTrigger", triggers[s + 1]);
        }
    }

    static void Set(object component, string field, object value)
    {
        // GetField(string) finds only public instance fields. A name with no such field returns
        // null, and SetValue then throws NullReferenceException while the scene is built.
        component.GetType().GetField(field).SetValue(component, value);
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        // Activity is set before parenting; a null parent leaves the object at the top of the
        // hierarchy.
        go.SetActive(active);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        // A null name adds the component to parent itself; otherwise it goes on a new child of
        // that name, so Add<Text>(panel, "Equation") gives panel a child Equation holding the
        // Text.
        return (name == null ? parent : Make(name, parent, active)).AddComponent<T>();
    }

    static GameObject Trigger(string name, GameObject parent, bool active = true)
    {
        GameObject go = Make(name, parent, active);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static GameObject Person(string name, GameObject parent, string tag, bool active = false)
    {
        GameObject go = Make(name, parent, active);
        go.tag = tag;
        go.AddComponent<BoxCollider>();
        go.AddComponent<Rigidbody>();
        // Only inactive Player-tagged objects get the controller: the four family members, not the
        // car, which is created active.
        if (tag == "Player" && !active) go.AddComponent<Invector.CharacterController.vThirdPersonController>();
        return go;
    }

    static GameObject Cutscene(string name, GameObject parent, int shots)
    {
        GameObject go = Make(name, parent, false);
        for (int i = 0; i < shots; i++) Make(name + "Shot" + i, go, false);
        return go;
    }

    static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        // Only the name is set; Asset<Texture>("CivilPants") is an empty texture named CivilPants.
        return new T { name = name };
    }
}
