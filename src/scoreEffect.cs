/*
 * Holds a score value and a private grade, with no behaviour.
 */
using UnityEngine;

public class scoreEffect : MonoBehaviour
{
    public int score;
    int scoreGrade;
}
