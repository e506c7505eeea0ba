/*
 * When the player enters, shows the clothes panel, the shopping scroll and the bucket set. While
 * the player stays inside and both item1 and item2 are inactive, it hides those three objects, its
 * own mesh and FP, and activates NextTrigger.
 */
using UnityEngine;

public class Shopping3dClothes : MonoBehaviour
{

    public GameObject Clothes2D;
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
            Clothes2D.SetActive(true);
            ShoppingScroll.SetActive(true);
            BucketSet.SetActive(true);
        }
    }
    /// <summary>
    /// Runs every physics step while the player is inside, so after completion it keeps setting the
    /// same states again.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (!item1.activeSelf && !item2.activeSelf)
            {
                Clothes2D.SetActive(false);
                ShoppingScroll.SetActive(false);
                BucketSet.SetActive(false);
                this.gameObject.GetComponent<MeshRenderer>().enabled = false;
                FP.SetActive(false);
                NextTrigger.SetActive(true);
            }
        }
    }
}
