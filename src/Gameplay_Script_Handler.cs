using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;


/// <summary>
/// Scene-level controller that UI buttons and other scripts call into. Most methods read or write
/// the player rigs, cameras and dialogs assigned in the inspector, so those must all be set for the
/// level being played.
/// </summary>
public class Gameplay_Script_Handler : MonoBehaviour {

	/// <summary>
	/// Assigned to this in Awake. If a scene held more than one instance, it would point to
	/// whichever ran Awake last.
	/// </summary>
	public static Gameplay_Script_Handler gsh;

    [Header("### Objective Screens and Objective Text ###")]
    public GameObject objective_dailoug;
    public GameObject small_dailoug;
    public GameObject secObjective_dailoug;
    /// <summary>
    /// Indexed by selectedLevel_Prefs - 1 in initializeObjective_Text, so entry 0 holds the text
    /// for level 1.
    /// </summary>
    public string[] objectiveText;
    /// <summary>
    /// Indexed by the numbers taskHandler passes to openSecondaryObjective, which run from 0 to 22
    /// across task groups 1 to 9. For all of them to be reachable, it needs at least 23 entries.
    /// </summary>
    public string[] secObjective;
    public string[] smallobjtext;

    [Header("### Assign Gameplay Button ###")]
    public GameObject gp_1;
    public GameObject gp_2;
    public GameObject gp_3;

    public GameObject gp4;

    [Header("### Loading Screen ###")]
    public GameObject loadingScreenObject;

    [Header("### Level Paused Dialoug ###")]
    public GameObject pause_dailoug;

    [Header("### Level Failed Dialoug ###")]
    public GameObject level_fail;

    [Header("### Level Complete Dialoug ###")]
    public GameObject level_complete;

    [Header("### Total Levels in Scene ###")]
    [Header("-- No need to assign levels here automatically assigned on runtime --")]
    [SerializeField]public GameObject[] totalLevels;
    public GameObject totalLevels_Parent;

    public GameObject DoorOpenBtn;

    public GameObject[] Door;
    public GameObject sofa, tablechair, bed;

    [Header("### Other Gameplay Variables ###")]
    public bool level_complete_or_fail_event = false;
    /// <summary>
    /// Makes showAds request an interstitial at most once per component lifetime.
    /// </summary>
    public bool displayAdsOnce = false;
    /// <summary>
    /// Inspector test switch. Update clears it and starts the complete flow with a 1 s delay.
    /// </summary>
    public bool level_complete_test = false;
    /// <summary>
    /// Inspector test switch. Update clears it and runs the fail flow at once.
    /// </summary>
    public bool level_fail_test = false;
    /// <summary>
    /// True between sprayWater_ON and sprayWater_OFF. While it is true, Update turns the hose model
    /// toward the water targets every frame.
    /// </summary>
    public bool sprayingWater = false;
    public GameObject rate_us_dialoug;
    public int selectedLevel_Prefs;
    public int unlockedLevel_Prefs;
    /// <summary>
    /// Shared counter that taskHandler raises on every call with a group number from 1 to 9. It is
    /// not reset per group, so mixing groups within one scene shifts which text each call shows.
    /// </summary>
    public int levelTasks = 0;
    /// <summary>
    /// Update always aims at element 0; in level 7 it also aims at element 1, so level 7 needs two
    /// entries.
    /// </summary>
    public GameObject[] Water;
    public GameObject[] Moving_Obj;
    /// <summary>
    /// Overlay whose Animator has a bool parameter named fadeToBlack, which both fade coroutines
    /// set.
    /// </summary>
    public GameObject fadeToBlack;
    public GameObject thirdPersonControl;
    public GameObject thirdPersonPlayerCam;
    public GameObject vehicleCam;
    public GameObject vehicleControl;
    public GameObject vehicleArrow;
    public GameObject helicopterModel;
    public GameObject helicopterControls;
    public GameObject helicopterCam;
    public GameObject helicopterDestination;
    public GameObject thirdPersonPlayer_Mother;
    public GameObject thirdPersonPlayer_father;
    public GameObject thirdPersonPlayer_Son;
    public GameObject thirdPersonPlayer_Daughter;
    public GameObject thirdPersonPlayer_Maid;
    public GameObject baby_cam;
    public GameObject playerCar;
    public GameObject ModelCar;

    public GameObject TP_Dog_control;
    public GameObject Dog_cam;
    
    public GameObject Bicycle_control;
    public GameObject bicycle_cam;
    public GameObject bicycle_canvas;
    public GameObject playerFireTruck;
    public GameObject playerCarEnter;
    public GameObject playerTruckEnter;

    public GameObject fireFighterClothes;
    public GameObject civilClothes;
    public GameObject timerBg;

    public GameObject hoseInHand_Person;
    public GameObject sprayWater;
    public GameObject vaccumbutton;
    public GameObject cameracutscene1;
    public GameObject Cutscene2;
    public GameObject Cutscene3;
    public GameObject cutscene5;
    public GameObject cutscene6;
    public GameObject Cutscene7;
    public GameObject Cutscene8;
    public GameObject Cutscene9;
    public GameObject Cutscene_new;
    public GameObject neighbour;
    public GameObject level_complete_trigger;
    public GameObject kid_son;

    public Texture civilClothes_tex;
    public Texture firefighterClothes_tex;
    public Material pantsMaterial;


    /// <summary>
    /// Plain wrapper around the private option field; it adds no logic.
    /// </summary>
    public int options_count {
        get { return option; }
        set { option = value; }
    }
    public GameObject joystick;
    public Image imageParent;
    public Image imageFiller;
	public GameObject ActionButton;
    public GameObject carcam;

    /// <summary>
    /// Progress bar shown by the spray, vacuum and guitar actions. Guitar_Off also puts its value
    /// back to 0.1.
    /// </summary>
    public Slider taskslider;
    public Slider fireSlider;

    public GameObject[] fireInLevels;
    int option;


