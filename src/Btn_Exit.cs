/*
 * Declares a Unity component class with no members, so it defines no behaviour.
 */
using UnityEngine;

/// <summary>
/// Deriving from MonoBehaviour lets it attach to GameObjects.
/// </summary>
public class Btn_Exit : MonoBehaviour
{
}
