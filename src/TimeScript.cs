using UnityEngine;

/// <summary>
/// Times the level: elapsedTime grows each frame while the component is enabled, which
/// Ok_dailoug_pressed does.
/// </summary>
public class TimeScript : MonoBehaviour
{
    public float elapsedTime = 0;

    void Update()
    {
        elapsedTime += Time.deltaTime;
    }
}
