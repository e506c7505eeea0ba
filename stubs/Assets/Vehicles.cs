// Stand-ins for the vehicle assets (outside code): the car controller, which takes the player's
// input only while canControl is set, and the bike's control hub, which holds the bike's input
// and stunt state. Compiled into the game's assembly, as Unity compiles asset scripts.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
}

public class controlHub : MonoBehaviour
{
    public float Vertical;
    public float Horizontal;
    public bool rearBrakeOn;
    public bool inStunt;
    public bool crashed;
}
