/*
 * Runs a task checkpoint. On entry by the helicopter or player, it asks
 * Gameplay_Script_Handler.gsh to run the selected level's task. It then activates the next
 * checkpoint, or on the final spot completes the level after a delay. delayedUpdateHandler fills a
 * shared progress image while a car stays in the spot. PreviousOnTriggerEnter and
 * PreviousOnTriggerExit start and clear that fill for cars, and complete the task at once for a
 * third-person character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LevelTaskHandler : MonoBehaviour 
{
    public Image imageParent,imageFiller;
    public bool inParkingSpot, levelCompleted,finalSpot;
    public GameObject spawnNextTrigger, OnFireObject;
    public GameObject[] CutScenes;
    // Use this for initialization
    void Start () 
	{
        // These images come from the gameplay handler, so every checkpoint fills and hides the
        // same bar.
        imageParent = Gameplay_Script_Handler.gsh.imageParent;
        imageFiller = Gameplay_Script_Handler.gsh.imageFiller;
    }
    IEnumerator deleyedLevelComplete(float time)
    {
        // This flag is set before the wait, so the fill branches in delayedUpdateHandler stop at
        // their next check.
        levelCompleted = true;
        Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
        yield return new WaitForSeconds(time);
        Gameplay_Script_Handler.gsh.level_complete_dailoug(1);
    }
    private void OnTriggerEnter(Collider col)
    {
        if(col.transform.CompareTag("Heli") || col.transform.CompareTag("Player"))
        {
            // The first of helicopter or player to enter advances the task, before the next
            // trigger or completion; the spot then takes no more entries.
            GetComponent<BoxCollider>().enabled = false;
            // The selected level number is passed on, so one checkpoint script serves every level.
            Gameplay_Script_Handler.gsh.taskHandler(Gameplay_Script_Handler.gsh.selectedLevel_Prefs);

            if(col.gameObject.CompareTag("Heli"))
            {
                print(" HELITaskHandler");
            }

             if(col.gameObject.CompareTag("Player"))
            {
                print(" PlayerTaskHandler");

            }
            // A non-final spot hands off to spawnNextTrigger. The final spot waits 2 s on level 4
            // and 0.3 s otherwise before calling level_complete_dailoug(1).
            if(!finalSpot)
            spawnNextTrigger.SetActive(true);
            else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 4)
            {
                StartCoroutine(deleyedLevelComplete(2));
            }
            else
            {
            StartCoroutine(deleyedLevelComplete(0.3f));

            }

        }
    }
	IEnumerator  delayedUpdateHandler()
    {
       // Each pass adds 0.005 and waits 0.01 s, then starts a new copy of itself instead of
       // looping. From empty that is 200 steps, and each wait lasts at least one frame.
       if(imageFiller.fillAmount < 1 && inParkingSpot && !levelCompleted)
        {
            imageFiller.fillAmount += 0.005f;
            yield return new WaitForSeconds(0.01f);
            StartCoroutine(delayedUpdateHandler());
            Debug.Log("LOOP1");
        }
        // On the final spot with a full bar, the bar is reset and hidden, and the level completes
        // after 0.3 s.
        if(imageFiller.fillAmount == 1 && finalSpot && inParkingSpot && !levelCompleted)
        {
            imageFiller.fillAmount = 0;
            imageParent.gameObject.SetActive(false);
            imageFiller.gameObject.SetActive(false);
            StopCoroutine(delayedUpdateHandler());
            StartCoroutine(deleyedLevelComplete(0.3f));
            Debug.Log("LOOP2");

        }
         else if(imageFiller.fillAmount == 1 && finalSpot && inParkingSpot && !levelCompleted)
        {
            imageFiller.fillAmount = 0;
            imageParent.gameObject.SetActive(false);
            imageFiller.gameObject.SetActive(false);
            StopCoroutine(delayedUpdateHandler());
            
            Debug.Log("LOOP3");

        }
        else if(imageFiller.fillAmount == 1 && !finalSpot && inParkingSpot && !levelCompleted)
        {

            if(!finalSpot)
            {
                // On a non-final spot with a full bar, the bar is reset and hidden, the task runs,
                // the next trigger activates if set, and this checkpoint turns itself off.
                imageFiller.fillAmount = 0;
                imageParent.gameObject.SetActive(false);
                imageFiller.gameObject.SetActive(false);
                Gameplay_Script_Handler.gsh.taskHandler(Gameplay_Script_Handler.gsh.selectedLevel_Prefs);
                if(spawnNextTrigger)
                {
                    spawnNextTrigger.SetActive(true);
                }

                this.gameObject.SetActive(false);
            }
            Debug.Log("LOOP4");
        }
        else  if(inParkingSpot && !levelCompleted)
        {
            Debug.Log("LOOP5");
        // This branch is also reached just after a fill step, since the bar is then usually still
        // below 1, and it only yields one frame.
        yield return null;
        }
        else if(inParkingSpot && levelCompleted && finalSpot)
        {
            // Once the level is completed, a car still in the final spot hides the bar and runs
            // the task again.
            imageParent.gameObject.SetActive(false);
            imageFiller.gameObject.SetActive(false);
            Gameplay_Script_Handler.gsh.taskHandler(Gameplay_Script_Handler.gsh.selectedLevel_Prefs);
        }

    }

    public void pickup_wireless()
    {
        // The index is fixed at 0, so this opens the first secondary objective.
        Gameplay_Script_Handler.gsh.openSecondaryObjective(0);
    }

    void PreviousOnTriggerEnter(Collider col)
    {
         if(col.transform.GetComponent<RCC_CarControllerV3>())
        {
            Debug.Log("Outer ++++++++++++++++++++++"+col.transform.GetComponent<RCC_CarControllerV3>().name);
        }

       // Cars match on the collider's root or on the collider itself, so child colliders of a car
       // also start the fill.
       if(col.transform.root.GetComponent<RCC_CarControllerV3>())
        {
            Debug.Log("Inner Collider");
            inParkingSpot = true;
            imageParent.gameObject.SetActive(true);
            imageFiller.gameObject.SetActive(true);
            StartCoroutine(delayedUpdateHandler());

        }

         else if(col.transform.GetComponent<RCC_CarControllerV3>())
        {
            Debug.Log("Inner Collider");
            inParkingSpot = true;
            imageParent.gameObject.SetActive(true);
            imageFiller.gameObject.SetActive(true);
            StartCoroutine(delayedUpdateHandler());

        }
        else if(col.transform.GetComponent<Invector.CharacterController.vThirdPersonController>())
        {
            // A third-person character completes the task at once with no fill, and a final spot
            // stays active afterwards.
            GetComponent<BoxCollider>().enabled = false;
            Gameplay_Script_Handler.gsh.taskHandler(Gameplay_Script_Handler.gsh.selectedLevel_Prefs);
            if(!finalSpot)
            {
            this.gameObject.SetActive(false);
            if(spawnNextTrigger)
            {
                spawnNextTrigger.SetActive(true);
            }
            }
            
        }
    }

    void PreviousOnTriggerExit(Collider col)
    {

      if(col.transform.root.GetComponent<RCC_CarControllerV3>())
        {
        // Clearing inParkingSpot makes any running fill pass stop at its next check, and the bar
        // is emptied and hidden.
        inParkingSpot = false;
        imageFiller.fillAmount = 0;
        imageParent.gameObject.SetActive(false);
        imageFiller.gameObject.SetActive(false);
        StopCoroutine(delayedUpdateHandler());

        }
      else if(col.transform.root.GetComponent<Invector.CharacterController.vThirdPersonController>())
        {

        }
    }
}
