/*
 * Declares a MonoBehaviour component that has no fields or methods.
 */
using LitJson;
using UnityEngine;
public class LoadMapData : MonoBehaviour
{
}
