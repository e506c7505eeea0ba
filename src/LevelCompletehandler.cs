/*
 * On the player entering this trigger, it freezes the player's Rigidbody and hides this mesh.
 * After 2.5 s it shows the first child and hides gp_2, and after 1.5 s more it hides that child
 * and opens the level-complete dialog with 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelCompletehandler : MonoBehaviour
{
   public  GameObject  Arrow;
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            StartCoroutine(ShowpArticles());
            // Making the Rigidbody kinematic stops physics from moving the player during the
            // sequence.
            other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            gameObject.transform.GetComponent<MeshRenderer>().enabled = false;
        }
    }
  IEnumerator ShowpArticles()
    {
        if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 1)
        {
        }
        if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 1)
        {
            
        } 
        else if(Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 2)
        {
            
          
        }

        yield return new WaitForSeconds(2.5f);
        this.transform.GetChild(0).gameObject.SetActive(true);
        Gameplay_Script_Handler.gsh.gp_2.SetActive(false);
        yield return new WaitForSeconds(1.5f);

        this.transform.GetChild(0).gameObject.SetActive(false);
        Gameplay_Script_Handler.gsh.level_complete_dailoug(1);
    }
}
