using UnityEngine;

/// <summary>
/// Makes sure the held plants are visible when this object starts.
/// </summary>
public class PlantsinHand : MonoBehaviour
{
    public GameObject Plants;
	// Use this for initialization
	void Start () {
        Plants.SetActive(true);
	}
}