    private void Awake () {
        gsh = this;
        // The array is sized from the parent's child count at this moment, so level roots added
        // later are not included.
        totalLevels = new GameObject[totalLevels_Parent.transform.childCount];
        for (int i = 0; i < totalLevels_Parent.transform.childCount; i++)
        {
            totalLevels[i] = totalLevels_Parent.transform.GetChild(i).gameObject;
        }


        if (SoundManager_Script._instance != null) {
            SoundManager_Script._instance.playMusic_Sound (SoundManager_Script._instance.gpSound);
            SoundManager_Script._instance.gameObject.GetComponent<AudioListener> ().enabled = true;
        }
        Debug.Log ("Hide Banner and Log Screen Event Call Sent");
        // Both keys default to 1 when they have never been written, so a first run plays level 1
        // with level 1 unlocked.
        selectedLevel_Prefs = PlayerPrefs.GetInt ("Selected_level", 1);
        CustomAnalytics.logLevelStarted("User started playing : ", selectedLevel_Prefs.ToString());
        
        ConsoliDLL.ConsoliGSSUtills.hideBanner ();
        unlockedLevel_Prefs = PlayerPrefs.GetInt ("unlockLevel", 1);
        // Pause and level end set timeScale near zero. timeScale is global and carries over scene
        // loads, so it is put back to normal here.
        Time.timeScale = 1;
        PlayerPrefs.SetInt ("ChartBoastPart", 1);
        // Only the selected level root is switched on; the other roots are left as they are in the
        // scene.
        if (selectedLevel_Prefs <= totalLevels.Length) {
            loadNextLevel (selectedLevel_Prefs);
        }
        // The task container is child 5 of the level root. Only task 0 is turned on here;
        // setNextGameTask later turns each task off and the next one on.
        gameTaskNo = 0;
        gameTasks = totalLevels[selectedLevel_Prefs].transform.GetChild(5).gameObject;
        gameTasks.transform.GetChild(gameTaskNo).gameObject.SetActive(true);
        // After the 2 s loading screen, this coroutine opens the objective dialog, whose OK button
        // starts the level intro.
        StartCoroutine (loadScreenDisplay ());
    }

    /// <summary>
    /// Only activates the level root at levelNumber; no scene is loaded and no other state changes.
    /// </summary>
    void loadNextLevel (int levelNumber){
        totalLevels[levelNumber].SetActive (true);
    }
    /// <summary>
    /// Static, so the value survives a scene reload. Ok_dailoug_pressed sets it back to 0 for every
    /// level.
    /// </summary>
    public static int CutSceneNo = 0;
    /// <summary>
    /// Shows child number CutSceneNo of the level root's child 6. After 1.5 s of scaled time,
    /// turnCutSceneOff hides it and adds one to CutSceneNo. Successive calls therefore step through
    /// child 6's children in order: with CutSceneNo 0, the first call shows child 0 and the next
    /// shows child 1.
    /// </summary>
    public void TurnCutScene()
    {
        Debug.Log("into the TurnCutScene");
        CutScene = totalLevels[selectedLevel_Prefs].transform.GetChild(6).transform.GetChild(CutSceneNo).gameObject;
        CutScene.SetActive(true);
        Invoke("turnCutSceneOff",1.5f);

    }public void TurnCutScene(float time)
    {
        Debug.Log("into the TurnCutScene");
        CutScene = totalLevels[selectedLevel_Prefs].transform.GetChild(6).transform.GetChild(CutSceneNo).gameObject;
        CutScene.SetActive(true);
        Invoke("turnCutSceneOff", time);
    }
    /// <summary>
    /// Holds only the most recently shown cutscene. turnCutSceneOff hides whatever it holds when
    /// the Invoke fires.
    /// </summary>
    GameObject CutScene;
    
    void turnCutSceneOff()
    {
        CutScene.SetActive(false);
        CutSceneNo++;
    }
    /// <summary>
    /// Stunt buttons. The BunnyHop button is hidden while a hop is being checked and shown again
    /// afterwards.
    /// </summary>
    [System.Serializable]
	public class Stunts{
		public GameObject Flip360;
		public GameObject Flip180;
		public GameObject BunnyHop;
	}
	/// <summary>
	/// Counted by the Check*Finish coroutines each time a stunt ends without hub.crashed being set.
	/// </summary>
	[HideInInspector] public int Flip360Count = 0;
	[HideInInspector] public int Flip180Count = 0;
	[HideInInspector] public int BunnyHopCount = 0;

    [SerializeField] public Stunts stunts;
	public controlHub hub;

    /// <summary>
    /// Level 1 intro. It hides the joystick image and turns off its raycasts, so the stick can't be
    /// touched during the shots. It then steps through Cut_scene_cams 0 to 5, holding each for 6,
    /// 4, 4, 5, 5 and 5 s, about 29 s in all, so the array needs at least six cameras. At the end
    /// it starts delayedCutscene1 to place the father and gives the joystick back.
    /// </summary>
    IEnumerator Start_cutscene()
    {
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = false;
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = false;
        Cutscene3.SetActive(true);
        Cut_scene_cams[0].SetActive(true);
        yield return new WaitForSeconds(6);
        // The fade runs as its own coroutine. This method does not wait for it, so the camera
        // switch below happens in the same frame the fade starts.
        StartCoroutine(FadeToBlack(1));

        Cut_scene_cams[0].SetActive(false);
        Cut_scene_cams[1].SetActive(true);
        yield return new WaitForSeconds(4);
        StartCoroutine(FadeToBlack(1));

        Cut_scene_cams[1].SetActive(false);
        Cut_scene_cams[2].SetActive(true);
        yield return new WaitForSeconds(4);
        StartCoroutine(FadeToBlack(1));

        Cut_scene_cams[2].SetActive(false);
        Cut_scene_cams[3].SetActive(true);
        yield return new WaitForSeconds(5);
        StartCoroutine(FadeToBlack(1));

        Cut_scene_cams[3].SetActive(false);
        Cut_scene_cams[4].SetActive(true);
        yield return new WaitForSeconds(5);
        StartCoroutine(FadeToBlack(1));

        Cut_scene_cams[4].SetActive(false);
        Cut_scene_cams[5].SetActive(true);
        yield return new WaitForSeconds(5);
        StartCoroutine(FadeToBlack(1));
        StartCoroutine(delayedCutscene1());
        Cut_scene_cams[5].SetActive(false);
		thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = true;
		thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = true;
		Cutscene3.SetActive(false);
    }

    IEnumerator previousdelayedCutscene1()
    {
        yield return new WaitForSeconds(0.3f);
        thirdPersonPlayer_Mother.SetActive(true);
        thirdPersonPlayerCam.SetActive(true);
        thirdPersonPlayer_Mother.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild (1).position;
        thirdPersonPlayer_Mother.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
        loadThirdPersonControls();
        cameracutscene1.SetActive(false);
    }
    IEnumerator DelyedSurprise()
    {
        yield return new WaitForSeconds(0.31f);
        thirdPersonPlayer_father.transform.position = playerCarEnter.transform.position;
        thirdPersonPlayer_father.transform.rotation = playerCarEnter.transform.rotation;
        thirdPersonPlayer_father.SetActive(true);
        loadThirdPersonControls();
        thirdPersonPlayerCam.SetActive(true);
        vehicleCam.SetActive(false);
    }

