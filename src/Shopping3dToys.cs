/*
 * When the player enters, shows the toys panel, the shopping scroll and the bucket set. While the
 * player stays inside and both item1 and item2 are inactive, it hides those three objects and its
 * own mesh and activates NextTrigger.
 */
using UnityEngine;

public class Shopping3dToys : MonoBehaviour {

    public GameObject Toys2D;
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
            Toys2D.SetActive(true);
            ShoppingScroll.SetActive(true);
            BucketSet.SetActive(true);
        }
    }
    /// <summary>
    /// Runs every physics step while the player is inside, so after completion it repeats the same
    /// changes.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("on trigger");
            if (!item1.activeSelf && !item2.activeSelf)
            {
                Toys2D.SetActive(false);
                ShoppingScroll.SetActive(false);
                BucketSet.SetActive(false);
                this.gameObject.GetComponent<MeshRenderer>().enabled = false;
                NextTrigger.SetActive(true);
            }
        }
    }
}
