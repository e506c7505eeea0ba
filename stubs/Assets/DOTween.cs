// Stand-in for the DOTween asset (outside code): the namespace that PlayerEntering_Car imports and
// doesn't otherwise use. Compiled into the game's assembly, as Unity compiles asset scripts.
namespace DG.Tweening { }
