/*
 * Public data fields describing a map, with no methods of their own.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapData : MonoBehaviour
{
    public List<int> AnswerSheet;
    public List<Vector2> cps;
    public int WorldLength;
    public List<int> UnlockObstacleSkin;
    public bool turned;
}
