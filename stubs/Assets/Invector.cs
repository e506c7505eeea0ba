// Stand-in for the Invector third-person controller asset (outside code, not in this repository):
// the controller type and namespaces the scripts import, and the on-screen joystick's
// stopMovement switch. Compiled into the game's assembly, as Unity compiles asset scripts.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour { }
}

namespace Invector.Controller { }
namespace Invector.ThirdPersonController { }
namespace Invector.LockOnController { }

/// <summary>The walking joystick; while stopMovement is set it moves nobody.</summary>
public class InvectorJoystick : MonoBehaviour
{
    public bool stopMovement;
}
