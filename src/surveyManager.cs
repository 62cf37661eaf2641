/*
 * Tracks play sessions in saved preferences and can copy a comma-separated dump of saved progress
 * and session stats to the clipboard. Awake loads or seeds the persisted values and may count a
 * new opening. Update adds play time while the menu state is "play" and saves it once on leaving
 * that state. The pause and focus callbacks together decide whether a return counts as a new
 * opening, and playTime is saved under a key suffixed with the current TimesOpened.
 */
using UnityEngine;



public class surveyManager : MonoBehaviour {
    /// <summary>
    /// Static fields are shared by every instance and keep their values across scene loads within
    /// the running process.
    /// </summary>
    public static float playTime;
    public static float AdTimer = 0;
    public static int TimesOpened;
    public static float exitTime ;
    public static float comebackTime ;
    public static bool isPaused ;
    /// <summary>
    /// done makes the save in Update happen once per exit from the play state rather than every
    /// frame.
    /// </summary>
    private bool done;
    

    public StageMaker mySM;

    void Awake()
    {
        // Each of the four values is loaded when its key exists, otherwise written with a default
        // so later loads find it.
        if (PlayerPrefs.HasKey("AdTimer"))
        {
            AdTimer = (float)PPSerialization.Load("AdTimer");
        }
        else
        {
            AdTimer = 0;
            PPSerialization.Save("AdTimer", AdTimer);
        }
        if (PlayerPrefs.HasKey("exitTime"))
        {
            exitTime = (float)PPSerialization.Load("exitTime");
        }
        else
        {
            exitTime = 0;
            PPSerialization.Save("exitTime", exitTime);
        }
        if (PlayerPrefs.HasKey("comebackTime"))
        {
            comebackTime = (float)PPSerialization.Load("comebackTime");
        }
        else
        {
            comebackTime = 0;
            PPSerialization.Save("comebackTime", comebackTime);
        }
        if (PlayerPrefs.HasKey("isPaused"))
        {
            isPaused = (bool)PPSerialization.Load("isPaused");
        }
        else
        {
            isPaused = false;
            PPSerialization.Save("isPaused", isPaused);
        }
        // TimesOpened is incremented and saved, and isPaused cleared, only while
        // UserInformation.opened is false; this method does not set that flag.
        if(!UserInformation.opened)
        {
            TimesOpened=PPSerialization.intLoad("TimesOpened");
            TimesOpened++;
            PPSerialization.Save ("TimesOpened", TimesOpened);
            isPaused = false;
            PPSerialization.Save("isPaused", isPaused);
        }
    }

    public void ShowInfo()
    {
    }

    void Update()
    {
        if (MainMenuVariables.MenuState == "play")
        {
            AddPlayTime();
            done = false;
        }
        else if (!done)
        {
            done = true;
            // The key uses the current TimesOpened, so each opening gets its own entry, e.g.
            // "playTime3".
            PPSerialization.Save("playTime" + TimesOpened.ToString(), playTime);
            PPSerialization.Save("AdTimer", AdTimer);
        }
    }

    public void AddPlayTime()
    {
        playTime += Time.deltaTime;
        AdTimer += Time.deltaTime;
    }

    public void PlayedPlus()
    {
    }



    void OnApplicationFocus(bool hasFocus)
    {
        if (isPaused)
        {
            comebackTime = 0;
            // Time of day becomes seconds since midnight, e.g. 14:05:30 gives 50730.
            comebackTime += 3600 * System.DateTime.Now.Hour;
            comebackTime += 60 * System.DateTime.Now.Minute;
            comebackTime += System.DateTime.Now.Second;

            // Coming back after more than 180 seconds counts as a new opening, with its own play time.
            if (comebackTime - exitTime > 180f)
            {
                playTime = 0;
                TimesOpened=PPSerialization.intLoad("TimesOpened");
                TimesOpened++;
                PPSerialization.Save ("TimesOpened", TimesOpened);
            }

     
        }
        // isPaused is cleared on every focus change, so only the first focus event after a pause
        // compares the times.
        isPaused = false;
        PPSerialization.Save("isPaused", isPaused);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only leaving is recorded; the resume call comes before the focus check above.
        if (!pauseStatus) return;
        // Same seconds-since-midnight encoding as comebackTime, so the two can be subtracted.
        exitTime = 0;
        exitTime += 3600 * System.DateTime.Now.Hour;
        exitTime += 60 * System.DateTime.Now.Minute;
        exitTime += System.DateTime.Now.Second;
        isPaused = true;
        PPSerialization.Save("isPaused", isPaused);
        PPSerialization.Save("exitTime", exitTime);
    }