    /// <summary>
    /// Used by the level 1 intro and by level 7. After 0.1 s it puts the father at child 1 of the
    /// current task, then turns him on together with the level's people group. PersonsInLevel must
    /// already be set, which Ok_dailoug_pressed does before starting any intro.
    /// </summary>
    IEnumerator delayedCutscene1()
    {
        yield return new WaitForSeconds(.1f);
       
        thirdPersonPlayer_father.transform.position = gameTasks.transform.GetChild(gameTaskNo).transform.GetChild(1).position;
        thirdPersonPlayer_father.SetActive(true);
        PersonsInLevel.SetActive(true);
        loadThirdPersonControls();
    }
    /// <summary>
    /// Used by levels 2, 6 and 8. It spawns the father at child 1 of the level root rather than at
    /// a task point.
    /// </summary>
    IEnumerator delayedCutscene2()
    {
        yield return new WaitForSeconds(0.3f);
        thirdPersonPlayer_father.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
        thirdPersonPlayer_father.SetActive(true);
        loadThirdPersonControls();
        PersonsInLevel.SetActive(true);

    }
    /// <summary>
    /// Points the vehicle guide arrow at target through its LookAtTargetController.
    /// </summary>
    void setVehicleArrowDestination(Transform target)
    {
        vehicleArrow.GetComponent<LookAtTargetController>().Target = target;
    }
    /// <summary>
    /// Level 3 intro. It places the mother at child 0 of the current task and, unlike the father
    /// intros, does not turn on PersonsInLevel.
    /// </summary>
    IEnumerator delayedCutscene3()
    {
        yield return new WaitForSeconds(0.3f);
        thirdPersonPlayer_Mother.transform.position = gameTasks.transform.GetChild(gameTaskNo).transform.GetChild(0).position;
        thirdPersonPlayer_Mother.SetActive(true);
        loadThirdPersonControls();
    }
    /// <summary>
    /// Level 4 intro. The father starts at child 1 of the current task, the same as the level 7
    /// path.
    /// </summary>
    IEnumerator delayedCutscene4()
    {
        yield return new WaitForSeconds(0.3f);
        thirdPersonPlayer_father.transform.position = gameTasks.transform.GetChild(gameTaskNo).transform.GetChild(1).position;
        thirdPersonPlayer_father.SetActive(true);
        loadThirdPersonControls();
        PersonsInLevel.SetActive(true);
    }
    /// <summary>
    /// Intro for levels 5 and 9. The father goes to child 2 of the current task and the helicopter
    /// model to child 1, copying that child's rotation. It skips loadThirdPersonControls because
    /// Ok_dailoug_pressed has already called it.
    /// </summary>
    IEnumerator delayedCutscene5()
    {
        yield return new WaitForSeconds(0.3f);
        thirdPersonPlayer_father.transform.position = gameTasks.transform.GetChild(gameTaskNo).transform.GetChild(2).position;
        thirdPersonPlayer_father.SetActive(true);

        thirdPersonPlayerCam.SetActive(true);

        helicopterModel.transform.position = gameTasks.transform.GetChild(gameTaskNo).transform.GetChild(1).position;
        helicopterModel.transform.rotation = gameTasks.transform.GetChild(gameTaskNo).transform.GetChild(1).rotation;
        helicopterModel.SetActive(true);

        

        PersonsInLevel.SetActive(true);
    }
    IEnumerator delayedCutscene6()
    {
        yield return new WaitForSeconds(0.3f);
        thirdPersonPlayer_father.transform.position = gameTasks.transform.GetChild(gameTaskNo).transform.GetChild(1).position;
        thirdPersonPlayer_father.SetActive(true);
        loadThirdPersonControls();
        PersonsInLevel.SetActive(true);
    }
    IEnumerator delayedCutscene7()
    {
        thirdPersonPlayer_Maid.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).transform.position;
        thirdPersonPlayer_Maid.SetActive(true);
        yield return new WaitForSeconds(0.3f);
    }
    IEnumerator delayedCutscene8()
    {
        Cutscene8.SetActive(true);
        Cutscene8.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        Cutscene8.transform.GetChild(0).gameObject.SetActive(false);
        Cutscene8.SetActive(false);

        loadThirdPersonControls();
        thirdPersonPlayer_Mother.SetActive(true);
        thirdPersonPlayerCam.SetActive(true);
        thirdPersonPlayer_Mother.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
        thirdPersonPlayer_Mother.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
       
    }
    IEnumerator delayedCutscene9()
    {
        Cutscene9.SetActive(true);
        Cutscene9.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        Cutscene9.transform.GetChild(0).gameObject.SetActive(false);
        Cutscene9.SetActive(false);

        loadThirdPersonControls();
        thirdPersonPlayer_Daughter.SetActive(true);
        baby_cam.SetActive(true);
        thirdPersonPlayer_Daughter.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
        thirdPersonPlayer_Daughter.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;

    }
    IEnumerator delayedCutscene_new()
    {
        Cutscene_new.SetActive(true);
        Cutscene_new.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(4);
        Cutscene_new.transform.GetChild(0).gameObject.SetActive(false);
        Cutscene_new.SetActive(false);

        loadThirdPersonControls();
        thirdPersonPlayer_Mother.SetActive(true);
        thirdPersonPlayerCam.SetActive(true);
        thirdPersonPlayer_Mother.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
        thirdPersonPlayer_Mother.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;
        playerCar.SetActive(true);
        playerCar.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(0).position;
        playerCar.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(0).rotation;

    }
    IEnumerator delay_kids_arrival()
    {
        cutscene_kids_arrival.SetActive(true);
        cutscene_kids_arrival.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(4);
        cutscene_kids_arrival.transform.GetChild(0).gameObject.SetActive(false);
        cutscene_kids_arrival.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(4);
        cutscene_kids_arrival.transform.GetChild(1).gameObject.SetActive(false);
        cutscene_kids_arrival.SetActive(false);

        StartCoroutine(initFadeToBlack(0.3f));
        openSecondaryObjective(3);

    }

    IEnumerator Birthday()
    {
        

        StartCoroutine(initFadeToBlack(0.5f));
        
        birthday_cutscene.SetActive(true);
        birthday_cutscene.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(4);
        birthday_cutscene.transform.GetChild(0).gameObject.SetActive(false);
        birthday_cutscene.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(4);
        birthday_cutscene.transform.GetChild(1).gameObject.SetActive(false);
        birthday_cutscene.SetActive(false);
        StartCoroutine(initFadeToBlack(0.3f));
        
        loadThirdPersonControls();
        thirdPersonPlayer_Mother.SetActive(true);
        thirdPersonPlayerCam.SetActive(true);
        thirdPersonPlayer_Mother.transform.position = totalLevels[selectedLevel_Prefs].transform.GetChild(1).position;
        thirdPersonPlayer_Mother.transform.rotation = totalLevels[selectedLevel_Prefs].transform.GetChild(1).rotation;

    }


    /// <summary>
    /// Maps a task group and the running levelTasks count to a secObjective index. Group 1 uses 0
    /// to 3, group 2 uses 4 and 5, group 3 uses 6 to 9, group 4 uses 10 to 12, group 5 uses 13 and
    /// 14, group 6 uses 15 and 16, group 7 uses 17 and 18, group 8 uses 19 and 20, and group 9 uses
    /// 21 and 22. For example, three calls of taskHandler(3) show 6, 7 and 8 in turn.
    /// </summary>
    public void taskHandler(int taskNum)
    {
        // The dialog is turned on even when no branch below matches. A call past a group's last
        // step therefore shows the dialog again with its previous text.
        secObjective_dailoug.SetActive(true);
        if (taskNum == 1)
        {
           if(levelTasks == 0)
            {
                openSecondaryObjective(0);
            }
            else if (levelTasks == 1)
            {
                // Makes the car kinematic so forces no longer move it. This method never turns it
                // back.
                playerCar.GetComponent<Rigidbody>().isKinematic = true;

                openSecondaryObjective(1);
            }
            else if (levelTasks == 2)
            {
                openSecondaryObjective(2);
               
            }
            else if (levelTasks == 3)
            {
                openSecondaryObjective(3);
              
            }
            // Raised after the text is chosen, whichever branch ran.
            levelTasks++;
        }
        if (taskNum == 2)
        {
           
            if (levelTasks == 0)
            {
                openSecondaryObjective(4);
            }
            if (levelTasks == 1)
            {
                openSecondaryObjective(5);
            }
            levelTasks++;
        }
        if (taskNum == 3)
        {
            if (levelTasks == 0)
            {
                openSecondaryObjective(6);
            }
            if (levelTasks == 1)
            {
                openSecondaryObjective(7);
            }
            if (levelTasks == 2)
            {
                openSecondaryObjective(8);
            }
            if (levelTasks == 3)
            {
                openSecondaryObjective(9);
            }
            levelTasks++;
        }
        if (taskNum == 4)
        {
            if (levelTasks == 0)
            {
                openSecondaryObjective(10);
            }
            if (levelTasks == 1)
            {
                openSecondaryObjective(11);
                playerCar.GetComponent<Rigidbody>().isKinematic = true;

            }
            if (levelTasks == 2)
            {
                openSecondaryObjective(12);
            }
            levelTasks++;
        }
        if (taskNum == 5)
        {
            if (levelTasks == 0)
            {
                openSecondaryObjective(13);
                // At the first step of group 5, play moves to the helicopter: its controls and
                // camera come on, the father and the people group are hidden, and the joystick
                // image is disabled. gsh is the instance Awake stored, so this acts on this
                // component.
                gsh.loadHelicopterControls();
                gsh.helicopterCam.SetActive(true);
                gsh.thirdPersonPlayer_father.SetActive(false);
                gsh.PersonsInLevel.SetActive(false);
                gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = false;
                gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = false;

            }
            if (levelTasks == 1)
            {
                openSecondaryObjective(14);
            }
            levelTasks++;
        }
        if (taskNum == 6)
        {
            if (levelTasks == 0)
            {
                openSecondaryObjective(15);
            }
            if (levelTasks == 1)
            {
                playerCar.GetComponent<Rigidbody>().isKinematic = true;

                openSecondaryObjective(16);
            }
            levelTasks++;
        }
        if (taskNum == 7)
        {
            if (levelTasks == 0)
            {
                openSecondaryObjective(17);
            }
            if (levelTasks == 1)
            {
                openSecondaryObjective(18);
            }
            levelTasks++;
        }
        if (taskNum == 8)
        {
            if (levelTasks == 0)
            {
                openSecondaryObjective(19);
            }
            if (levelTasks == 1)
            {
                openSecondaryObjective(20);
            }
            levelTasks++;
        }
        if (taskNum == 9)
        {
            if (levelTasks == 0)
            {
                openSecondaryObjective(21);
                // Same helicopter handover as group 5, at the first step of group 9.
                gsh.loadHelicopterControls();
                gsh.helicopterCam.SetActive(true);
                gsh.thirdPersonPlayer_father.SetActive(false);
                gsh.PersonsInLevel.SetActive(false);
                gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = false;
                gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = false;

            }
            if (levelTasks == 1)
            {
                openSecondaryObjective(22);
            }
            levelTasks++;
        }

    }
    /// <summary>
    /// Copies the father's pose onto the hose-holding model and shows it. It then plays the spray
    /// sound, shows the task slider and freezes movement. From here on, Update keeps the hose aimed
    /// at the water targets.
    /// </summary>
    public void sprayWater_ON()
    {
		sprayingWater = true;
		hoseInHand_Person.transform.position = thirdPersonPlayer_father.transform.position;
		hoseInHand_Person.transform.rotation = thirdPersonPlayer_father.transform.rotation;
        sprayWater.GetComponent<AudioSource>().Play();
        hoseInHand_Person.SetActive(true);
        taskslider.gameObject.SetActive(true);
        hideAllControls();
    }
    /// <summary>
    /// Same pattern as sprayWater_ON, using the vacuum model placed at the mother's pose. No
    /// per-frame aiming is involved.
    /// </summary>
    public void Vaccuum_On()
    {
        VaccumMan.transform.position = thirdPersonPlayer_Mother.transform.position;
        VaccumMan.transform.rotation = thirdPersonPlayer_Mother.transform.rotation;
        vaccumbutton.GetComponent<AudioSource>().Play();
        taskslider.gameObject.SetActive(true);
        VaccumMan.SetActive(true);
        hideAllControls();
    }
    /// <summary>
    /// Same pattern again, using the guitar model at the mother's pose and the guitar button's
    /// AudioSource.
    /// </summary>
    public void Guitar_On()
    {
        Guitar_Mom.transform.position = thirdPersonPlayer_Mother.transform.position;
        Guitar_Mom.transform.rotation = thirdPersonPlayer_Mother.transform.rotation;
        Guitar_button.GetComponent<AudioSource>().Play();
        taskslider.gameObject.SetActive(true);
        Guitar_Mom.SetActive(true);
        hideAllControls();
    }

    /// <summary>
    /// Controls come back only if the hose model was visible. A call while not spraying just clears
    /// the flag and stops any playing sound.
    /// </summary>
    public void sprayWater_OFF()
    {
        sprayingWater = false;
        if (sprayWater.GetComponent<AudioSource>().isPlaying)
        {
            sprayWater.GetComponent<AudioSource>().Stop();
        }
        if (hoseInHand_Person.activeSelf)
        {
            hoseInHand_Person.SetActive(false);
            loadThirdPersonControls();
            fireSlider.gameObject.SetActive(false);
        }
    }

    public void task_slider()
    {
        taskslider.gameObject.SetActive(true);
    }
    /// <summary>
    /// As with the spray, the controls and the slider are reset only when the vacuum model was
    /// active.
    /// </summary>
    public void Vaccum_Off()
    {
        if (vaccumbutton.GetComponent<AudioSource>().isPlaying)
        {
            vaccumbutton.GetComponent<AudioSource>().Stop();
        }
        if (VaccumMan.activeSelf)
        {
            VaccumMan.SetActive(false);
            loadThirdPersonControls();
            taskslider.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Also sets the slider back to 0.1, so the next guitar action starts from that value.
    /// </summary>
    public void Guitar_Off()
    {
        if (Guitar_button.GetComponent<AudioSource>().isPlaying)
        {
            Guitar_button.GetComponent<AudioSource>().Stop();
        }
        if (Guitar_Mom.activeSelf)
        {
            Guitar_Mom.SetActive(false);
            loadThirdPersonControls();
            taskslider.gameObject.SetActive(false);
            taskslider.value = 0.1f;
        }
    }
    
    public GameObject VaccumMan;
    public GameObject Guitar_Mom;
    public GameObject Guitar_button;
    public GameObject Baloons_cutscene;

    public GameObject cutscene_kids_arrival;
    public GameObject homework_panel, maths_panel;
    public GameObject birthday_cutscene;
    public GameObject training;
    public GameObject BikeButtons;
    public GameObject StuntsButtons;
    public GameObject Bike;
    public GameObject crying;
    /// <summary>
    /// The level complete trigger must be the last child of the level root.
    /// </summary>
    public void enableLevelCompleteTrigger()
    {
        totalLevels[selectedLevel_Prefs].transform.GetChild(totalLevels[selectedLevel_Prefs].transform.childCount-1).gameObject.SetActive(true);
    }
    /// <summary>
    /// Door is indexed by GameConstants.HouseNo, so it needs an element for every house number in
    /// use. Enabling the Animator lets its state machine play, and making the BoxCollider a trigger
    /// stops it from blocking the player.
    /// </summary>
    public void DoorOpenBtnPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        Door[GameConstants.HouseNo].transform.GetComponent<Animator>().enabled = true;
        Door[GameConstants.HouseNo].transform.GetComponent<BoxCollider>().isTrigger = true;

        DoorOpenBtn.SetActive(false);

    }
    /// <summary>
    /// Both clothes handlers change the texture on the material object itself, so every renderer
    /// that shares pantsMaterial shows the change.
    /// </summary>
    public void civilClothesHandler()
    {
        civilClothes.SetActive(true);
        fireFighterClothes.SetActive(false);
        pantsMaterial.mainTexture = civilClothes_tex;
    }
    public void fireFighterClothesHandler()
    {
        civilClothes.SetActive(false);
        fireFighterClothes.SetActive(true);
        pantsMaterial.mainTexture = firefighterClothes_tex;
    }
    /// <summary>
    /// Two-stage coroutine chosen by animSpeed. Stage 1 shows the overlay, waits 1 s and starts
    /// stage -1. Stage -1 sets the Animator bool and hides the overlay 1 s later. A call with 1
    /// therefore lasts about 2 s of scaled time, and any value other than 1 or -1 does nothing.
    /// </summary>
    public IEnumerator FadeToBlack(float animSpeed)
    {
        if (animSpeed == 1)
        {
            fadeToBlack.SetActive(true);
            Debug.Log("FadingSceenBlack");
            yield return new WaitForSeconds(1);
            StartCoroutine(FadeToBlack(-1));
        }
        else if (animSpeed == -1)
        {
            fadeToBlack.GetComponent<Animator>().SetBool("fadeToBlack", true);
            yield return new WaitForSeconds(1);
            Debug.Log("turningBlackOff");
            fadeToBlack.SetActive(false);
        }
    }
    /// <summary>
    /// Same two stages as FadeToBlack, but stage -1 also calls setNextGameTask. So
    /// initFadeToBlack(1) moves to the next task about 1 s in, while the overlay is still up.
    /// </summary>
    public IEnumerator initFadeToBlack(float animSpeed)
    {
        if (animSpeed == 1)
        {
            fadeToBlack.SetActive(true);
            Debug.Log("FadingSceenBlack");
            yield return new WaitForSeconds(1);
            StartCoroutine(initFadeToBlack(-1));
        }
        else if (animSpeed == -1)
        {
            fadeToBlack.GetComponent<Animator>().SetBool("fadeToBlack", true);
            setNextGameTask();
            yield return new WaitForSeconds(1);
            Debug.Log("turningBlackOff");
            fadeToBlack.SetActive(false);
        }
    }
    /// <summary>
    /// Freezes joystick movement and hides gp_3; the joystick image stays visible.
    /// </summary>
    public void hideAllControls()
    {
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = true;
        gp_3.SetActive(false);
    }
    public void showAllControls()
    {
        // The null check lets this run when no third-person rig is assigned; gp_3 is still shown.
        if (thirdPersonControl)
            thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
        gp_3.SetActive(true);
    }
    /// <summary>
    /// Disables the joystick's image and raycasts and freezes movement, then turns on the vehicle
    /// controls and camera. Nothing here changes the third-person camera.
    /// </summary>
    public void loadCarControls()
    {
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = false;
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = false;
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = true;
        vehicleControl.SetActive(true);
        vehicleCam.SetActive(true);
    }
    /// <summary>
    /// Gives input back to the joystick and turns off the vehicle controls. The vehicle camera, the
    /// helicopter controls and the helicopter camera are left as they are.
    /// </summary>
    public void loadThirdPersonControls()
    {
		thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = true;
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = true;
		thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
        vehicleControl.SetActive(false);
        thirdPersonPlayerCam.SetActive(true);
    }
    /// <summary>
    /// Switches fully to the helicopter: its controls and camera come on, the joystick is disabled,
    /// and the vehicle controls, vehicle camera and third-person camera are turned off.
    /// </summary>
    public void loadHelicopterControls()
    {
        helicopterControls.SetActive(true);
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = false;
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = false;
        thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = true;
        vehicleControl.SetActive(false);
        helicopterCam.SetActive(true);
        thirdPersonPlayerCam.SetActive(false);
        vehicleCam.SetActive(false);
    }
    /// <summary>
    /// Awake has just set timeScale to 1, so this 2 s wait runs at normal speed.
    /// </summary>
    IEnumerator loadScreenDisplay()
    {
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(2);
        loadingScreenObject.SetActive(false);
        initializeObjective_Text();
    }

    void initializeObjective_Text()
    {
        // The text field is found at objective_dailoug child 1, then that child's child 0; level 1
        // reads objectiveText[0].
        objective_text(objectiveText[selectedLevel_Prefs - 1], objective_dailoug.transform.GetChild(1).GetChild(0).GetComponent<Text>());
        objective_dailoug.SetActive(true);
        small_dailoug.SetActive(false);
    }
    private void Update()
    {
        // On Android the Unity Escape key also fires for the back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pause_game_play();
        }
        if (level_complete_test)
        {
            level_complete_test = false;
            level_complete_dailoug(1);
        }
        if (level_fail_test)
        {
            level_fail_test = false;
            level_fail_dailoug();
        }
        if (sprayingWater)
        {
            hoseInHand_Person.transform.LookAt(Water[0].transform.position);
            if (selectedLevel_Prefs == 7) { 
            // Both LookAt calls run in the same frame, so in level 7 the second one wins and the
            // hose faces Water[1].
            hoseInHand_Person.transform.LookAt(Water[1].transform.position);
            }

        }
        
    }

    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Opens the store URL returned by the ad library and logs an analytics event.
        Application.OpenURL(ConsoliDLL.ConsoliAds.Instance.RateUsURL());
        CustomAnalytics.logDesignEvent ("User Rated from Gameplay");
    }

    public void hide_all_game_play_buttons()
    {
        gp_1.SetActive(false);
        gp_2.SetActive(false);
        gp_3.SetActive(false);
    }

    /// <summary>
    /// Called 2 s after the objective dialog is closed.
    /// </summary>
    public void show_all_game_play_buttons()
    {
        gp_1.SetActive(true);
        gp_2.SetActive(true);
        gp_3.SetActive(true);
    }

    void objective_text(string text, Text textfield)
    {
        // Clears the field first; StartTextAnimation then appends one character at a time.
        textfield.text = null;
        StartCoroutine(StartTextAnimation(text, textfield));
    }
    void smallobjective_text(string text)
    {
        small_dailoug.transform.GetChild(0).GetComponent<Text>().text = text;
    }
    void objective_textSec(int secObjectiveNo)
    {
        secObjective_dailoug.transform.GetChild(0).GetComponent<Text>().text = secObjective[secObjectiveNo];
    }
    /// <summary>
    /// Turns on the secondary dialog and writes secObjective[secObjectiveNo] into its child 0 Text.
    /// </summary>
    public void openSecondaryObjective(int secObjectiveNo)
    {
        secObjective_dailoug.SetActive(true);
        objective_textSec(secObjectiveNo);
    }
    /// <summary>
    /// Index of the active child under gameTasks. Awake sets it to 0, and setNextGameTask raises it
    /// by one per call.
    /// </summary>
    public int gameTaskNo = 0;
    public GameObject gameTasks;
    /// <summary>
    /// Appends one character every 0.08 s of scaled time, so a 50-character objective takes 4 s to
    /// appear.
    /// </summary>
    IEnumerator StartTextAnimation(string text, Text textfield)
    {
        for (int i = 0; i < text.Length; i++)
        {
            textfield.text = textfield.text + text[i];
            yield return new WaitForSeconds(0.08f);
        }
    }
    public GameObject Enviornment_City, Enviornment_MansionBuilding, Enviornment_MansionDinningRoom, Enviornment_Club;
    public GameObject Yacht;
    public GameObject Gameplay_btns;
    /// <summary>
    /// Cameras for the level 1 intro, used in order from index 0 to 5.
    /// </summary>
    public GameObject[] Cut_scene_cams;

    /// <summary>
    /// Hides the current task, raises gameTaskNo and shows the next one, so each call needs a child
    /// at the new index under gameTasks. The per-level setup below depends on the new index. In
    /// levels 1, 2, 4, 6, 7 and 8, task 1 points the vehicle arrow at its child 0. In levels 1, 4
    /// and 7, task 2 puts the father at its child 1 and turns movement and the camera back on. In
    /// levels 5 and 9, task 2 puts the father at its child 2 and hides the helicopter model.
    /// </summary>
    public void setNextGameTask()
    {
        gameTasks.transform.GetChild(gameTaskNo).gameObject.SetActive(false);
        Debug.Log("gameTakNo" + gameTaskNo);
        gameTaskNo++;
        Debug.Log("gameTaskno" + gameTaskNo);
        gameTasks.transform.GetChild(gameTaskNo).gameObject.SetActive(true);

        if (selectedLevel_Prefs == 1)
        {
            if (gameTaskNo == 1)
            {
                setVehicleArrowDestination(gameTasks.transform.GetChild(gameTaskNo).transform.GetChild(0).transform);
            }
            else if (gameTaskNo == 2)
            {
                thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
                thirdPersonPlayer_father.transform.position = gameTasks.transform.GetChild(gameTaskNo).gameObject.transform.GetChild(1).gameObject.transform.position;
                thirdPersonPlayerCam.SetActive(true);
            }

        }
        else if (selectedLevel_Prefs == 2)
        {
            if (gameTaskNo == 1)
            {
                setVehicleArrowDestination(gameTasks.transform.GetChild(gameTaskNo).transform.GetChild(0).transform);
            }
        }
        else if (selectedLevel_Prefs == 4)
        {
            if (gameTaskNo == 1)
            {
                setVehicleArrowDestination(gameTasks.transform.GetChild(gameTaskNo).transform.GetChild(0).transform);
            }
            else if (gameTaskNo == 2)
            {
                thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
                thirdPersonPlayer_father.transform.position = gameTasks.transform.GetChild(gameTaskNo).gameObject.transform.GetChild(1).gameObject.transform.position;
                thirdPersonPlayerCam.SetActive(true);
            }
        }
        else if (selectedLevel_Prefs == 5 || selectedLevel_Prefs == 9)
        {
            if (gameTaskNo == 2)
            {
                thirdPersonPlayerCam.SetActive(true);
                thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
                thirdPersonPlayer_father.transform.position = gameTasks.transform.GetChild(gameTaskNo).gameObject.transform.GetChild(2).gameObject.transform.position;
                helicopterModel.SetActive(false);
            }
        }
        else if (selectedLevel_Prefs == 6)
        {
            if (gameTaskNo == 1)
            {
                setVehicleArrowDestination(gameTasks.transform.GetChild(gameTaskNo).transform.GetChild(0).transform);
            }
        }

        // This starts a separate if, not part of the chain above. Levels 7 and 8 match nothing in
        // that chain, so the result is the same.
        if(selectedLevel_Prefs == 7)
        {
            if (gameTaskNo == 1)
            {
                setVehicleArrowDestination(gameTasks.transform.GetChild(gameTaskNo).transform.GetChild(0).transform);
            }
            else if (gameTaskNo == 2)
            {
                thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
                thirdPersonPlayer_father.transform.position = gameTasks.transform.GetChild(gameTaskNo).gameObject.transform.GetChild(1).gameObject.transform.position;
                thirdPersonPlayerCam.SetActive(true);
            }
        }
        else if (selectedLevel_Prefs == 8)
        {
            if (gameTaskNo == 1)
            {
                setVehicleArrowDestination(gameTasks.transform.GetChild(gameTaskNo).transform.GetChild(0).transform);
            }
        }

    }

    public void Ok_dailoug_pressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        objective_dailoug.SetActive(false);
        // TimeScript is looked up on this same GameObject and must be there, or the call throws.
        GetComponent<TimeScript>().enabled = true;
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        
        // The gameplay buttons appear 2 s after the dialog closes.
        StartCoroutine(disable_game_play_buttons_on_start(2));
        loadThirdPersonControls();
        // The people group is taken from child 7 of the level root before any intro needs it.
        PersonsInLevel = totalLevels[selectedLevel_Prefs].transform.GetChild(7).gameObject;

        // Each level from 1 to 9 gets the city environment and an intro coroutine; level 4 skips
        // the environment switch. Any other level number gets only the common steps above.
        if (selectedLevel_Prefs == 1)
        {
            TurnEnviornmentNo(0);
            CutSceneNo = 0;
            StartCoroutine(Start_cutscene()); 
        }
        else if(selectedLevel_Prefs == 2)
        {
            TurnEnviornmentNo(0);
            CutSceneNo = 0;
            StartCoroutine(delayedCutscene2());
        }
        else if (selectedLevel_Prefs == 3)
        {
            TurnEnviornmentNo(0);
            CutSceneNo = 0;
            StartCoroutine(delayedCutscene3());
        }
        else if(selectedLevel_Prefs == 4)
        {
            CutSceneNo = 0;
            StartCoroutine(delayedCutscene4());
        }
        else if (selectedLevel_Prefs == 5)
        {
            TurnEnviornmentNo(0);
            CutSceneNo = 0;
            StartCoroutine(delayedCutscene5());
        }
        else if (selectedLevel_Prefs == 6)
        {
            TurnEnviornmentNo(0);
            CutSceneNo = 0;
            StartCoroutine(delayedCutscene2());
        }
        else if (selectedLevel_Prefs == 7)
        {
            TurnEnviornmentNo(0);
            CutSceneNo = 0;
            StartCoroutine(delayedCutscene1());
        }
        else if (selectedLevel_Prefs == 8)
        {
            TurnEnviornmentNo(0);
            CutSceneNo = 0;
            StartCoroutine(delayedCutscene2());
        }
        else if (selectedLevel_Prefs == 9)
        {
            TurnEnviornmentNo(0);
            CutSceneNo = 0;
            StartCoroutine(delayedCutscene5());
        }
    }
    /// <summary>
    /// Values 0 to 3 show exactly one environment and hide the other three; any other value hides
    /// all four.
    /// </summary>
    private void TurnEnviornmentNo(int enNO)
    {
        if (enNO == 0)
        {
            Enviornment_City.SetActive(true);
            Enviornment_MansionBuilding.SetActive(false);
            Enviornment_MansionDinningRoom.SetActive(false);
            Enviornment_Club.SetActive(false);
        }
        else if (enNO == 1)
        {
            Enviornment_City.SetActive(false);
            Enviornment_MansionBuilding.SetActive(true);
            Enviornment_MansionDinningRoom.SetActive(false);
            Enviornment_Club.SetActive(false);

        }
        else if (enNO == 2)
        {
            Enviornment_City.SetActive(false);
            Enviornment_MansionBuilding.SetActive(false);
            Enviornment_MansionDinningRoom.SetActive(true);
            Enviornment_Club.SetActive(false);
        }
        else if (enNO == 3)
        {
            Enviornment_City.SetActive(false);
            Enviornment_MansionBuilding.SetActive(false);
            Enviornment_MansionDinningRoom.SetActive(false);
            Enviornment_Club.SetActive(true);
        }
        else
        {
            Enviornment_City.SetActive(false);
            Enviornment_MansionBuilding.SetActive(false);
            Enviornment_MansionDinningRoom.SetActive(false);
            Enviornment_Club.SetActive(false);

        }
    }
    /// <summary>
    /// Closes the secondary objective dialog that openSecondaryObjective opened.
    /// </summary>
    public void Ok_dailoug_pressedSec()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        secObjective_dailoug.SetActive(false);
      
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        
    }

    /// <summary>
    /// After disable_time seconds of scaled time, shows all three gameplay buttons.
    /// </summary>
    IEnumerator disable_game_play_buttons_on_start(float disable_time)
    {
        yield return new WaitForSeconds(disable_time);
        show_all_game_play_buttons();
    }

    public void pause_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Stop();
        }
        // Movement is frozen only when the third-person camera is active in the hierarchy, so
        // vehicle or helicopter play is not touched.
        if (thirdPersonPlayerCam.activeInHierarchy)
        {
            gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = true;
        }
        // Started by name because StopCoroutine with a string only stops coroutines started with
        // that same string. resume_game_play relies on this.
        StartCoroutine("delayedTimeScaler_Pause");
        pause_dailoug.SetActive(true);
    }

    /// <summary>
    /// After 0.5 s, sets timeScale to a tiny positive value instead of 0, then requests the pause
    /// interstitial with id 3. At that scale, a 1 s scaled wait would take about ten million real
    /// seconds, so scaled coroutines effectively stop.
    /// </summary>
    IEnumerator delayedTimeScaler_Pause()
    {
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 0.0000001f;
        Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
        ConsoliDLL.ConsoliGSSUtills.showAd(3);
    }

    public void resume_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Resume();
        }
        // Mirrors pause_game_play: movement is unfrozen only if the third-person camera is active.
        if (thirdPersonPlayerCam.activeInHierarchy)
        {
            gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
        }
        // A resume within the 0.5 s wait stops the pending freeze.
        StopCoroutine("delayedTimeScaler_Pause");
        Time.timeScale = 1;
        pause_dailoug.SetActive(false);

    }

    /// <summary>
    /// Unfreezes the joystick and restores timeScale before reloading the current scene, because
    /// timeScale carries over the load.
    /// </summary>
    public void restart_game_play()
    {
		thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Same reset as restart, but loads build index 0.
    /// </summary>
    public void home()
    {
		thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
		if (SoundManager_Script._instance != null) {
			SoundManager_Script._instance.buttonClickSound ();
		}
		Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Used on the first completion of level 3: hides the rate dialog and shows the level complete
    /// dialog.
    /// </summary>
    public void not_now_rate()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        rate_us_dialoug.SetActive(false);
        level_complete.SetActive(true);
    }

    public void level_fail_dailoug()
    {
        // Runs once per scene; after any fail or completion has been recorded, later calls do
        // nothing.
        if (!level_complete_or_fail_event) {
            CustomAnalytics.logLevelFailed ("User Failed LevelNo : ", selectedLevel_Prefs.ToString ());
            level_complete_or_fail_event = true;

            if (SoundManager_Script._instance != null) {
                SoundManager_Script._instance.gp_Sound_Stop ();
                SoundManager_Script._instance.levelFail_Or_CompleteSound (SoundManager_Script._instance.levelFail);
            }
            Handheld.Vibrate ();

            level_fail.SetActive (true);
            // The level root is turned off at once, which also stops its child tasks and triggers.
            totalLevels[selectedLevel_Prefs].SetActive (false);

            if (SoundManager_Script._instance != null) {
                SoundManager_Script._instance.gameObject.GetComponent<AudioListener> ().enabled = false;
            }
            // After 1 s the game is frozen and the interstitial is requested.
            StartCoroutine (delayedTimeScaler_CompleteFail ());
        }
    }

    /// <summary>
    /// The complete flow waits delay seconds of scaled time before checking the shared flag.
    /// </summary>
    public void level_complete_dailoug(float delay)
    {
        
        StartCoroutine(CompleteLevel(delay));
    }

    /// <summary>
    /// The flag is checked after the delay, so a fail recorded during the wait wins and this
    /// completion does nothing.
    /// </summary>
    IEnumerator CompleteLevel(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;
            
            CustomAnalytics.logLevelCompleted("User Completed LevelNo : ", selectedLevel_Prefs.ToString());
        // Unlocks the next level only when the level just finished is the highest unlocked one.
        // For example, with unlockLevel 4, replaying level 2 leaves it at 4, and finishing level 4
        // raises it to 5.
        if (PlayerPrefs.GetInt("Selected_level", 1) == PlayerPrefs.GetInt("unlockLevel", 1))
        {
            PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 1) + 1);
            unlockedLevel_Prefs = PlayerPrefs.GetInt("unlockLevel", 1);
        }

        Handheld.Vibrate();
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.gp_Sound_Stop();
            SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);
        }

        // On the first completion of level 3 the rate-us dialog is shown, and not_now_rate then
        // shows the complete dialog. On every other completion the complete dialog is shown.
        if (PlayerPrefs.GetInt("Selected_level", 1) == 3 && PlayerPrefs.GetInt("rateDialoug_show") != 1)
        {
            PlayerPrefs.SetInt("rateDialoug_show", 1);
            rate_us_dialoug.SetActive(true);
        }
        else
        {
            rate_us_dialoug.SetActive(false);
            level_complete.SetActive(true);
        }
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.gameObject.GetComponent<AudioListener>().enabled = false;
        }
        // Turns off the level root and schedules the freeze and ad, the same as the fail path.
        totalLevels[selectedLevel_Prefs].SetActive(false);
        StartCoroutine(delayedTimeScaler_CompleteFail());
        }
            StopCoroutine(CompleteLevel(delay));
    }

    /// <summary>
    /// Shared by fail and complete: after 1 s, sets timeScale to a tiny value, then calls showAds.
    /// </summary>
    IEnumerator delayedTimeScaler_CompleteFail()
    {
        yield return new WaitForSeconds(1);
        Time.timeScale = 0.0000001f;
        showAds();
    }

    public void next_button_pressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound();
        }
        // Goes on only while the next index is inside totalLevels. With 10 level roots (indices 0
        // to 9), level 8 moves on to 9, and level 9 writes two PlayerPrefs keys and loads scene 0
        // because level 10 would need index 10.
        if ((selectedLevel_Prefs + 1) < totalLevels.Length)
        {
            // Raises the stored key rather than selectedLevel_Prefs and reloads this scene; Awake
            // then reads the new value.
            PlayerPrefs.SetInt("Selected_level", PlayerPrefs.GetInt("Selected_level", 1) + 1);
            selectedLevel_Prefs = PlayerPrefs.GetInt("Selected_level", 1);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        else
        {
            PlayerPrefs.SetString("Coming_From_GP", "Yes");
            PlayerPrefs.SetInt("ChartBoastPart", 0);
            SceneManager.LoadScene(0);
        }

    }
    #region OtherMethods

    /// <summary>
    /// Sets hub.Vertical once per call; the coroutine ends one frame later without changing it
    /// back.
    /// </summary>
    public void Accelerate(float val)
    {
        StartCoroutine(AccelerationDown(val));
    }

    IEnumerator AccelerationDown(float val)
    {
        // Positive input is divided by 1.112, so an input of 1 becomes about 0.899. Zero and
        // negative input pass through unchanged.
        if (val > 0)
        {
            hub.Vertical = val / 1.112f;
        }
        else
        {
            hub.Vertical = val;
        }
        yield return null;
    }

    bool brakePressed = false;

    /// <summary>
    /// Sets the rear brake on hub to val.
    /// </summary>
    public void Brake(bool val)
    {
        hub.rearBrakeOn = val;
        brakePressed = val;
    }

    public void Steer(float val)
    {
        hub.Horizontal = val;
    }

    /// <summary>
    /// No button is hidden for flips, so repeated presses start overlapping checks, and each one
    /// can add to the count.
    /// </summary>
    public void DoAFlip360()
    {
        StartCoroutine(CheckFlip360Finish());
    }

    public void DoAFlip180()
    {
        StartCoroutine(CheckFlip180Finish());
    }

    public void DoABunnyHop()
    {
        // The BunnyHop button stays hidden until CheckBunnyHopFinish shows it again.
        stunts.BunnyHop.SetActive(false);
        StartCoroutine(CheckBunnyHopFinish());
    }

    /// <summary>
    /// Waits 0.1 s, then waits frame by frame while hub.inStunt is true, then waits 0.5 s more. The
    /// hop is counted only if hub.crashed is false at that point. The button comes back either way.
    /// </summary>
    IEnumerator CheckBunnyHopFinish()
    {
        yield return new WaitForSeconds(0.1f);
        while (hub.inStunt)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        if (!hub.crashed)
        {
            BunnyHopCount++;
        }
        stunts.BunnyHop.SetActive(true);
    }

    /// <summary>
    /// Same timing as the bunny hop check, adding to Flip360Count; no button is hidden.
    /// </summary>
    IEnumerator CheckFlip360Finish()
    {
        yield return new WaitForSeconds(0.1f);
        while (hub.inStunt)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        if (!hub.crashed)
        {
            Flip360Count++;
        }
    }

    /// <summary>
    /// Same timing again, adding to Flip180Count.
    /// </summary>
    IEnumerator CheckFlip180Finish()
    {
        yield return new WaitForSeconds(0.1f);
        while (hub.inStunt)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        if (!hub.crashed)
        {
            Flip180Count++;
        }
    }


    #endregion OtherMethods

    #region ShowAds
    /// <summary>
    /// The first call sets displayAdsOnce, writes 1 to a PlayerPrefs key and requests interstitial
    /// id 2; later calls do nothing.
    /// </summary>
    void showAds()
    {
        if (!displayAdsOnce)
        {
            displayAdsOnce = true;
            PlayerPrefs.SetInt("ChartBoastPart", 1);
            Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
            ConsoliDLL.ConsoliGSSUtills.showAd(2);
        }
    }
    #endregion ShowAds
    /// <summary>
    /// Child 7 of the current level root, set in Ok_dailoug_pressed. The intros turn it on, and the
    /// helicopter handover in taskHandler hides it.
    /// </summary>
    public GameObject PersonsInLevel;
    bool racePressed = false;
}
