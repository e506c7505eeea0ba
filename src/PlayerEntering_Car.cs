/*
 * Switches the player between on-foot, car, yacht and helicopter control when a collider tagged
 * Heli or Player enters this trigger. The switch depends on which of four inspector flags is set
 * and on the level number held by Gameplay_Script_Handler.gsh. OnTriggerEnter turns off this
 * object's BoxCollider and starts one coroutine. Each coroutine tests selectedLevel_Prefs, and for
 * some levels gameTaskNo, then swaps cameras, control panels and player objects on the shared
 * handler, usually after a delay and alongside a fade started through initFadeToBlack. Levels a
 * coroutine does not test pass through it with no change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Invector.Controller;
using Invector.ThirdPersonController;
using Invector.LockOnController;
using DG.Tweening;
using UnityEngine.UI;

public class PlayerEntering_Car : MonoBehaviour
{
    /// <summary>
    /// These flags are checked in declaration order in OnTriggerEnter and only the first true one
    /// acts, so if several are set, car wins over third-person, helicopter and dance.
    /// </summary>
    public bool enableCarControls;
    public bool enableThirdPersonControl;
    public bool enableHelicopterControl;
    public bool enableDanceControl;

    private bool stayCheck;


    void OnTriggerEnter(Collider col)
    {
        stayCheck = true;

        print(col.gameObject.name);

        // Colliders with any other tag still set stayCheck and log their name, but they start no
        // switch.
        if (col.gameObject.CompareTag("Heli") || col.gameObject.CompareTag("Player"))
        {
            if(col.gameObject.CompareTag("Heli") && col.gameObject.CompareTag("Player"))
            {
                print("PlayerPlyaerPlyaer");

            }    
            // When this BoxCollider is the trigger, disabling it before the coroutine starts keeps
            // a later entry from starting a second switch while the first is still waiting.
            GetComponent<BoxCollider>().enabled = false;
            if (enableCarControls)
            {
                StartCoroutine(delayedEnableCarControls());
            }
            else if (enableThirdPersonControl)
            {
                StartCoroutine(delayedEnableThirdPersonControls());
            }
            else if (enableHelicopterControl)
            {
                StartCoroutine(delayedEnableHelicopterControls());
            }
            else if (enableDanceControl)
            {
                StartCoroutine(delayedEnableDanceButton());
            }
        }

    }

    void OnTriggerExit(Collider col)
    {
        stayCheck = false;
    }

    private IEnumerator delayedEnableDanceButton()
    {
        // Even a near-zero wait suspends the coroutine until at least the next frame, so the swap
        // runs one frame after the trigger event instead of inside it.
        yield return new WaitForSeconds(0.000001f);
        // Only level 4 acts here; any other level ends after the wait with no change.
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 4)
        {

            Gameplay_Script_Handler.gsh.thirdPersonPlayerCam.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonPlayer_father.SetActive(false);
            // The joystick at child 1, child 2 of the third-person control has stopMovement
            // cleared, and its Image is hidden and no longer takes UI raycasts.
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = false;
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = false;
            Gameplay_Script_Handler.gsh.PersonsInLevel.SetActive(false);

            Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
            // The two-second wait separates the start of cutscene 2 from the level-complete
            // dialog.
            Gameplay_Script_Handler.gsh.TurnCutScene(2);
            yield return new WaitForSeconds(2f);
            Gameplay_Script_Handler.gsh.level_complete_dailoug(1f);
        }
    }
    /// <summary>
    /// Each level block is a separate if that reads selectedLevel_Prefs again after the previous
    /// block's wait. The blocks for 1, 2, 4, 6, 7 and 8 therefore act as alternatives as long as
    /// the level number does not change during a wait. Any other level falls through with no wait
    /// and no change.
    /// </summary>
    private IEnumerator delayedEnableCarControls()
    {
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 1)
        {
            // The wait comes before any change, so the player stays on foot for one second after
            // entering.
            yield return new WaitForSeconds(1f);
            Gameplay_Script_Handler.gsh.thirdPersonPlayerCam.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonPlayer_father.SetActive(false);
            // Only level 1 also clears the joystick's stopMovement in this coroutine; the other
            // levels only hide the joystick Image.
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = false;
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = false;
            // The fade is started, not awaited: StartCoroutine returns at the fade's first yield.
            // The camera and control swap below therefore happens in the same frame the fade
            // begins.
            StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1));
            Gameplay_Script_Handler.gsh.playerCar.GetComponent<RCC_CarControllerV3>().canControl = true;
            Gameplay_Script_Handler.gsh.vehicleCam.SetActive(true);
            Gameplay_Script_Handler.gsh.PersonsInLevel.SetActive(false);
            Gameplay_Script_Handler.gsh.vehicleControl.SetActive(true);
        }
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 2)
        {
            yield return new WaitForSeconds(1f);
            Gameplay_Script_Handler.gsh.thirdPersonPlayerCam.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonPlayer_father.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = false;
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = false;
            StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1));
            Gameplay_Script_Handler.gsh.playerCar.GetComponent<RCC_CarControllerV3>().canControl = true;
            Gameplay_Script_Handler.gsh.vehicleCam.SetActive(true);
            Gameplay_Script_Handler.gsh.PersonsInLevel.SetActive(false);
            Gameplay_Script_Handler.gsh.vehicleControl.SetActive(true);
        }
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 4)
        {
            yield return new WaitForSeconds(1f);
            Gameplay_Script_Handler.gsh.thirdPersonPlayerCam.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonPlayer_father.SetActive(false);
            // Level 4 makes the same set of changes as levels 2, 6 and 7, only in a different
            // order, and all of them land within one frame.
            Gameplay_Script_Handler.gsh.PersonsInLevel.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = false;
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = false;
            StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1));
            Gameplay_Script_Handler.gsh.playerCar.GetComponent<RCC_CarControllerV3>().canControl = true;
            Gameplay_Script_Handler.gsh.vehicleCam.SetActive(true);
            Gameplay_Script_Handler.gsh.vehicleControl.SetActive(true);
            
        }
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 6)
        {
            yield return new WaitForSeconds(1f);
            Gameplay_Script_Handler.gsh.thirdPersonPlayerCam.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonPlayer_father.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = false;
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = false;
            StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1));
            Gameplay_Script_Handler.gsh.playerCar.GetComponent<RCC_CarControllerV3>().canControl = true;
            Gameplay_Script_Handler.gsh.vehicleCam.SetActive(true);
            Gameplay_Script_Handler.gsh.PersonsInLevel.SetActive(false);
            Gameplay_Script_Handler.gsh.vehicleControl.SetActive(true);
        }
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 7)
        {
            yield return new WaitForSeconds(1f);
            Gameplay_Script_Handler.gsh.thirdPersonPlayerCam.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonPlayer_father.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = false;
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = false;
            StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1));
            Gameplay_Script_Handler.gsh.playerCar.GetComponent<RCC_CarControllerV3>().canControl = true;
            Gameplay_Script_Handler.gsh.vehicleCam.SetActive(true);
            Gameplay_Script_Handler.gsh.PersonsInLevel.SetActive(false);
            Gameplay_Script_Handler.gsh.vehicleControl.SetActive(true);
        }
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 8)
        {
            yield return new WaitForSeconds(1f);
            Gameplay_Script_Handler.gsh.thirdPersonPlayerCam.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonPlayer_father.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().raycastTarget = false;
            Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<Image>().enabled = false;
            StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1));
            // Level 8 hands control to the yacht instead of the car. The car's control is switched
            // off and the car is deactivated, and carcam is used instead of vehicleCam. The
            // yacht's Rigidbody is made non-kinematic so physics moves it, and its own RCC
            // controller is enabled.
            Gameplay_Script_Handler.gsh.playerCar.GetComponent<RCC_CarControllerV3>().canControl = false;
            Gameplay_Script_Handler.gsh.carcam.SetActive(true);
            Gameplay_Script_Handler.gsh.PersonsInLevel.SetActive(false);
            Gameplay_Script_Handler.gsh.vehicleControl.SetActive(true);
            Gameplay_Script_Handler.gsh.Yacht.GetComponent<Rigidbody>().isKinematic = false;
            Gameplay_Script_Handler.gsh.Yacht.GetComponent<RCC_CarControllerV3>().canControl = true;
            Gameplay_Script_Handler.gsh.playerCar.SetActive(false);
        }



    }

    private IEnumerator delayedEnableThirdPersonControls()
    {
        // Level 1 reverses the level 1 car switch: the vehicle camera, vehicle controls and car
        // are hidden, and the on-foot player and its controls come back. This is a plain if, so
        // the chain that starts at level 2 is still tested after it.
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 1)
        {
            yield return new WaitForSeconds(1f);
            Gameplay_Script_Handler.gsh.vehicleCam.SetActive(false);
            Gameplay_Script_Handler.gsh.vehicleControl.SetActive(false);
            Gameplay_Script_Handler.gsh.playerCar.SetActive(false);
            StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1f));
            Gameplay_Script_Handler.gsh.thirdPersonPlayer_father.SetActive(true);
            Gameplay_Script_Handler.gsh.loadThirdPersonControls();
            Gameplay_Script_Handler.gsh.PersonsInLevel.SetActive(true);
        }
        // Level 2 only turns off the vehicle camera and controls and starts a fade; it does not
        // re-enable the on-foot player.
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 2)
        {
            yield return new WaitForSeconds(1f);
            Gameplay_Script_Handler.gsh.vehicleCam.SetActive(false);
            Gameplay_Script_Handler.gsh.vehicleControl.SetActive(false);
            StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1f));
        }
        else if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 4)
        {
            // With gameTaskNo 1, a cutscene plays and the coroutine waits 3.5 seconds before
            // switching. With any other task number the block has no yield, so it runs entirely
            // inside the StartCoroutine call in OnTriggerEnter.
            if (Gameplay_Script_Handler.gsh.gameTaskNo == 1)
            {
                Gameplay_Script_Handler.gsh.TurnCutScene();
                yield return new WaitForSeconds(3.5f);
            }
            Gameplay_Script_Handler.gsh.playerCar.SetActive(false);
            Gameplay_Script_Handler.gsh.vehicleCam.SetActive(false);
            Gameplay_Script_Handler.gsh.vehicleControl.SetActive(false);
            Gameplay_Script_Handler.gsh.thirdPersonPlayer_father.SetActive(true);
            Gameplay_Script_Handler.gsh.loadThirdPersonControls();
            Gameplay_Script_Handler.gsh.PersonsInLevel.SetActive(true);
            Gameplay_Script_Handler.gsh.setNextGameTask();
        }
        else if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 5 || Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 9 )
        {
            // Levels 5 and 9 leave the helicopter after a two-second wait. The helicopter camera
            // and controls are turned off, a fade starts, and the on-foot player and the people in
            // the level are restored.
            yield return new WaitForSeconds(2f);

            Gameplay_Script_Handler.gsh.helicopterCam.SetActive(false);
            Gameplay_Script_Handler.gsh.helicopterControls.SetActive(false);

            StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1));

            Gameplay_Script_Handler.gsh.thirdPersonPlayer_father.SetActive(true);
            Gameplay_Script_Handler.gsh.loadThirdPersonControls();

            Gameplay_Script_Handler.gsh.PersonsInLevel.SetActive(true);
        }

    }

    private IEnumerator delayedEnableHelicopterControls()
    {
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 5 || Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 9)
        {
            // Task 0 first plays a cutscene and waits three seconds; any other task number skips
            // it.
            if(Gameplay_Script_Handler.gsh.gameTaskNo == 0)
            {
                Gameplay_Script_Handler.gsh.TurnCutScene();
                yield return new WaitForSeconds(3);
            }
                    
            // Here the fade starts two seconds before the controls swap, whereas the car and
            // on-foot switches start it in the same frame as the swap.
            StartCoroutine(Gameplay_Script_Handler.gsh.initFadeToBlack(1));
            yield return new WaitForSeconds(2f);


            Gameplay_Script_Handler.gsh.loadHelicopterControls();
            Gameplay_Script_Handler.gsh.thirdPersonPlayer_father.SetActive(false);
            Gameplay_Script_Handler.gsh.PersonsInLevel.SetActive(false);
        }
    }

}
