using UnityEngine;

/// <summary>
/// The Player's automatic wheel turning; Controlls switches it on and off with enabled.
/// </summary>
public class WheelRotate : MonoBehaviour
{
}
