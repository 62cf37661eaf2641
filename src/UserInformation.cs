/*
 * Loads the player's saved profile into static fields once, in Awake, through PPSerialization.
 * Each key is read if PlayerPrefs has it; otherwise a default is set and saved at once, so after
 * the first run every key exists. The fields are static so any script can read them without a
 * reference, but they hold nothing until this Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserInformation : MonoBehaviour {
    public static int money;
    public static float bestscore;
    public static string language;
    public static bool mute;
    public static int tapcount;
    public static bool opened;
    public static bool reviewed;
    public static string theme;
    public static List<string> world;
    public static List<string> character;
    public static int nowWorld; // 0, 1, 2
    public static string nowCharacter; // name
    public static int worldProgress;
    public static int[] bestStage;
    public static bool[] tutorial;
    public static bool scoreModeOpened;

    /// <summary>
    /// Unity runs Awake before any Start, so scripts that read these statics in Start see loaded
    /// values; Awake order against other objects' Awake is not fixed.
    /// </summary>
    void Awake () {
        
        if (PlayerPrefs.HasKey("worldProgress"))
        {
            // Each cast must match the type the key was saved with. A mismatch throws and stops
            // Awake, leaving the later fields unset.
            worldProgress = (int)PPSerialization.Load("worldProgress");
        }
        else
        {
            worldProgress = 0;
            PPSerialization.Save("worldProgress", worldProgress);
        }

        if (PlayerPrefs.HasKey("tutorial"))
        {
            // Arrays pass PPSerialization's type binder, so bool[] and int[] load back. A loaded
            // array keeps its saved length, which need not be 50.
            tutorial = (bool[])PPSerialization.Load("tutorial");
        }
        else
        {
            // Fifty entries, all starting false, as every new bool array does.
            tutorial = new bool[50];
            tutorial[0] = false;
            tutorial[2] = false;
            tutorial[1] = false;
            tutorial[3] = false;
            tutorial[4] = false;
            tutorial[5] = false;
            tutorial[6] = false;

            PPSerialization.Save("tutorial", tutorial);

        }
        if (PlayerPrefs.HasKey("bestStage"))
        {
            bestStage = (int[])PPSerialization.Load("bestStage");
        }
        else
        {
            // Fifty entries: the first three start at -1 and the rest at 0.
            bestStage = new int[50];
            bestStage[0] = -1;
            bestStage[2] = -1;
            bestStage[1] = -1;
            PPSerialization.Save("bestStage", bestStage);

        }
        if (PlayerPrefs.HasKey("opened"))
        {
            // opened and scoreModeOpened default to false and are saved as bool literals, which
            // match their casts.
            opened =  (bool)PPSerialization.Load("opened");
        }
        else
        {
            opened = false;
            PPSerialization.Save("opened", false);
        }

        if (PlayerPrefs.HasKey("scoreModeOpened"))
        {
            scoreModeOpened = (bool)PPSerialization.Load("scoreModeOpened");
        }
        else
        {
            scoreModeOpened = false;
            PPSerialization.Save("scoreModeOpened", false);
        }

        // Must be loaded before nowCharacter, whose default is the first owned character.
        if (PlayerPrefs.HasKey("character"))
        {
            character = (List<string>)PPSerialization.Load("character");
        }
        else
        {
            character = new List<string>();
            // A fresh save owns only "GIRAFFE", which then also becomes nowCharacter.
            character.Add("GIRAFFE");
            PPSerialization.Save("character", character);
        }
        if (PlayerPrefs.HasKey("nowWorld"))
        {
            nowWorld = (int)PPSerialization.Load("nowWorld");
        }
        else
        {
            nowWorld = 0;
            PPSerialization.Save("nowWorld", nowWorld);
        }
        if (PlayerPrefs.HasKey("nowCharacter"))
        {
            // A saved nowCharacter is taken as it is and is not checked against the owned list.
            nowCharacter =  (string)PPSerialization.Load("nowCharacter");
        }
        else
        {
            nowCharacter = character[0];
            PPSerialization.Save("nowCharacter", nowCharacter);
        }

        if (PlayerPrefs.HasKey("bestscore"))
        {
            bestscore = (float)PPSerialization.Load("bestscore");
        }
        else
        {
            bestscore = 0;
            // Saved as 0f so that the float cast above matches on later runs.
            PPSerialization.Save("bestscore", 0f);
        }
        if (PlayerPrefs.HasKey("tapcount"))
        {
            tapcount = (int)PPSerialization.Load("tapcount");
        }
        else
        {
            tapcount = 0;
            // Saved as an int 0, matching the int cast used when it is read.
            PPSerialization.Save("tapcount", 0);
        }
        if (PlayerPrefs.HasKey("money"))
        {
            // money and tapcount follow the same read-or-seed pattern as intLoad in
            // PPSerialization, written out inline.
            money = (int)PPSerialization.Load("money");
        }
        else
        {
            money = 0;
            PPSerialization.Save("money", 0);
        }
        if (PlayerPrefs.HasKey("reviewed"))
        {
            reviewed = (bool)PPSerialization.Load("reviewed");
        }
        else
        {
            reviewed = false;
            PPSerialization.Save("reviewed", false);
        }

        if (PlayerPrefs.HasKey("theme"))
        {
            theme = (string)PPSerialization.Load("theme");
        }
        else
        {
            theme = "chicken";
            PPSerialization.Save("theme", theme);
        }
        if (PlayerPrefs.HasKey("mute"))
        {
            mute = (bool)PPSerialization.Load("mute");
        }
        else
        {
            mute = false;
            PPSerialization.Save("mute", false);
        }
        if (PlayerPrefs.HasKey("language"))
        {
            language = (string)PPSerialization.Load("language");
        }
        else
        {
            // The language is English unless the device language is one of the fifteen listed; in
            // that case its enum name, such as "German", becomes the language string.
            language = "English";

            // Only the first run checks the device language. Once the value is saved, later runs
            // load it even if the device language changes.
            if (Application.systemLanguage.ToString() == "Dutch"){ language = Application.systemLanguage.ToString(); }
            else if (Application.systemLanguage.ToString() == "French"){ language = Application.systemLanguage.ToString();}
            else if (Application.systemLanguage.ToString() == "Portuguese") { language = Application.systemLanguage.ToString();}
            else if (Application.systemLanguage.ToString() == "Indonesian") { language = Application.systemLanguage.ToString();}
            else if (Application.systemLanguage.ToString() == "Italian") { language = Application.systemLanguage.ToString();}
            else if (Application.systemLanguage.ToString() == "Korean") { language = Application.systemLanguage.ToString();}
            else if (Application.systemLanguage.ToString() == "Japanese") { language = Application.systemLanguage.ToString();}
            else if (Application.systemLanguage.ToString() == "Chinese") { language = Application.systemLanguage.ToString();}
            else if (Application.systemLanguage.ToString() == "ChineseSimplified") { language = Application.systemLanguage.ToString();}
            else if (Application.systemLanguage.ToString() == "ChineseTraditional") { language = Application.systemLanguage.ToString();}
            else if (Application.systemLanguage.ToString() == "Arabic") { language = Application.systemLanguage.ToString();}
            else if (Application.systemLanguage.ToString() == "Turkish") { language = Application.systemLanguage.ToString();}
            else if (Application.systemLanguage.ToString() == "Russian") { language = Application.systemLanguage.ToString();}


            else if (Application.systemLanguage.ToString() == "German") { language = Application.systemLanguage.ToString();}
            else if (Application.systemLanguage.ToString() == "Spanish") { language = Application.systemLanguage.ToString();}
            PPSerialization.Save("language", language);



        }

    }
}
