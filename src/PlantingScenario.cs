/*
 * In level 7, casts a ray every frame along this object's forward axis. While the ray hits a
 * collider tagged water, it lowers the shared fire slider by 0.005 per frame. When the slider
 * reads exactly 0, it hides the slider and disables itself. It then starts a coroutine that hides
 * the gameplay controls and the spray object, and after one second opens the level-complete dialog
 * with 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlantingScenario : MonoBehaviour
{
    public float rayDistance;

    void LateUpdate()
    {
        Debug.Log("machutun1");
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 7)
        {
            Debug.Log("machutun2");
            RaycastHit hit;
            Vector3 fwd = transform.TransformDirection(Vector3.forward);
            // The ray reaches rayDistance and no further, as the debug line below shows.
            if (Physics.Raycast(transform.position, fwd, out hit, rayDistance))
            {
                Debug.Log(hit.collider.name);
                Debug.Log("machutun3");
                if (hit.collider.CompareTag("water"))
                {
                    Debug.Log("machutun4");

                    // The drop is per frame and is not scaled by time, so how long the fire takes
                    // to go out depends on frame rate.
                    Gameplay_Script_Handler.gsh.fireSlider.value -= 0.005f;
                    Debug.Log(Gameplay_Script_Handler.gsh.fireSlider.value);
                    if (Gameplay_Script_Handler.gsh.fireSlider.value == 0)
                    {
                        Gameplay_Script_Handler.gsh.fireSlider.gameObject.SetActive(false);
                        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 7)
                        {
                            Debug.Log("alcomplete");
                            StartCoroutine(delayedLevelComplete());
                            // The fire is out, so the spray check stops here.
                            enabled = false;
                        }
                    }
                }
            }
            Debug.DrawRay(transform.position, fwd * rayDistance, Color.red);
        }
    }
    /// <summary>
    /// The controls are hidden first, then one second of scaled time passes before the dialog.
    /// Setting enabled false does not stop this coroutine, because Unity stops a component's
    /// coroutines only when its GameObject is deactivated or they are stopped explicitly.
    /// </summary>
    IEnumerator delayedLevelComplete()
    {
        Gameplay_Script_Handler.gsh.hideAllControls();
        Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
        Gameplay_Script_Handler.gsh.sprayWater.SetActive(false);
        yield return new WaitForSeconds(1f);
        Gameplay_Script_Handler.gsh.level_complete_dailoug(1f);
    }
}
