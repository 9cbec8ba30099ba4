// Stand-in for the touch joystick of the engine's standard mobile assets, not the real one: only the
// member the game reads, position, which the driver sets as a thumb would.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public Vector2 position;
}
