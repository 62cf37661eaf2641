/*
 * Static lookup tables per character. The four lists hold ten entries each in the same order, so
 * one index gives a name, a theme code, a size and a clear color together. A new character must be
 * inserted at the same position in all four lists, or index lookups fall out of step. Start also
 * caps the frame rate at 30.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameInformation : MonoBehaviour {

    public static List<string> CharacterNameList = new List<string>() {
        "frog", "bigfrog", "banana", "ghost", "giraffe", "mimic", "mole", "robot", "rock", "octo"
    };
    public static List<string> ThemeCodeList = new List<string>() {
        "alienfrog_savana", "alienfrogbig_savana", "banana_field", "ghost_stone", "giraffe_field",
        "mimic_stone", "mole_field", "robot_savana", "rock_sand", "octo_underwater"
    };
    public static List<float> CharacterSize = new List<float>() {
        0.6f, 0.45f, 1f, 1f, 0.6f, 0.45f, 1f, 1f, 1f, 1f
    };
    public static List<Color> ThemeClearColor = new List<Color>() {
        new Color(1f, 0.64f, 0f),
        new Color(1f, 0.64f, 0f),
        new Color(0.23f, 0.68f, 1f),
        new Color(0f, 0.04f, 0.14f),
        new Color(0.23f, 0.68f, 1f),
        new Color(0f, 0f, 0.106f),
        new Color(0.23f, 0.68f, 1f),
        new Color(1f, 0.64f, 0f),
        new Color(0.23f, 0.68f, 1f),
        new Color(0.075f, 0.156f, 1f)
    };

    void Awake () {
        
    }
    // Use this for initialization
    void Start () {
        Application.targetFrameRate = 30;
    }
}
