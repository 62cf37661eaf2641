using UnityEngine;

/// <summary>
/// Base class of the scene's single managers; UIManager derives from it.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
}
