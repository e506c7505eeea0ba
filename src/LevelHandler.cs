/*
 * Sets up the level's player form from inspector flags. Awake activates the shooting, person or
 * vehicle setup and moves it to the Player spawn transform. SwitchEngine repeats the person or
 * vehicle setup. StartTransform runs a timed swap from SimpleMom to a copy of FighterMom under the
 * same parent and then reveals the fight buttons. Target counts start from TotalTargets and go
 * down through EnemyKilled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelHandler : MonoBehaviour
{
    public Transform Player;
    public int TotalTargets;
    public int RemainingTargets;
    public GameObject FighterMom, SimpleMom, policeVehicle, MomControls,vehicleControls,FPSPlayer,FPSControls;
    public bool personLevel,vehicleLevel,shootingLevel,hasTransformButton, hasWeapon, hasCutScene;
    public GameObject TransformButton;

	// Use this for initialization
	void OnEnable () 
	{
        // This runs on every enable, not only the first, so re-enabling this component activates
        // FPSPlayer again.
        if(shootingLevel)
        {
            FPSPlayer.SetActive(true);
        }

        
	}
	void Awake () 
	{
        // The flags are tested as shooting, then person, then vehicle, so if several are set only
        // the first one takes effect.
        if(shootingLevel)
        {
            FPSControls.SetActive(true);
            RemainingTargets = TotalTargets;
            FPSPlayer.transform.position = Player.position;
            FPSPlayer.transform.rotation = Player.rotation;
        }
		else if(personLevel)
        {

            // The parent is what gets activated, and Transformation later uses this parent's
            // children at indices 1 and 2.
            SimpleMom.transform.parent.gameObject.SetActive(true);
            MomControls.SetActive(true);
            vehicleControls.SetActive(false);
            RemainingTargets = TotalTargets;
            SimpleMom.transform.position = Player.position;
            SimpleMom.transform.rotation = Player.rotation;
            if(hasTransformButton)
            {
                ShowTransformationbutton();
            }
        }
        else if(vehicleLevel)
        {
            MomControls.SetActive(false);
            // Only the vehicle's first child is placed at the spawn point, and this happens before
            // the vehicle is activated.
            policeVehicle.transform.GetChild(0).gameObject.transform.position = Player.position;
            policeVehicle.transform.GetChild(0).gameObject.transform.rotation = Player.rotation;
            policeVehicle.SetActive(true);
            vehicleControls.SetActive(true);
        }

        // spawning player in the given location
	}

    void Start()
    {
        
    }
    public void SwitchEngine()
    {
        if(personLevel)
        {
            // Unlike Awake, this person branch also deactivates policeVehicle and vehicleControls,
            // so the vehicle form is turned off.
            SimpleMom.transform.parent.gameObject.SetActive(true);
            MomControls.SetActive(true);
            policeVehicle.SetActive(false);
            vehicleControls.SetActive(false);
            RemainingTargets = TotalTargets;
            SimpleMom.transform.position = Player.position;
            SimpleMom.transform.rotation = Player.rotation;
            if(hasTransformButton)
            {
                ShowTransformationbutton();
            }
        }
        else if(vehicleLevel)
        {
            policeVehicle.transform.GetChild(0).gameObject.transform.position = Player.position;
            policeVehicle.transform.GetChild(0).gameObject.transform.rotation = Player.rotation;
            policeVehicle.SetActive(true);
            vehicleControls.SetActive(true);
        }
    }
    public void ShowTransformationbutton()
    {
        TransformButton.SetActive(true);
    }

    public void StartTransform()
    {
        StartCoroutine(Transformation());
    }

    /// <summary>
    /// Timeline: hide the buttons, set FighterMom's pose 0.3 units above SimpleMom, show child 2 at
    /// SimpleMom's pose and destroy SimpleMom. After 1 s, show child 1's first child, and after 1 s
    /// more its second. After 1.6 s, destroy child 1 and clone FighterMom under the parent. After
    /// 0.2 s, restore the buttons, for 3.8 s of waits in all.
    /// </summary>
    IEnumerator Transformation()
    {

        Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
        // The parent is cached before SimpleMom is destroyed, because the coroutine keeps using it
        // across several waits.
        GameObject momParent = SimpleMom.transform.parent.gameObject;
        FighterMom.transform.position = new Vector3(SimpleMom.transform.position.x,SimpleMom.transform.position.y + 0.3f,SimpleMom.transform.position.z);
        FighterMom.transform.rotation = SimpleMom.transform.rotation;
        momParent.transform.GetChild(2).position = SimpleMom.transform.position;
        momParent.transform.GetChild(2).rotation = SimpleMom.transform.rotation;
        momParent.transform.GetChild(2).gameObject.SetActive(true);
        Destroy(SimpleMom);
        yield return new WaitForSeconds(1);
        if(SoundManager_Script._instance != null)
        {
        }
        momParent.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        momParent.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        yield return new WaitForSeconds(0.1f);
        if(SoundManager_Script._instance != null)
        {
        }
        Destroy(momParent.transform.GetChild(1).gameObject);
        // FighterMom itself is copied, not moved: it only supplies the pose set above, and the
        // clone is what joins the parent.
        GameObject supMom = Instantiate(FighterMom);
        supMom.transform.parent = momParent.transform;
        yield return new WaitForSeconds(0.2f);
        if(hasWeapon)
        {

        }
        Gameplay_Script_Handler.gsh.show_all_game_play_buttons();
        DisplayFightButton();


    }
	// Update is called once per frame
	void Update () 
    {
       
	}

    // Enemy is hit then remove from remaining
    public void EnemyKilled()
    {
        // RemainingTargets is reset to TotalTargets by Awake for shooting and person levels, and
        // by SwitchEngine for person levels.
        RemainingTargets--;
        
    }
    public void InnocentDied()
    {
       
    }

    // functionality of show "FIGHT" button
    public void DisplayFightButton()
    {
        // This shows children 2 and 3 of MomControls' first child, and DisableFightButton hides
        // exactly these two, so the indices must stay in step.
        MomControls.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
        MomControls.transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
        
    }
    public void DisableFightButton()
    {
        MomControls.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
        MomControls.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
    }
}
