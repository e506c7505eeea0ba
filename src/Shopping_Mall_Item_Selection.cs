/*
 * Each OnClickItemN handler, for N from 1 to 8, hides Bucket[N] and PurchasingItems[N], stores N
 * in i and adds one to count. CheckTotalAmount deactivates this GameObject once count equals 8.
 */
using UnityEngine;

public class Shopping_Mall_Item_Selection : MonoBehaviour
{

    public GameObject[] PurchasingItems;
    public GameObject[] Bucket;
    public int i = 0;
    public int count;
    
    /// <summary>
    /// These handlers never touch index 0 of either array, so each array needs at least nine
    /// entries.
    /// </summary>
    public void OnClickItem1() {
        i = 1;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        // count counts calls, not distinct items: calling the same handler twice adds two, so
        // eight calls can end the selection while some items are still shown.
        count = count + 1;
        CheckTotalAmount();
    }

    public void OnClickItem2()
    {
        i = 2;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count = count + 1;
        CheckTotalAmount();
    }

    public void OnClickItem3()
    {
        i = 3;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count = count + 1;
        CheckTotalAmount();
    }

    public void OnClickItem4()
    {
        i = 4;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count = count + 1;
        CheckTotalAmount();
    }

    public void OnClickItem5()
    {
        i = 5;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count = count + 1;
        CheckTotalAmount();
    }

    public void OnClickItem6()
    {
        i = 6;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count = count + 1;
        CheckTotalAmount();
    }


    public void OnClickItem7()
    {
        i = 7;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count = count + 1;
        CheckTotalAmount();
    }

    public void OnClickItem8()
    {
        i = 8;
        Bucket[i].SetActive(false);
        PurchasingItems[i].SetActive(false);
        count = count + 1;
        CheckTotalAmount();
    }
    public void CheckTotalAmount()
    {
        // count starts from its serialized inspector value, which is 0 unless set there.
        if (count == 8)
        {
            gameObject.SetActive(false);
        }
    }
}
