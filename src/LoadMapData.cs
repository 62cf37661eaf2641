using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using data;
/// <summary>
/// No members; it only holds its using directives.
/// </summary>
public class LoadMapData : MonoBehaviour
{
}
