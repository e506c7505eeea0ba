/*
 * When the player enters, shows the cosmetics panel, the shopping scroll and the bucket set. While
 * the player stays inside and both item1 and item2 are inactive, it hides those three objects and
 * its own mesh and activates NextTrigger. It also clears stopMovement on the third-person
 * joystick.
 */
using Invector.Controller;
using UnityEngine;

public class Shopping3dCosmetics : MonoBehaviour
{

    public GameObject Cosmetics2D;
    public GameObject item1;
    public GameObject item2;
    public GameObject ShoppingScroll;

    public GameObject BucketSet;
    public GameObject FP;
    public GameObject NextTrigger;




    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Cosmetics2D.SetActive(true);
            ShoppingScroll.SetActive(true);
            BucketSet.SetActive(true);
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("on trigger");
            if (!item1.activeSelf && !item2.activeSelf)
            {
                Cosmetics2D.SetActive(false);
                ShoppingScroll.SetActive(false);
                BucketSet.SetActive(false);
                this.gameObject.GetComponent<MeshRenderer>().enabled = false;
                NextTrigger.SetActive(true);
                // The joystick found at child 1, child 2 of the third-person control has its
                // stopMovement flag cleared here, a step no other shop takes.
                Gameplay_Script_Handler.gsh.thirdPersonControl.transform.GetChild(1).GetChild(2).GetComponent<InvectorJoystick>().stopMovement = false;
            }
        }
    }
}