    /// <summary>
    /// cas 0 writes six per-stage sections of 300 values each, and any other value writes
    /// per-opening sections; every section starts with "*,name" and each value is comma-prefixed.
    /// </summary>
    public void exportstring(int cas)
    {
        string ss = string.Empty;
        if (cas == 0)
        {
            ss += ("*,star");
            for (int i = 0; i < 300; i++)
            {
                // Index i splits into world i/100 and stage i%100, e.g. 257 reads key "Medal2-57".
                ss += ("," + PPSerialization.intLoad("Medal" + (i / 100).ToString() + "-" + (i % 100).ToString()));
            }
            ss += ",";
            ss += ("*,playone");
            for (int i = 0; i < 300; i++)
            {
                string s = "0";
                // A missing key writes "0" instead of calling Load.
                if (PlayerPrefs.HasKey("playone" + i.ToString()))
                {
                    s = ((int)PPSerialization.Load("playone" + i.ToString())).ToString();
                }
                ss += ("," + s);
            }
            ss += ",";
            ss += ("*,playthree");
            for (int i = 0; i < 300; i++)
            {
                string s = "0";

                if (PlayerPrefs.HasKey("playthree" + i.ToString()))
                {
                    s = ((int)PPSerialization.Load("playthree" + i.ToString())).ToString();
                }
                ss += ("," + s);
            }
            ss += ",";
            ss += ("*,CpsRecord");
            for (int i = 0; i < 300; i++)
            {
                float s = 0;

                if (PlayerPrefs.HasKey("CpsRecord" + (i / 100).ToString() + "-" + (i % 100).ToString()))
                {
                    s = (float)PPSerialization.Load("CpsRecord" + (i / 100).ToString() + "-" + (i % 100).ToString());
                }
                ss += ("," + s.ToString());
            }
            ss += (",");
            ss += ("*,cpsdelta");
            for (int i = 0; i < 300; i++)
            {
                float s = PPSerialization.floatLoad("AdjConst" + (i / 100).ToString() + "-" + (i % 100).ToString());
                // The stored adjustment is scaled by 100 and rounded, e.g. 0.237 writes 24.
                ss += ("," + Mathf.RoundToInt(100 * s).ToString());
            }
            ss += (",");
            ss += ("*,InfScore");
            for (int i = 0; i < 300; i++)
            {
                int s = PPSerialization.intLoad("InfScore" + i.ToString());
                ss += ("," + s.ToString());
            }
        }
        else
        {
            ss += ("*,playTime");
            // playTime is read for indices 0 to 99 regardless of TimesOpened, rounded to whole
            // seconds.
            for (int i = 0; i < 100; i++)
            {
                float s = PPSerialization.floatLoad("playTime" + i.ToString());
                ss += ("," + Mathf.RoundToInt(s).ToString());
            }
            ss += (",");
            // The following sections run from index 0 to TimesOpened-1; a missing LastState entry
            // writes "N".
            int times = PPSerialization.intLoad("TimesOpened");
            ss += ("*,AdCount");
            for (int i = 0; i < times; i++)
            {
                int s = PPSerialization.intLoad("AdCount" + i.ToString());
                ss += ("," + s.ToString());
            }
            ss += (",");
            ss += ("*,LastState");
            for (int i = 0; i < times; i++)
            {
                string s = "N";

                if (PlayerPrefs.HasKey("LastState" + i.ToString()))
                {
                    s = (string)PPSerialization.Load("LastState" + i.ToString());
                }
                ss += ("," + s);
            }
            ss += (",");
            ss += ("*,InfCount");
            for (int i = 0; i < times; i++)
            {
                int s = 0;
                s = PPSerialization.intLoad("InfCount" + i.ToString());
                ss += ("," + s);
            }
            ss += (",");
            ss += ("*,WarpAdStart");
            for (int i = 0; i < times; i++)
            {
                int s = 0;
                s = PPSerialization.intLoad("WarpAdStart" + i.ToString());
                ss += ("," + s);
            }
        }

        // The result goes to the clipboard through UniPasteBoard; the method returns nothing.
        UniPasteBoard.SetClipBoardString(ss);
    }
}
