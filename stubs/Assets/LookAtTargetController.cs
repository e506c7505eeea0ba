// Stand-in for the look-at helper asset (outside code): each late update its object turns to look
// at Target. Compiled into the game's assembly, as Unity compiles asset scripts.
using UnityEngine;

public class LookAtTargetController : MonoBehaviour
{
    public Transform Target;

    void LateUpdate()
    {
        if (Target)
        {
            transform.LookAt(Target.position);
        }
    }
}
