/*
 * Builds a path of tiles and obstacles from a queue of step codes and judges each key press
 * against a parallel queue of expected answers, while water rises below the player. In stage mode
 * the codes come from map data prefabs one stage at a time, and a tap rate is interpolated for
 * each stage. In endless mode (world 100) a generator component supplies more codes as the score
 * grows. Start and ReadyStage set everything up, Update sends key presses to AnswerJudge and moves
 * the water, and MakeTile keeps building ahead as tiles are used up. A correct answer removes the
 * heads of AnswerSheet and BoolSheet together and lowers lastIdx, so those lists and that index
 * must stay aligned; a wrong answer or the water ends the run through DelayGameOver and GameOver,
 * with progress saved through PPSerialization keys built from world and stage numbers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// As a MonoBehaviour, Unity calls Start once and Update every frame. All run state lives in the
/// fields below, and the builder, judge and water methods share them.
/// </summary>
public class StageMaker : MonoBehaviour
{
    /// <summary>
    /// Chooses the endless-mode generator (ChangeMode2 when true, ChangeMode otherwise) and which
    /// InfinityCPS table ReadyStage builds.
    /// </summary>
    public bool selmelinDiff;
    /// <summary>
    /// When true, a death saves the current answerIdx and blockIdx; when false, both saved values
    /// are reset to 0.
    /// </summary>
    public bool chance;
    /// <summary>
    /// Set by ReadyStage for world 100. It switches code loading to AddAnswers1 and water to
    /// moveWaterInf, and it skips flags, time records and the tree-folder blend.
    /// </summary>
    public bool infinitymode;
    public int worldNumber;
    public heartManager myHM;
    /// <summary>
    /// count is the number of speedList entries per water segment in moveWater; a segment lasts
    /// CountAdj * count / stage tap rate seconds. Locals named count in ReadyStage and infinityWarp
    /// shadow it.
    /// </summary>
    public float count, SpeedWhenNotUp, SpeedWhenUp;
    /// <summary>
    /// moveWater sums count entries at a time and removes them; the sum times option.hps is added
    /// to the water's next target height.
    /// </summary>
    public List<float> speedList;
    public float speedTotal, waterSpeed, stageTime, nowTime;
    public List<GameObject> playerList;
    public GameObject[] playerArray;
    public List<GameObject> obstacles;
    public GameObject[] obstacleArray;
    public ParticleSystem fin;
    public string themename;
    public int themeType;
    public Option option;
    public followPlayer myCamS;
    /// <summary>
    /// Queue of step codes still ahead of the player, where index 0 is the step the next key press
    /// answers. AddAnswers or AddAnswers1 append codes, AnswerJudge removes one per correct answer,
    /// and MakeTile reads from lastIdx onward to build.
    /// </summary>
    public List<int> AnswerSheet;
    public int StageLength;
    /// <summary>
    /// Point where MakeTile places the next tile; each built tile moves it on by positionAdder.
    /// </summary>
    public Vector3 lastPosition;
    /// <summary>
    /// Offset from one tile to the next: 0.5 along x, or along z once turned, plus option.hps
    /// upward, so every plain step climbs.
    /// </summary>
    public Vector3 positionAdder;
    public GameObject player;
    public bool whatAnswer;
    /// <summary>
    /// Expected key for each code in AnswerSheet, index for index: true means the left arrow or
    /// Spacekey, false the right arrow or Jkey. MakeTile appends one entry for each code it
    /// consumes, which keeps the two lists the same length over the built part.
    /// </summary>
    public List<bool> BoolSheet;
    public GM myGM;
    public GameObject nowTile;
    /// <summary>
    /// Built tiles the player has not reached yet, in path order; MovePlayer and the goal, hurdle
    /// and rail answers move the player onto tileList[0] and remove it.
    /// </summary>
    public List<GameObject> tileList;
    public List<GameObject> FloatObjects;
    /// <summary>
    /// Direction MakeTile is laying tiles in. It flips at each turn code as that code is built, so
    /// it can be several turns ahead of the player.
    /// </summary>
    public bool turned;
    /// <summary>
    /// Direction the player currently faces, flipped only when a turn code is answered; the death
    /// throws read it instead of turned.
    /// </summary>
    public bool playerTurned;
    public int totalTiles;
    public Image filler;
    /// <summary>
    /// Fireworks, obstacles, rails, trains, carts, boxes and elevators in path order. The answer
    /// and death handlers act on obstacleList[0] and remove entries as the player passes them.
    /// </summary>
    public List<GameObject> obstacleList;
    /// <summary>
    /// Pop obstacles from code 103, used in order by RightAnswerFor2 and triggered ahead of time by
    /// ActionOnStep.
    /// </summary>
    public List<GameObject> PopobstacleList;
    public List<GameObject> flagList;
    /// <summary>
    /// Stage index being played in each world. Start sizes it to 5 and loads worlds 0 to 2 from
    /// prefs, and the goal handler increments lastStage[worldNumber].
    /// </summary>
    public int[] lastStage;
    public float life;
    /// <summary>
    /// Goal heights: ReadyStage adds the start level and each goal code built by MakeTile adds its
    /// tile height. The goal handler removes index 0, so stageHeight[1] is the goal height that
    /// moveWater aims above at the end of the current stage.
    /// </summary>
    public List<float> stageHeight;
    public int maxStage;
    public float StageTimer;
    public int stage;
    /// <summary>
    /// Target taps per second for each stage of the world, filled in ReadyStage. It drives the
    /// water speed, the time limits and the medal thresholds.
    /// </summary>
    public List<float> ClickPerSec;
    public List<int> TreasureIdList;
    public List<GameObject> TreasureList;
    public GameObject turntable;
    /// <summary>
    /// mytimer value at each correct answer.
    /// </summary>
    List<float> touches = new List<float>();
    /// <summary>
    /// Pending QueClass items. Each judged answer counts every item down, and an item plays when
    /// its CountDown is 0.
    /// </summary>
    public List<QueClass> queList;
    /// <summary>
    /// Index of the last stage whose codes were appended; AddAnswers reads child
    /// worldNumber-(loadedStage+1) next.
    /// </summary>
    int loadedStage;
    /// <summary>
    /// answerIdxCount counts correct answers in the current stage, and answerIdx copies it whenever
    /// the player moves onto a tile. blockIdx counts those moves and obstacleIdx counts obstacles
    /// passed; the goal resets answerIdx, answerIdxCount and blockIdx to 0.
    /// </summary>
    public int answerIdx, answerIdxCount, blockIdx, obstacleIdx;
    /// <summary>
    /// Endless-mode points of (score, taps per second); moveWaterInf interpolates between them.
    /// </summary>
    List<Vector2> InfinityCPS;
    public List<string> worldcharacter1, worldcharacter2, worldcharacter3;
    public GameObject firework;
    /// <summary>
    /// Seconds spent in play while alive.
    /// </summary>
    float mytimer;
    /// <summary>
    /// Saved best time of the current stage, or 9999 when none is saved, so any finish faster than
    /// 9999 s counts as a record.
    /// </summary>
    public float TimeRecord;
    /// <summary>
    /// Seconds of the current stage, counted only while RealStart is set; reset by the goal and by
    /// ZZZShowKeys.
    /// </summary>
    public float GameTime;
    /// <summary>
    /// Code count of each loaded stage, oldest first. Index 0 is the stage being played, and
    /// resetTimervalue and the medal calculation read it.
    /// </summary>
    public List<int> AnswerSheetLength;

    public float MaxinumGameTime, TimeLimit3, TimeLimit2;
    /// <summary>
    /// Smoothed tapping speed. cpsPowerUpdate moves it toward a value between about 0 and 0.67, and
    /// CheckAnswer2 shrinks it each frame; death throws get stronger as it grows.
    /// </summary>
    float cpsPower;
    /// <summary>
    /// Stage number shown on the next flag that MakeTile builds for code 97.
    /// </summary>
    int flagcount;
    /// <summary>
    /// Recomputes the time limits from AnswerSheetLength[0] and the stage tap rate. MaxinumGameTime
    /// is (maxLife*4 + codes) / max(1, rate): with maxLife 2, 70 codes and rate 5 it is (8+70)/5 =
    /// 15.6. The other two limits divide int by int before storing, so 70 codes give TimeLimit3 10
    /// and TimeLimit2 11. ReadyStage calls this after ClickPerSec exists, and the goal calls it
    /// after dropping the cleared stage's length.
    /// </summary>
    private void resetTimervalue()
    {
        MaxinumGameTime = (maxLife * 4 + AnswerSheetLength[0]) / Mathf.Max(1, ClickPerSec[lastStage[worldNumber]]);
        TimeLimit3 = AnswerSheetLength[0] / 7;
        TimeLimit2 = AnswerSheetLength[0] / 6;
    }
    /// <summary>
    /// Appends the codes of stages loadedStage+1 up to k, never past 99, each read from the child
    /// named worldNumber-stage of the world's map data prefab. ReadyStage sets loadedStage to
    /// lastStage-1 and asks for loadedStage+5, so at lastStage 3 it loads children 3 to 7. Each
    /// goal code built by MakeTile asks for one more. A k at or below loadedStage adds nothing.
    /// </summary>
    private void AddAnswers(int k)
    {
        int goal = Mathf.Min(99, k);
        while(loadedStage < goal)
        {
            List<int> ttt = new List<int>(Resources.Load<GameObject>("MapData/mapdata" + worldNumber).transform.Find(worldNumber + "-" + (loadedStage + 1)).GetComponent<MapData>().AnswerSheet);
            // AnswerSheetLength gets one entry per stage, removed on that stage's goal.
            AnswerSheetLength.Add(ttt.Count);
            foreach (int nnn in ttt)
            {
                AnswerSheet.Add(nnn);
            }
            loadedStage++;
        }
    }

    private void AddAnswers1(int k)
    {
        // Endless mode asks the generator for answer codes covering the range from the current
        // score to score+k. Which generator is used depends on selmelinDiff.
        int goal = Mathf.RoundToInt(myGM.score) + k;
        if (selmelinDiff)
        {
            List<int> ca = GetComponent<ChangeMode2>().SetValueNBuildMap(Mathf.RoundToInt(myGM.score), goal);
            foreach (int nnn in ca)
            {
                AnswerSheet.Add(nnn);
            }
        }
        else
        {
            List<int> ca = GetComponent<ChangeMode>().SetValueNBuildMap(Mathf.RoundToInt(myGM.score), goal);
            foreach (int nnn in ca)
            {
                AnswerSheet.Add(nnn);
            }
        }
    }

    public GameObject[] tutoPanel;
    public GameObject warpPopup;
    public Text warpText;

    int skinopened;
    List<int> openObstSkinNumber;
    public int countTiles;
    Dictionary<string, Animator> ag = new Dictionary<string, Animator>();
    public float adder;
    public int lastIdx;
    float decoTileHeight;
    bool decoTurnedRec;
    int decocount;
    List<float> decoThemeCenter;
    int decoreservation;
    Vector3 LastTP0;
    Vector3 LastTP1;
    float longdel = 1.5f;
    float shortdel = 1f;
    public GameObject[] TestTrees;
    public GameObject[] TestTrees2;
    public GameObject[] TestTrees3;
    public List<int> flatTiles = new List<int> { 101, 106, 110, 111, 112 };
    bool DontGoUp;
    public List<GameObject> cloud;

    /// <summary>
    /// Shows tutorial k once: it returns at once if UserInformation.tutorial[k] is set, and sets it
    /// otherwise. Callers pass !BoolSheet[0], so right is true when the next step expects the right
    /// arrow. That case shows panel 0 and clears RealStart; the other shows panel 1 and sets
    /// RealStart. Only the goal handler saves the flags to prefs.
    /// </summary>
    private void ShowTutoPanel(bool right, int k)
    {
        if (!UserInformation.tutorial[k])
        {
            if (right)
            {
                RealStart = false;
                tutoPanel[0].SetActive(true);
            }
            else
            {
                RealStart = true;
                tutoPanel[1].SetActive(true);
            }
            UserInformation.tutorial[k] = true;
        }
    }
    

    /// <summary>
    /// In world 100, half the time, this offers a warp to half the best score, rounded (a best of
    /// 300 gives 150), and hides the keys until the warp ends. In other worlds it shows the first
    /// tutorial for the first step's expected key.
    /// </summary>
    public void ShowWarp()
    {
        if(UserInformation.nowWorld == 100)
        {
            if (CoinToss(0.5f))
            {
                warpPopup.SetActive(true);
                warpText.text = "바로 " + Mathf.RoundToInt(UserInformation.bestscore / 2f).ToString() + "점으로";
                keys.SetActive(false);
            }
        }
        else
        {
            ShowTutoPanel(!BoolSheet[0], 0);
        }

    }

    /// <summary>
    /// Adds one to a warp counter stored under a key tied to surveyManager.TimesOpened, then waits
    /// 10 seconds before warping.
    /// </summary>
    IEnumerator DelayedWarp()
    {
        int ic = PPSerialization.intLoad("WarpAdStart" + surveyManager.TimesOpened);
        PPSerialization.Save("WarpAdStart" + surveyManager.TimesOpened, ic + 1);
        yield return new WaitForSeconds(10f);
        warp();
    }

    public void DelayedWarping()
    {
        StartCoroutine(DelayedWarp());
    }
        
    /// <summary>
    /// Hides the offer and climbs automatically to half the best score.
    /// </summary>
    public void warp()
    {
        warpPopup.SetActive(false);
        StartCoroutine(infinityWarp(Mathf.RoundToInt(UserInformation.bestscore / 2f)));
    }

    /// <summary>
    /// Climbs howmany steps without input. option.untouchable makes AnswerJudge accept every
    /// answer, and the keys come back only at the end. Each wait is max(1/120, 1/(3+remaining))
    /// seconds: 1/120 s while 117 or more remain, 1/53 s at 50 left and 1/8 s at 5 left, so the
    /// climb slows near the end.
    /// </summary>
    IEnumerator infinityWarp(int howmany)
    {
        int count = howmany;
        RealStart = true;
        option.untouchable = true;
        while (count > 0)
        {
            yield return new WaitForSeconds(Mathf.Max(1f / 120f, 1f / (3 + count)));
            AnswerJudge(true);
            count--;
            // RealStart is cleared for the last ten steps. This stops GameTime and moveWaterInf
            // until the right arrow, Jkey or Spacekey sets it again.
            if (count < 10)
            {
                RealStart = false;
            }
        }
        keys.SetActive(true);
        option.untouchable = false;
    }

    /// <summary>
    /// Selects world k and saves it; 999 does nothing. For stage worlds the world's page becomes
    /// lastStage[k] / 9 in integer division, so stage 20 opens page 2, and k must be a valid index
    /// of both lastStage and WorldScroll.
    /// </summary>
    public void ZButoon(int k)
    {
        if (k == 999)
        {
        }
        else
        {
            UserInformation.nowWorld = k;
            if (k != 100)
            {
                WorldScroll[k].GetComponent<pageScript>().pageNumber = lastStage[k] / 9;
            }
            PPSerialization.Save("nowWorld", k);
        }
    }

    /// <summary>
    /// Sets and saves the stage to play in the current world. Because it indexes lastStage with
    /// nowWorld, it only works while a stage world (not 100) is selected.
    /// </summary>
    public void ZSTButoon(int k)
    {
        PPSerialization.Save("lastStage" + UserInformation.nowWorld, k);
        lastStage[UserInformation.nowWorld] = k;
    }

    /// <summary>
    /// Loads the saved stage of worlds 0 to 2 and writes 0 for any world with no saved key; slots 3
    /// and 4 stay 0. It then prepares the selected world.
    /// </summary>
    void Start()
    {
        lastStage = new int[5];
        for (int i = 0; i < 3; i++)
        {
            if (PlayerPrefs.HasKey("lastStage" + i.ToString()))
                lastStage[i] = (int)PPSerialization.Load("lastStage" + i.ToString());
            else
            {
                lastStage[i] = 0;
                PPSerialization.Save("lastStage" + i.ToString(), 0);
            }
        }
        ReadyStage(UserInformation.nowWorld);
    }

    /// <summary>
    /// Prepares world k for play. It loads theme trees, lighting, records, tap-rate tables, codes
    /// and obstacle skins, places the player, water and start platform, and builds the first tiles.
    /// The order matters: ChoosePlayer runs before anything uses the player's position, codes and
    /// skinopened exist before MakeTile, DecideTestTree picks trees before MakeTile decorates, and
    /// ClickPerSec is filled before resetTimervalue.
    /// </summary>
    public void ReadyStage(int k)
    {
        worldNumber = k;
        themeType = k;
        // Every tree set starts from folder 0; in stage mode DecideTestTree replaces them below.
        TestTrees = Resources.LoadAll<GameObject>("Theme_" + themename + "_" + themeType + "/trees/" + 0);
        TestTrees2 = Resources.LoadAll<GameObject>("Theme_" + themename + "_" + themeType + "/trees2/" + 0);
        TestTrees3 = Resources.LoadAll<GameObject>("Theme_" + themename + "_" + themeType + "/trees3/" + 0);
        // World 2 turns the directional light off only when UserInformation.opened; every other
        // world turns it on.
        if (k == 2)
        {
            if (UserInformation.opened)
            {
                GameObject.Find("Directional Light").SetActive(false);

            }
        }
        else
        {
            GameObject.Find("Directional Light").SetActive(true);
        }
        // World 100 counts an endless attempt in prefs only when UserInformation.opened.
        if (k == 100)
        {
            infinitymode = true;
            if (UserInformation.opened)
            {
                PPSerialization.Save("LastState" + surveyManager.TimesOpened, "TryInf");
                int ic = PPSerialization.intLoad("InfCount" + surveyManager.TimesOpened);
                PPSerialization.Save("InfCount" + surveyManager.TimesOpened, ic + 1);
            }
            
            //infinite mode
        }
        else
        {
            // The starting direction comes from the map data child of the stage being played,
            // worldNumber-lastStage.
            turned = Resources.Load<GameObject>("MapData/mapdata" + worldNumber).transform.Find(worldNumber + "-" + (lastStage[worldNumber])).GetComponent<MapData>().turned;
            playerTurned = turned;
            if (UserInformation.opened)
            {
                PPSerialization.Save("LastState" + surveyManager.TimesOpened, "Try" + worldNumber.ToString() + "-" + lastStage[worldNumber]);
            }

            infinitymode = false;
            if (!PlayerPrefs.HasKey("AdjConst")) { PPSerialization.Save("AdjConst", new float[15, 300]); }
            if (!PlayerPrefs.HasKey("TrialHistory")) { PPSerialization.Save("TrialHistory", new int[15, 300]); }

            // Per-stage tuning values: AdjConst is added to the tap rate in moveWater2, and
            // TrialHistory counts failed tries. wateradj writes both.
            AdjConst = PPSerialization.floatLoad("AdjConst" + worldNumber + "-" + lastStage[worldNumber]);
            TrialHistory = PPSerialization.intLoad("TrialHistory" + worldNumber + "-" + lastStage[worldNumber]);

            // Without a saved record, TimeRecord is 9999, so the first finish beats it.
            if (PlayerPrefs.HasKey("TimeRecord" + worldNumber + "-" + lastStage[worldNumber]))
            {
                TimeRecord = (float)PPSerialization.Load("TimeRecord" + worldNumber + "-" + lastStage[worldNumber]);
                Debug.Log(TimeRecord.ToString() + "./// timerecord loaded");
            }
            else
            {
                TimeRecord = 9999;
                Debug.Log(TimeRecord.ToString() + "./// timerecord not loaded");
            }
        }
        // The score and step count restart on every ReadyStage call.
        myGM.score = 0;
        WalkCount = 0;
        // This local 50 spaces the default endless table: scores 0, 50, 100, 150, 200, 500 and
        // 1000 map to 4, 4.5, 5.5, 6.5, 7.5, 8.5 and 13 taps per second. Between points
        // moveWaterInf interpolates, so score 75 gives 5.
        float count = 50;
        
        if (!selmelinDiff)
        {
            InfinityCPS = new List<Vector2>()
            {
                new Vector2(0,4),
                new Vector2(count,4.5f),
                new Vector2(count*2,5.5f),
                new Vector2(count*3,6.5f),
                new Vector2(count*4,7.5f),
                new Vector2(count*10,8.5f),
                new Vector2(count*20,13f)
            };
            //InfinityCPS difficulty
        }
        else
        {
            // In the alternative table, score 375 lies halfway between (250, 5.5) and (500, 8),
            // giving 6.75.
            InfinityCPS = new List<Vector2>()
            {
                new Vector2(0,3.5f),
                new Vector2(250,5.5f),
                new Vector2(500,8f),
                new Vector2(800,10f),
                new Vector2(1000,11)
            };
        }
        FloatObjects = new List<GameObject>();
        // Tiles run along x at first, or along z when the stage starts turned.
        positionAdder = new Vector3(0.5f, option.hps, 0);
        if (turned)
        {
            positionAdder = new Vector3(0, option.hps, 0.5f);
        }
        lastPosition = Vector3.zero + new Vector3(0,0,0);
        ChoosePlayer();
        // The water starts 2 below the player, or maxLife below when diffWaterSystem is set.
        water.transform.position = player.transform.position - new Vector3(0, 2f, 0f);
        if (diffWaterSystem)
        {
            water.transform.position = player.transform.position - new Vector3(0, maxLife, 0);
        }
        // The first goal height is the start level, one option.hps below the origin.
        stageHeight.Add(0 - option.hps + 0);
        // lifeGauge is the gap kept between player and water in moveWater2 and moveWaterInf, and
        // every run starts with 2.
        lifeGauge = 2;
        if (!infinitymode)
        {
            // Pointing loadedStage one below the current stage makes AddAnswers start at the
            // current stage and queue it plus four more.
            loadedStage = lastStage[worldNumber] - 1;
            AddAnswers(loadedStage + 5);

            List<Vector2> cp = new List<Vector2>(Resources.Load<GameObject>("MapData/World" + worldNumber).GetComponent<MapData>().cps);
            maxStage = Resources.Load<GameObject>("MapData/World" + worldNumber).GetComponent<MapData>().WorldLength;
            ClickPerSec = new List<float>();
            // For each stage index i, which becomes the last cps point with x <= i (0 if none),
            // and the rate is lerped toward the next point; past the last point that point's y is
            // used. With points (0,3) and (10,5), stage 4 gets 3 + 2*0.4 = 3.8 and stage 12 gets
            // 5. Mathf.Lerp clamps t to 0..1, so stages before the first point get its y.
            for (int i = 0; i < maxStage; i++)
            {
                float who = 0;
                int which = 0;
                for(int j = 0; j < cp.Count; j++)
                {
                    if(cp[j].x <= i)
                    {
                        which = j;
                    }
                }
                if(which == cp.Count - 1)
                {
                    who = cp[which].y;
                }
                else
                {
                    who = Mathf.Lerp(cp[which].y, cp[which + 1].y, (i - cp[which].x) / (cp[which + 1].x - cp[which].x));
                }
                ClickPerSec.Add(who);
            }
            // Obstacle skins of this world. skinopened counts unlock stages at or below the
            // current stage, and code 102 in MakeTile picks randomly among the first skinopened
            // entries of obstacles.
            obstacleArray = Resources.LoadAll<GameObject>("MapData/ObstacleSkin/" + worldNumber);
            obstacles = obstacleArray.ToList();
            openObstSkinNumber = new List<int>(Resources.Load<GameObject>("MapData/World" + worldNumber).GetComponent<MapData>().UnlockObstacleSkin);

            skinopened = 0;
            for (int i = 0; i < openObstSkinNumber.Count; i++)
            {
                if (openObstSkinNumber[i] <= lastStage[worldNumber])
                {
                    skinopened++;
                    Debug.Log(openObstSkinNumber[i]);
                }
            }
        }
        else
        {
            // Endless mode starts with codes covering the next 700 points. It uses skin folder 0
            // and world 2's unlock list, opening one fewer skin than that list holds.
            AddAnswers1(700);
            obstacleArray = Resources.LoadAll<GameObject>("MapData/ObstacleSkin/" + 0);
            obstacles = obstacleArray.ToList();
            openObstSkinNumber = new List<int>(Resources.Load<GameObject>("MapData/World" + 2).GetComponent<MapData>().UnlockObstacleSkin);
            skinopened = openObstSkinNumber.Count - 1;
        }
        // The player starts one step behind and one option.hps below the origin, where the first
        // built tile goes.
        player.transform.position = lastPosition - positionAdder + new Vector3(0, 0, 0);
        // Seven long tiles form the start platform. All start at the player; in stage mode the
        // block below spreads them 0.5 apart backward along the path, while in endless mode they
        // stay at the player's position.
        GameObject longtile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/longtile"));
        GameObject longtile2 = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/longtile"));
        GameObject longtile3 = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/longtile"));
        GameObject longtile4 = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/longtile"));
        GameObject longtile5 = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/longtile"));
        GameObject longtile6 = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/longtile"));
        GameObject longtile7 = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/longtile"));
        longtile.transform.position = player.transform.position + new Vector3(0, 0, 0);
        longtile2.transform.position = player.transform.position + new Vector3(0, 0, 0);
        longtile3.transform.position = player.transform.position + new Vector3(0, 0, 0);
        longtile4.transform.position = player.transform.position + new Vector3(0, 0, 0);
        longtile5.transform.position = player.transform.position + new Vector3(0, 0, 0);
        longtile6.transform.position = player.transform.position + new Vector3(0, 0, 0);
        longtile7.transform.position = player.transform.position + new Vector3(0, 0, 0);
        if (!infinitymode)
        {
            GameObject Flag = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/flag"));
            // The flag's digit children show stage lastStage+1: the ones digit is (n % 10) and the
            // tens digit (n % 100 / 10), so stage index 11 shows 2 and 1. flagcount is one higher
            // for the first flag that MakeTile builds.
            GameObject flagSki = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/" + ((lastStage[worldNumber] + 1) % 10)));
            GameObject flagSki2 = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/" + ((lastStage[worldNumber] + 1) % 100 / 10)));
            flagcount = lastStage[worldNumber] + 2;
            // When turned, the platform, flag and player are rotated -90 degrees about y, and the
            // platform spreads along -z instead of -x.
            if (turned)
            {
                longtile.transform.eulerAngles = new Vector3(0, -90f, 0);
                longtile2.transform.eulerAngles = new Vector3(0, -90f, 0);
                longtile3.transform.eulerAngles = new Vector3(0, -90f, 0);
                longtile4.transform.eulerAngles = new Vector3(0, -90f, 0);
                longtile5.transform.eulerAngles = new Vector3(0, -90f, 0);
                longtile6.transform.eulerAngles = new Vector3(0, -90f, 0);
                longtile7.transform.eulerAngles = new Vector3(0, -90f, 0);
                longtile2.transform.position -= new Vector3(0, 0, 0.5f * 1f);
                longtile3.transform.position -= new Vector3(0, 0, 0.5f * 2f);
                longtile4.transform.position -= new Vector3(0, 0, 0.5f * 3f);
                longtile5.transform.position -= new Vector3(0, 0, 0.5f * 4f);
                longtile6.transform.position -= new Vector3(0, 0, 0.5f * 5f);
                longtile7.transform.position -= new Vector3(0, 0, 0.5f * 6f);
                flagSki.transform.SetParent(Flag.transform);
                flagSki2.transform.SetParent(Flag.transform);
                flagSki.transform.localPosition = new Vector3(-0.04f, 1.33f, -0.27f);
                flagSki2.transform.localPosition = new Vector3(-0.04f, 1.33f, +0.27f);
                Flag.transform.position = longtile.transform.position;
                Flag.transform.eulerAngles = new Vector3(0, -90, 0);
                player.transform.eulerAngles = new Vector3(0, -90, 0);
            }
            else
            {
                longtile2.transform.position -= new Vector3(0.5f * 1, 0, 0);
                longtile3.transform.position -= new Vector3(0.5f * 2f, 0, 0);
                longtile4.transform.position -= new Vector3(0.5f * 3, 0, 0);
                longtile5.transform.position -= new Vector3(0.5f * 4, 0, 0);
                longtile6.transform.position -= new Vector3(0.5f * 5f, 0, 0);
                longtile7.transform.position -= new Vector3(0.5f * 6f, 0, 0);
                flagSki.transform.SetParent(Flag.transform);
                flagSki2.transform.SetParent(Flag.transform);
                flagSki.transform.localPosition = new Vector3(-0.04f, 1.33f, -0.27f);
                flagSki2.transform.localPosition = new Vector3(-0.04f, 1.33f, +0.27f);
                Flag.transform.position = longtile.transform.position;
            }
        }

        // Only the first platform tile gets a pillar.
        makeBase(longtile);
        
        LastTP0 = longtile.transform.position + new Vector3(0, -0.5f, 1f);
        if (!infinitymode)
        {
            DecideTestTree();
        }
        // Builds up to 80 tiles, or fewer if the queued codes run out first.
        MakeTile(80);
        if (!infinitymode)
        {
            resetTimervalue();
        }
        if (option.autoClick)
        {
            StartCoroutine(AutoAnswer());
        }
        // Destroys every scene object tagged mapdata.
        GameObject[] deleteee = GameObject.FindGameObjectsWithTag("mapdata");
        if (deleteee.Length > 0)
        {
            foreach (GameObject delll in deleteee)
            {
                Destroy(delll);
            }
        }
        queList = new List<QueClass>();
        nowWatergoal = -2;
        // The first ten obstacles tagged Object get their sound flag set. AnswerJudge repeats this
        // after each correct answer, so the nearest ten stay flagged.
        for (int i = 0; i < Mathf.Min(obstacleList.Count, 10); i++)
        {
            if (obstacleList[i].tag == "Object")
            {
                obstacleList[i].transform.GetChild(0).GetComponent<FXspeaker>().makesound = true;
            }
        }
    }
    /// <summary>
    /// Returns true with probability k, so 0.5 is an even toss.
    /// </summary>
    bool CoinToss(float k)
    {
        bool yeayea = false;
        if(UnityEngine.Random.Range(0f,1f) < k)
        {
            yeayea = true;
        }
        return yeayea;
    }

    /// <summary>
    /// Chooses the tree folder for decorations from where = lastStage * 0.01, measured against
    /// centres 0, 0.25 and 0.5. From stage 50 on, folder 2 is used every time. Between two centres
    /// the choice is random, so neighbouring folders blend over a range of stages.
    /// </summary>
    public void DecideTestTree()
    {
        decoThemeCenter = new List<float> { 0, 0.25f, 0.5f };
        float where = lastStage[worldNumber] * 0.01f;
        int after = 0;
        int now = 0;
        if (where >= decoThemeCenter[decoThemeCenter.Count-1])
        {
            now = decoThemeCenter.Count - 1;
        }
        else
        {
            // after stops at the first centre above where. Centre 0 is at or below any
            // non-negative where, so after is at least 1 here.
            while (decoThemeCenter[after] <= where)
            {
                after++;
            }
            if (after == 0)
            {
                now = 0;
            }
            else
            {
                // distnow is the distance from where to the upper centre, as a fraction of the
                // gap, and the lower folder's chance is clamp01((distnow-0.4)*5). Stage 10 gives
                // distnow 0.6 and chance 1 (folder 0); stage 14 gives 0.44 and chance 0.2; stage
                // 20 gives 0.2 and chance 0 (folder 1).
                float distnow = (decoThemeCenter[after] - where) / (decoThemeCenter[after] - decoThemeCenter[after-1]);
                if(UnityEngine.Random.Range(0f,1f) < Mathf.Clamp01((distnow - 0.4f) * 5))
                {
                    now = after - 1;
                }
                else
                {
                    now = after;
                }
            }
        }

        TestTrees = Resources.LoadAll<GameObject>("Theme_" + themename + "_" + themeType + "/trees/" + now);
        TestTrees2 = Resources.LoadAll<GameObject>("Theme_" + themename + "_" + themeType + "/trees2/" + now);
        TestTrees3 = Resources.LoadAll<GameObject>("Theme_" + themename + "_" + themeType + "/trees3/" + now);
    }

    /// <summary>
    /// Places side decoration for the tile at zeropoint with code id: sheets, trees and pillars
    /// beside the path at decoTileHeight rather than the tile's own height. decocount drops on
    /// every call, and a patch is placed only while it is below 0. MakeTile resets decocount to 0,
    /// and a large patch sets it to andect-1, so the next andect-1 calls place nothing.
    /// </summary>
    public void DecoTile(Vector3 zeropoint, int id)
    {
        decocount--;
        // Decoration height stays fixed until the path climbs 2.25 above it, then drops to 1.5
        // below the build point. With decoTileHeight 0.5 and build height 3, 0.5 <= 0.75, so it
        // resets to 1.5.
        if(decoTileHeight <= lastPosition.y - 2.25f)
        {
            decoTileHeight = lastPosition.y - 1.5f;
        }

        // A turn code gets one sheet set diagonally off the corner, with a tree on it and a pillar
        // under it; the method returns without a side patch.
        if(id == 100)
        {
            GameObject decochange = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
            if (turned)
            {
                decochange.transform.position = new Vector3(zeropoint.x - 0.75f, decoTileHeight + 0.25f, zeropoint.z + 0.25f);
            }
            else
            {
                decochange.transform.position = new Vector3(zeropoint.x + 0.25f, decoTileHeight + 0.25f, zeropoint.z - 0.75f);
            }
            if (CoinToss(1))
            {
                GameObject gameObject = GameObject.Instantiate(TestTrees[UnityEngine.Random.Range(0,TestTrees.Length)]);
                gameObject.transform.position = decochange.transform.position;
            }
            makeBase(decochange);
            return;
        }

        // In stage mode the second toss overwrites the first. A 3-row patch therefore needs the
        // first toss to hit and the second to miss (0.02 * 0.95 = 1.9 %), and a 2-row patch comes
        // from the second toss alone (5 %). Otherwise andect stays 0 and one row of three trees is
        // placed; endless mode always places that single row.
        int andect = 0;
        if (!infinitymode)
        {
            if (CoinToss(0.02f)) { andect = 3; }
            if (CoinToss(0.05f)) { andect = 2; }
        }
        // height is the offset ahead along the path and width the sideways offset. On an x path
        // the first row sits at x+2 and spans z-1, z-1.5 and z-2.
        float height = 2f;
        float width = 1f;
        if (CoinToss(1) & decocount < 0)
        {
            List<GameObject> andeco = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                GameObject decoandeco = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                andeco.Add(decoandeco);
            }
            // On a z path the same layout is mirrored: rows run across x, starting 2 ahead in z.
            if (turned)
            {
                andeco[0].transform.position = new Vector3(zeropoint.x - width, decoTileHeight, zeropoint.z + height); andeco[1].transform.position = new Vector3(zeropoint.x - width - 0.5f, decoTileHeight, zeropoint.z + height); andeco[2].transform.position = new Vector3(zeropoint.x - width - 1, decoTileHeight, zeropoint.z + height);
                if (andect == 3)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        GameObject decoandeco = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                        andeco.Add(decoandeco);
                    }
                    andeco[3].transform.position = new Vector3(zeropoint.x - width, decoTileHeight, zeropoint.z + 0.5f + height); andeco[4].transform.position = new Vector3(zeropoint.x - width - 0.5f, decoTileHeight, zeropoint.z + 0.5f + height); andeco[5].transform.position = new Vector3(zeropoint.x - width - 1, decoTileHeight, zeropoint.z + 0.5f + height);
                    andeco[6].transform.position = new Vector3(zeropoint.x - width, decoTileHeight, zeropoint.z + 1f + height); andeco[7].transform.position = new Vector3(zeropoint.x - width - 0.5f, decoTileHeight, zeropoint.z + 1f + height); andeco[8].transform.position = new Vector3(zeropoint.x - width - 1, decoTileHeight, zeropoint.z + 1f + height);
                    // A tree from the third set stands on the middle row's centre sheet, and the
                    // loop puts pillars under all nine sheets, three per column.
                    GameObject asdf = GameObject.Instantiate(TestTrees3[UnityEngine.Random.Range(0, TestTrees3.Length)]);
                    asdf.transform.position = andeco[1].transform.position + new Vector3(0, 0, 0.5f);
                    for (int i = 0; i < 3; i++)
                    {
                        makeBase(andeco[i]);
                        makeBase(andeco[i].transform.position + new Vector3(0, 0, 0.5f));
                        makeBase(andeco[i].transform.position + new Vector3(0, 0, 1f));
                    }
                }
                else if (andect == 2)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        GameObject decoandeco = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                        andeco.Add(decoandeco);
                    }
                    andeco[3].transform.position = new Vector3(zeropoint.x - width, decoTileHeight, zeropoint.z + 0.5f + height); andeco[4].transform.position = new Vector3(zeropoint.x - width - 0.5f, decoTileHeight, zeropoint.z + 0.5f + height); andeco[5].transform.position = new Vector3(zeropoint.x - width - 1, decoTileHeight, zeropoint.z + 0.5f + height);
                    // A tree from the second set sits between the two rows, and the loop puts six
                    // pillars under them.
                    GameObject asdf = GameObject.Instantiate(TestTrees2[UnityEngine.Random.Range(0, TestTrees2.Length)]);
                    asdf.transform.position = andeco[1].transform.position + new Vector3(0.25f, 0, 0.25f);
                    for (int i = 0; i < 3; i++)
                    {
                        makeBase(andeco[i]);
                        makeBase(andeco[i].transform.position + new Vector3(0, 0, 0.5f));
                    }
                }
            }
            else
            {
                andeco[0].transform.position = new Vector3(zeropoint.x + height, decoTileHeight, zeropoint.z - width); andeco[1].transform.position = new Vector3(zeropoint.x + height, decoTileHeight, zeropoint.z - width - 0.5f); andeco[2].transform.position = new Vector3(zeropoint.x + height, decoTileHeight, zeropoint.z - width - 1);
                if (andect == 3)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        GameObject decoandeco = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                        andeco.Add(decoandeco);
                    }
                    andeco[3].transform.position = new Vector3(zeropoint.x + 0.5f + height, decoTileHeight, zeropoint.z - width); andeco[4].transform.position = new Vector3(zeropoint.x + 0.5f + height, decoTileHeight, zeropoint.z - width - 0.5f); andeco[5].transform.position = new Vector3(zeropoint.x + 0.5f + height, decoTileHeight, zeropoint.z - width - 1);
                    andeco[6].transform.position = new Vector3(zeropoint.x + 1f + height, decoTileHeight, zeropoint.z - width); andeco[7].transform.position = new Vector3(zeropoint.x + 1f + height, decoTileHeight, zeropoint.z - width - 0.5f); andeco[8].transform.position = new Vector3(zeropoint.x + 1f + height, decoTileHeight, zeropoint.z - width - 1);
                    GameObject asdf = GameObject.Instantiate(TestTrees3[UnityEngine.Random.Range(0, TestTrees3.Length)]);
                    asdf.transform.position = andeco[1].transform.position + new Vector3(0.5f, 0, 0f);
                    for (int i = 0; i < 3; i++)
                    {
                        makeBase(andeco[i]);
                        makeBase(andeco[i].transform.position + new Vector3(0.5f, 0, 0f));
                        makeBase(andeco[i].transform.position + new Vector3(1f, 0, 0f));
                    }
                }
                else if (andect == 2)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        GameObject decoandeco = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                        andeco.Add(decoandeco);
                    }
                    andeco[3].transform.position = new Vector3(zeropoint.x + 0.5f + height, decoTileHeight, zeropoint.z - width); andeco[4].transform.position = new Vector3(zeropoint.x + 0.5f + height, decoTileHeight, zeropoint.z - width - 0.5f); andeco[5].transform.position = new Vector3(zeropoint.x + 0.5f + height, decoTileHeight, zeropoint.z - width - 1);
                    GameObject asdf = GameObject.Instantiate(TestTrees2[UnityEngine.Random.Range(0, TestTrees2.Length)]);
                    asdf.transform.position = andeco[1].transform.position + new Vector3(0.25f, 0, 0.25f);
                    for (int i = 0; i < 3; i++)
                    {
                        makeBase(andeco[i]);
                        makeBase(andeco[i].transform.position + new Vector3(0.5f, 0, 0f));
                    }
                }
            }
            // Only the single row gets small trees and its pillars here. The larger patches
            // instead set decocount so the next calls skip decoration.
            if(andect < 2)
            {
                for (int i = 0; i < 3; i++)
                {
                    GameObject gameObject = GameObject.Instantiate(TestTrees[UnityEngine.Random.Range(0, TestTrees.Length)]);
                    gameObject.transform.position = andeco[i].transform.position;
                    makeBase(andeco[i]);
                }
            }
            else
            {
                decocount = andect - 1;
            }
        }
    }

    void InstantMakeAnswerSheet()
    {
    }

    /// <summary>
    /// Spawns a random prefab from Resources/Player. The name PLAYER lets ZZZShowKeys find it again
    /// with GameObject.Find.
    /// </summary>
    void ChoosePlayer()
    {
        playerArray = Resources.LoadAll<GameObject>("Player");
        playerList = playerArray.ToList();

        player = (GameObject)Instantiate(playerList[UnityEngine.Random.Range(0, playerList.Count)]);
        player.name = "PLAYER";
        playerAnimator = player.GetComponent<Animator>();

    }

    /// <summary>
    /// Puts a pillar under a tile with the tile's rotation. pillar1 is used when y % 0.4 lies
    /// between 0.19 and 0.21, otherwise pillar2: y 0.6 gives 0.2 and pillar1, y 0.4 gives 0 and
    /// pillar2. The C# % keeps the sign, so y -0.2 gives -0.2 and pillar2.
    /// </summary>
    public void makeBase(GameObject sheet) //하단벽돌  
    {
        if (sheet.transform.position.y % 0.4f < 0.21f & sheet.transform.position.y % 0.4f > 0.19f)
        {
            GameObject pillar = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/pillar1"));
            pillar.transform.position = sheet.transform.position;
            pillar.transform.eulerAngles = sheet.transform.eulerAngles;
        }
        else
        {
            GameObject pillar = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/pillar2"));
            pillar.transform.position = sheet.transform.position;
            pillar.transform.eulerAngles = sheet.transform.eulerAngles;
        }
    }
    /// <summary>
    /// Same choice for a bare position; the pillar keeps its prefab rotation.
    /// </summary>
    public void makeBase(Vector3 sheet)
    {
        if (sheet.y % 0.4f < 0.21f & sheet.y % 0.4f > 0.19f)
        {
            GameObject pillar = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/pillar1"));
            pillar.transform.position = sheet;
        }
        else
        {
            GameObject pillar = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/pillar2"));
            pillar.transform.position = sheet;
        }
    }


    /// <summary>
    /// Turns codes from AnswerSheet[lastIdx] onward into scene objects until tileList holds k tiles
    /// or no more than four unbuilt codes remain. Each case appends one BoolSheet entry per code it
    /// consumes and advances lastIdx by the same count. Codes 101, 102, 103, 106, 109, 300, 400 and
    /// 500 also consume the code after them with a false entry. lastPosition, positionAdder, turned
    /// and DontGoUp carry the path geometry from one code to the next.
    /// </summary>
    public void MakeTile(int k)
    {
        decocount = 0;
        int count = 0;
        // Keeping more than four codes unbuilt keeps the look-ahead reads inside the list, such as
        // the catbox case checking the code after it.
        while (tileList.Count < k & AnswerSheet.Count - lastIdx > 4)
        {
            // A tile that set DontGoUp keeps the next tile level with it, because the climb
            // already in lastPosition is taken back here. Codes that test !DontGoUp themselves are
            // lowered exactly once either way, so they sit level with the previous tile.
            if (DontGoUp)
            {
                lastPosition -= new Vector3(0, option.hps, 0);
            }
            switch (AnswerSheet[lastIdx])
            {
                // Plain step: sheet, decoration and pillar. It climbs one option.hps unless the
                // previous tile set DontGoUp.
                case 0:
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                    nowTile.transform.position = lastPosition;
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                    }
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = false;
                    makeBase(nowTile);
                    tileList.Add(nowTile);
                    totalTiles++;
                    BoolSheet.Add(false);
                    count++;
                    lastIdx++;
                    break;

                case 1:
                    break;

                case 2:
                    break;

                case 3:
                    break;

                // Long tile with a flag showing flagcount; flagcount 12 loads digit prefabs 2 and
                // 1. It sets DontGoUp, so the next tile stays level.
                case 97:
                    if (!DontGoUp)
                    {
                        lastPosition -= new Vector3(0, option.hps, 0);
                    }
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/longTile"));
                    nowTile.transform.position = lastPosition;
                    nowTile.transform.localScale = new Vector3(1f, 1, 1f);
                    //flag
                    GameObject Flag = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/flag"));
                    GameObject flagSki = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/" + (flagcount % 10).ToString()));
                    GameObject flagSki2 = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/" + (flagcount % 100 / 10).ToString()));
                    flagcount++;
                    flagSki.transform.SetParent(Flag.transform);
                    flagSki2.transform.SetParent(Flag.transform);
                    flagSki.transform.localPosition = new Vector3(-0.04f, 1.33f, -0.27f);
                    flagSki2.transform.localPosition = new Vector3(-0.04f, 1.33f, +0.27f);
                    Flag.transform.position = nowTile.transform.position;
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                        Flag.transform.eulerAngles = new Vector3(0, -90, 0);
                    }
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = true;
                    makeBase(nowTile);
                    tileList.Add(nowTile);
                    totalTiles++;
                    BoolSheet.Add(false);
                    count++;
                    lastIdx++;
                    break;

                // Long tile without a flag. It is also level and keeps the next tile level.
                case 98:
                    if (!DontGoUp)
                    {
                        lastPosition -= new Vector3(0, option.hps, 0);
                    }
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/longTile"));
                    nowTile.transform.position = lastPosition;
                    nowTile.transform.localScale = new Vector3(1f, 1, 1f);
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                    }
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = true;
                    makeBase(nowTile);
                    tileList.Add(nowTile);
                    totalTiles++;
                    BoolSheet.Add(false);
                    count++;
                    lastIdx++;
                    break;

                // Goal: DecideTestTree may switch trees for the coming stage. Three long tiles are
                // then laid one step apart at the same height, and only the last goes into
                // tileList, so the goal answer moves the player straight onto it.
                case 99:
                    DecideTestTree();
                    if (!DontGoUp)
                    {
                        lastPosition -= new Vector3(0, option.hps, 0);
                    }
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/longTile"));
                    nowTile.transform.position = lastPosition;
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                    }
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/longTile"));
                    nowTile.transform.position = lastPosition + positionAdder - new Vector3(0, option.hps, 0);
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                    }
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/longTile"));
                    nowTile.transform.position = lastPosition + (positionAdder * 2) - (new Vector3(0, option.hps, 0) * 2);
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                    }
                    // This tile's height becomes the goal height moveWater aims for. The two
                    // fireworks go into obstacleList because the goal handler fires and removes
                    // exactly two entries.
                    stageHeight.Add(nowTile.transform.position.y);
                    GameObject fw1 = Instantiate(firework);
                    obstacleList.Add(fw1);
                    GameObject fw2 = Instantiate(firework);
                    obstacleList.Add(fw2);
                    fw1.transform.SetParent(nowTile.transform);
                    fw2.transform.SetParent(nowTile.transform);
                    fw1.transform.localPosition = new Vector3(0, 0, -1.25f);
                    fw2.transform.localPosition = new Vector3(0, 0, 1.25f);

                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                        fw1.transform.localPosition = new Vector3(-1.25f, 0, 0);
                        fw2.transform.localPosition = new Vector3(1.25f, 0, 0);
                    }
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = true;
                    makeBase(nowTile);
                    tileList.Add(nowTile);
                    totalTiles++;
                    BoolSheet.Add(false);
                    // Loading one more stage for each goal built keeps the queued stages a fixed
                    // number ahead of the built ones.
                    if (!infinitymode)
                    {
                        AddAnswers(loadedStage + 1);
                    }
                    count++;
                    lastIdx++;
                    break;

                // A turn builds no tile. It flips turned and positionAdder, and the next tile
                // starts one step from the last built tile in the new direction. Its true entry
                // means the left arrow answers a turn, and decoTileHeight is reset to 1.5 below
                // the corner.
                case 100:
                    decocount = 0;
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    decoTileHeight = lastPosition.y - 1.5f;
                    if (turned)
                    {
                        turned = false;
                        positionAdder = new Vector3(0.5f, option.hps, 0);
                    }
                    else
                    {
                        turned = true;
                        positionAdder = new Vector3(0f, option.hps, 0.5f);
                    }
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = false;
                    BoolSheet.Add(true);
                    lastIdx++;
                    break;

                // The ladder is built hidden and shown by the ladder answer; the paired step after
                // it moves the player onto it.
                case 101:
                    if (!DontGoUp)
                    {
                        lastPosition -= new Vector3(0, option.hps, 0);
                    }
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/ladder"));
                    nowTile.transform.position = lastPosition;
                    nowTile.SetActive(false);
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                    }
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = true;
                    tileList.Add(nowTile);
                    totalTiles++;
                    BoolSheet.Add(true);
                    BoolSheet.Add(false);
                    count++;
                    lastIdx++;
                    lastIdx++;
                    break;

                // Obstacle skin from the first skinopened skins. It faces 180 degrees on x paths
                // and 90 on z paths, and the knock-back in RightAnswerFor2 tests those angles to
                // push it sideways.
                case 102:
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                    GameObject obstacle = Instantiate(obstacles[UnityEngine.Random.Range(0, skinopened)]);
                    obstacleList.Add(obstacle);
                    obstacle.transform.position = lastPosition;
                    nowTile.transform.position = lastPosition;
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                        obstacle.transform.eulerAngles = new Vector3(0, 90, 0);
                    }
                    else
                    {
                        obstacle.transform.eulerAngles = new Vector3(0f, 180f, 0);
                    }
                    makeBase(nowTile);
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = false;
                    tileList.Add(nowTile);
                    BoolSheet.Add(true);
                    BoolSheet.Add(false);
                    count++;
                    lastIdx++;
                    lastIdx++;
                    break;

                // Pop obstacle; it goes into PopobstacleList instead of obstacleList, and
                // ActionOnStep triggers it before the player arrives.
                case 103:
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                    GameObject popout = Instantiate(Resources.Load<GameObject>("PopObstacle"));
                    PopobstacleList.Add(popout);
                    popout.transform.position = lastPosition;
                    nowTile.transform.position = lastPosition;
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                        popout.transform.eulerAngles = new Vector3(0, -90f, 0);
                    }
                    makeBase(nowTile);
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = false;
                    tileList.Add(nowTile);
                    BoolSheet.Add(true);
                    BoolSheet.Add(false);
                    count++;
                    lastIdx++;
                    lastIdx++;
                    break;

                // A door stands at the build point without a tile of its own. lastPosition does
                // not move, so the next code builds on the same spot.
                case 104:
                    //문 생성
                    GameObject door = null;
                    if (CoinToss(0))
                    {
                        door = (GameObject)Instantiate(Resources.Load("Door"));
                    }
                    else{
                        door = (GameObject)Instantiate(Resources.Load("Door_breaker"));

                    }
                    door.transform.position = lastPosition;
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90, 0);
                        door.transform.eulerAngles = new Vector3(0, -90, 0);
                    }
                    obstacleList.Add(door);
                    DontGoUp = false;
                    BoolSheet.Add(true);
                    count++;
                    lastIdx++;
                    break;

                case 105:
                    break;

                // Crossing: fifteen sheets with rails run sideways across the path, offset
                // -0.5*(i-7) from the build point, i.e. from +3.5 to -3.5. The middle one (i = 7)
                // becomes the path tile. Its rail and then the train go into obstacleList, an
                // order the answer and death handlers rely on (rail first, train second).
                case 106:
                    if (!DontGoUp)
                    {
                        lastPosition -= new Vector3(0, option.hps, 0);
                    }
                    int howlong = 7;
                    GameObject[] deco2 = new GameObject[10];
                    GameObject train = (GameObject)Instantiate(Resources.Load("Train"));
                    train.transform.position = lastPosition;
                    if (!turned)
                    {
                        if (CoinToss(0.5f))
                        {
                            train.transform.eulerAngles = new Vector3(0, 180f, 0);
                        }
                        for (int i = 0; i < howlong * 2 + 1; i++)
                        {
                            GameObject carriageff = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                            carriageff.transform.position = lastPosition + new Vector3(0f, 0, -0.5f * (i - howlong));
                            GameObject railll = (GameObject)Instantiate(Resources.Load("Rail"));
                            railll.transform.position = lastPosition + new Vector3(0f, 0, -0.5f * (i - howlong));
                            makeBase(carriageff);
                            if (i == howlong)
                            {
                                nowTile = carriageff;
                                obstacleList.Add(railll);
                            }
                        }
                    }
                    else
                    {
                        if (CoinToss(0.5f))
                        {
                            train.transform.eulerAngles = new Vector3(0, 90f, 0);
                        }
                        else
                        {
                            train.transform.eulerAngles = new Vector3(0, 270f, 0);

                        }
                        for (int i = 0; i < howlong * 2 + 1; i++)
                        {
                            GameObject carriageff = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                            carriageff.transform.position = lastPosition + new Vector3(-0.5f * (i - howlong), 0, 0);
                            GameObject railll = (GameObject)Instantiate(Resources.Load("Rail"));
                            railll.transform.position = lastPosition + new Vector3(-0.5f * (i - howlong), 0, 0);
                            makeBase(carriageff);
                            if (i == howlong)
                            {
                                nowTile = carriageff;
                                obstacleList.Add(railll);
                            }
                        }
                    }
                    obstacleList.Add(train);
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = true;
                    tileList.Add(nowTile);
                    BoolSheet.Add(true);
                    BoolSheet.Add(false);
                    count++;
                    lastIdx++;
                    lastIdx++;
                    break;

                // Hurdle on a climbing-or-level sheet; one code and one true entry.
                case 107:
                    if (!DontGoUp)
                    {
                        lastPosition -= new Vector3(0, option.hps, 0);
                    }
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                    nowTile.transform.position = lastPosition;
                    GameObject hurdle = (GameObject)Instantiate(Resources.Load("MapObject/Hurdle"));
                    hurdle.transform.position = lastPosition;
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                        hurdle.transform.eulerAngles = new Vector3(0, -90, 0);
                    }
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = false;
                    makeBase(nowTile);
                    tileList.Add(nowTile);
                    totalTiles++;
                    BoolSheet.Add(true);
                    count++;
                    lastIdx++;
                    break;

                // Catbox. If the next code is not a cat (109), it is consumed here as a false step
                // and lastPosition moves on. Otherwise lastPosition stays, and the cat code is
                // built next on the same spot.
                case 108:
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                    obstacle = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/catbox"));
                    obstacleList.Add(obstacle);
                    obstacle.transform.position = lastPosition;
                    nowTile.transform.position = lastPosition;
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                        obstacle.transform.eulerAngles = new Vector3(0, -90f, 0);
                    }
                    makeBase(nowTile);
                    DontGoUp = false;
                    tileList.Add(nowTile);
                    BoolSheet.Add(true);
                    count++;
                    lastIdx++;
                    if (AnswerSheet[lastIdx] != 109)
                    {
                        lastIdx++;
                        BoolSheet.Add(false);
                        lastPosition = lastPosition + positionAdder;
                    }
                    break;

                // Cat placed on the catbox spot with its model hidden until the catbox answer
                // reveals it. It consumes the step after it and moves lastPosition on.
                case 109:
                    BoolSheet.Add(true);
                    BoolSheet.Add(false);
                    obstacle = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/cat"));
                    obstacleList.Add(obstacle);
                    obstacle.transform.GetChild(0).gameObject.SetActive(false);
                    obstacle.transform.position = lastPosition;
                    count++;
                    lastPosition = lastPosition + positionAdder;
                    lastIdx++; lastIdx++;
                    break;

                // Mine cart on a rail, at the level of the previous tile; the cart goes into
                // obstacleList so its answer can attach it to the player.
                case 110:
                    if (!DontGoUp)
                    {
                        lastPosition -= new Vector3(0, option.hps, 0);
                    }
                    GameObject rail = (GameObject)Instantiate(Resources.Load("Rail"));
                    GameObject cart = (GameObject)Instantiate(Resources.Load("MineCart"));
                    obstacleList.Add(cart);
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                    nowTile.transform.position = lastPosition;
                    rail.transform.position = lastPosition;
                    cart.transform.position = lastPosition;
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                        cart.transform.eulerAngles = new Vector3(0, -90f, 0);
                        rail.transform.eulerAngles = new Vector3(0, -90f, 0);
                    }
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = false;
                    makeBase(nowTile);
                    tileList.Add(nowTile);
                    totalTiles++;
                    count++;
                    BoolSheet.Add(true);
                    lastIdx++;
                    break;

                // Rail end, answered with the right arrow (false); it climbs unless the previous
                // tile set DontGoUp.
                case 111:
                    rail = (GameObject)Instantiate(Resources.Load("Rail"));
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                    nowTile.transform.position = lastPosition;
                    rail.transform.position = lastPosition;
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                        rail.transform.eulerAngles = new Vector3(0, -90f, 0);
                    }
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = false;
                    makeBase(nowTile);
                    tileList.Add(nowTile);
                    totalTiles++;
                    count++;
                    BoolSheet.Add(false);
                    lastIdx++;
                    break;

                // Level sheet answered with the left arrow; its answer knocks away
                // obstacleList[0].
                case 112:
                    if (!DontGoUp)
                    {
                        lastPosition -= new Vector3(0, option.hps, 0);
                    }
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                    nowTile.transform.position = lastPosition;
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90f, 0);
                    }
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = false;
                    makeBase(nowTile);
                    tileList.Add(nowTile);
                    totalTiles++;
                    count++;
                    BoolSheet.Add(true);
                    lastIdx++;
                    break;

                case 113:
                    break;

                case 114:
                    break;

                // Elevator base: the sheet sits 0.02 below the build point, and the elevator joins
                // obstacleList. lastPosition moves one step from the build point itself.
                case 200:
                    if (!DontGoUp)
                    {
                        lastPosition -= new Vector3(0, option.hps, 0);
                    }
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                    nowTile.transform.position = lastPosition + new Vector3(0, -0.02f, 0);
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90, 0);
                    }

                    GameObject beu = (GameObject)Instantiate(Resources.Load("Elevator_02"));
                    beu.transform.position = lastPosition;
                    beu.transform.eulerAngles = nowTile.transform.eulerAngles;
                    obstacleList.Add(beu);
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    lastPosition = lastPosition + positionAdder;
                    DontGoUp = true;
                    makeBase(nowTile);
                    tileList.Add(nowTile);
                    totalTiles++;
                    BoolSheet.Add(false);
                    count++;
                    lastIdx++;
                    break;

                // Ride up: no tile. After the lowering, the build point rises 3 option.hps, so the
                // next code (202) lands 2 option.hps above the elevator base. That is the height
                // the 201 answer lifts the player to.
                case 201:
                    if (!DontGoUp)
                    {
                        lastPosition -= new Vector3(0, option.hps, 0);
                    }
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    lastPosition = lastPosition + new Vector3(0, option.hps * 3, 0);
                    DontGoUp = false;
                    BoolSheet.Add(true);
                    totalTiles++;
                    count++;
                    lastIdx++;
                    break;

                // Elevator exit tile; its answer detaches the elevator.
                case 202:
                    if (!DontGoUp)
                    {
                        lastPosition -= new Vector3(0, option.hps, 0);
                    }
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                    nowTile.transform.position = lastPosition;
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90, 0);
                    }
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = false;
                    makeBase(nowTile);
                    tileList.Add(nowTile);
                    totalTiles++;
                    BoolSheet.Add(false);
                    count++;
                    lastIdx++;
                    break;

                // Box tile. Its answer parents the box to the player as equipment, which code 400
                // later drops.
                case 300:
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                    GameObject box = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/box"));
                    nowTile.transform.position = lastPosition;
                    box.transform.position = lastPosition;
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90, 0);
                    }
                    obstacleList.Add(box);
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    lastPosition = nowTile.transform.position + positionAdder;
                    DontGoUp = false;
                    makeBase(nowTile);
                    tileList.Add(nowTile);
                    totalTiles++;
                    BoolSheet.Add(true);
                    BoolSheet.Add(false);
                    count++;
                    lastIdx++;
                    lastIdx++;
                    break;

                // Drop slot: the sheet's first child is hidden and the pillar goes under the build
                // point. It pairs with the next step.
                case 400:
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                    nowTile.transform.position = lastPosition;
                    nowTile.transform.GetChild(0).gameObject.SetActive(false);
                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    makeBase(lastPosition);
                    lastPosition = lastPosition + positionAdder;
                    DontGoUp = false;
                    tileList.Add(nowTile);
                    totalTiles++;
                    BoolSheet.Add(true);
                    BoolSheet.Add(false);
                    count++;
                    lastIdx++;
                    lastIdx++;
                    break;

                // Portal pair: the entry stands at the build point, which is lowered without a
                // DontGoUp check. The exit stands two steps on and the tile three steps on, all at
                // that height. Its answer moves the player onto the tile through MovePlayer.
                case 500:
                    lastPosition -= new Vector3(0, option.hps, 0);
                    nowTile = (GameObject)Instantiate(Resources.Load("Theme_" + themename + "_" + themeType + "/sheet"));
                    GameObject portal = (GameObject)Instantiate(Resources.Load("Portal"));
                    portal.transform.position = lastPosition;
                    GameObject portal2 = (GameObject)Instantiate(Resources.Load("Portal"));
                    portal2.transform.position = lastPosition + positionAdder * 2 + new Vector3(0, -option.hps, 0) * 2;
                    portal2.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                    nowTile.transform.position = lastPosition + positionAdder * 3 + new Vector3(0, -option.hps, 0) * 3;

                    DecoTile(lastPosition, AnswerSheet[lastIdx]);
                    if (turned)
                    {
                        nowTile.transform.eulerAngles = new Vector3(0, -90, 0);
                        portal.transform.eulerAngles = new Vector3(0, -90, 0);
                        portal2.transform.eulerAngles = new Vector3(0, 90, 0);
                    }
                    makeBase(nowTile);
                    lastPosition = nowTile.transform.position + positionAdder;
                    tileList.Add(nowTile);
                    BoolSheet.Add(true);
                    BoolSheet.Add(false);
                    count++;
                    lastIdx++;
                    lastIdx++;
                    break;

                case 501:
                    break;

                case 502:
                    break;
            }
        }
    }

    /// <summary>
    /// Spawns treasure prefab 0 and records its id and object at the back of TreasureIdList and
    /// TreasureList, which OpenTreasureBox consumes from the front.
    /// </summary>
    void MakeTreasureBox(Vector3 where, Vector3 rot)
    {
        int ididid = 0;
        switch (ididid)
        {
            case 0:
                break;

            case 1:
                where += new Vector3(0f, 0.4f, 0f);
                break;
        }
        GameObject hola = null;
        hola = Instantiate(Resources.Load<GameObject>("treasure/" + ididid));
        hola.transform.position = where;
        hola.transform.eulerAngles = rot;
        TreasureIdList.Add(ididid);
        TreasureList.Add(hola);

    }

    /// <summary>
    /// With probability cloudchance, spawns a cloud beside the newest tile on the side that suits
    /// the build direction, at a random height and distance. FloatObjects loses its oldest entry
    /// whenever it holds more than 700.
    /// </summary>
    void MakeCloud()
    {
        float cloudchance = 0.5f;
        float gap = 0.3f;

        if (positionAdder.x != 0)
        {
            if (UnityEngine.Random.Range(0f, 1f) < cloudchance)
            {
                GameObject yu = Instantiate(cloud[UnityEngine.Random.Range(0, cloud.Count)]);
                yu.transform.position = tileList[tileList.Count - 1].transform.position + new Vector3(-2, UnityEngine.Random.Range(0f, 0.8f), gap * UnityEngine.Random.Range(1f, 3f));
                FloatObjects.Add(yu);

            }
        }
        else
        {
            if (UnityEngine.Random.Range(0f, 1f) < cloudchance)
            {
                GameObject yu = Instantiate(cloud[UnityEngine.Random.Range(0, cloud.Count)]);
                yu.transform.position = tileList[tileList.Count - 1].transform.position + new Vector3(gap * UnityEngine.Random.Range(1f, 3f), UnityEngine.Random.Range(0f, 1.5f), -2);

            }
        }

        if (FloatObjects.Count > 700)
        {
            Destroy(FloatObjects[0]);
            FloatObjects.RemoveAt(0);
        }
    }
    List<GameObject> CloudList = new List<GameObject>();
    int CloudDist;
    bool[] clouded = new bool[2];
    /// <summary>
    /// Walks tileList from CloudDist up to index 20 with a 30 % cloud on each side of each tile.
    /// Because a side's flag is cleared only on a miss, a side that gets a cloud has none on the
    /// next tile. MovePlayer lowers CloudDist as tiles leave, so the walk resumes at the same tile,
    /// and it needs at least 20 tiles built.
    /// </summary>
    void MakeCloudNew()
    {
        int distance = 20;
        int leftover = 60;
        while (CloudDist < distance)
        {
            if(tileList[CloudDist].transform.rotation.eulerAngles.y == 0)
            {
                if(CoinToss(0.3f) & !clouded[0])
                {
                    GameObject yu = Instantiate(cloud[UnityEngine.Random.Range(0, cloud.Count)]);
                    yu.transform.position = tileList[CloudDist].transform.position + new Vector3(-1.5f, UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0.5f, 1f));
                    CloudList.Add(yu);
                    clouded[0] = true;
                }
                else
                {
                    clouded[0] = false;
                }
                if (CoinToss(0.3f) & !clouded[1])
                {
                    GameObject yu = Instantiate(cloud[UnityEngine.Random.Range(0, cloud.Count)]);
                    yu.transform.position = tileList[CloudDist].transform.position + new Vector3(1.5f, UnityEngine.Random.Range(-0.4f, option.hps), UnityEngine.Random.Range(-1.5f, -1f));
                    CloudList.Add(yu);
                    clouded[1] = true;
                }
                else
                {
                    clouded[1] = false;
                }
            }
            else
            {
                if (CoinToss(0.3f) & !clouded[0])
                {
                    GameObject yu = Instantiate(cloud[UnityEngine.Random.Range(0, cloud.Count)]);
                    yu.transform.position = tileList[CloudDist].transform.position + new Vector3(-1.5f, UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0.5f, 1f));
                    CloudList.Add(yu);
                    clouded[0] = true;
                }
                else
                {
                    clouded[0] = false;
                }
                if (CoinToss(0.3f) & !clouded[1])
                {
                    GameObject yu = Instantiate(cloud[UnityEngine.Random.Range(0, cloud.Count)]);
                    yu.transform.position = tileList[CloudDist].transform.position + new Vector3(1.5f, UnityEngine.Random.Range(-0.4f, option.hps), UnityEngine.Random.Range(-1.5f, -1f));
                    CloudList.Add(yu);
                    clouded[1] = true;
                }
                else
                {
                    clouded[1] = false;
                }
            }
            CloudDist++;
        }
        // len is fixed before the loop, so exactly the clouds beyond 60 are removed, oldest first.
        for(int i = 0, len = Mathf.Max(0,CloudList.Count - leftover); i < len; i++)
        {
            Destroy(CloudList[0]);
            CloudList.RemoveAt(0);
        }
    }

    int stageCount = 0;
    bool realturn;
    public Animator playerAnimator;
    public bool jumping;
    public float looog;
    public bool autoAnswer;
    public List<bool> myAnswer;
    public int FrameLimit;
    public int nowFrame;
    public int splashtime;
    public List<GameObject> strongObstacleList;
    public GameObject characterGetPopup, worldGetPopup, world2Popup, world3Popup, arcadePopup;
    GameObject equipment;
    public bool RealStart;
    public GameObject ADpanel;
    public GameObject water;
    float waterGoal;
    public float time;
    public float tempSum;
    public float lastHeight;
    public float nextHeight;
    float CountAdj = 1f;
    public float maxLife;
    public float earnedLife;
    public float gaugeSpeed;
    public float lifeGauge;
    public bool diffWaterSystem;
    float maxWaterHeight = -1000f;
    float nowWatergoal;
    float autoTimer;
    float WalkCount;
    public GameObject CGP;
    public GameObject keys;
    public infoManager myIM;
    public GameObject[] WorldScroll;
    public float AdjConst;
    public int TrialHistory;

    // Update is called once per frame
    void Update()
    {
        ///////splash sound///////
        playerSplash();

        if (RealStart)
        {
            GameTime += Time.deltaTime;
            if (!option.holdCamera)
            {
                // The last handmadeDifficulty entry whose threshold x * gameTempo the score has
                // reached sets lifeLossPerFrame; with thresholds in rising order, that is the
                // highest one reached.
                for (int i = 0; i < option.handmadeDifficulty.Count; i++)
                {
                    if (myGM.score >= option.handmadeDifficulty[i].x * option.gameTempo)
                    {
                        option.lifeLossPerFrame = option.handmadeDifficulty[i].y;
                    }
                }
            }
        }
        // life changes every frame, even outside play; each correct answer takes
        // option.lifeGainPerClick off it.
        life += option.lifeLossPerFrame;

            // Input and water run only in play while alive; a death sets myGM.dead and stops both.
            if (MainMenuVariables.MenuState == "play" & !myGM.dead)
            {
                CheckAnswer2();
                mytimer += Time.deltaTime;
                if (infinitymode)
                {
                    moveWaterInf();
                }
                else
                {
                    if (diffWaterSystem)
                    {
                        moveWater2();
                    }
                    else
                    {
                        moveWater();
                    }

                }
            }
    }

    /// <summary>
    /// Plays splash sound 3 when the player's z is below the water's and more than 60 play frames
    /// have passed since the last splash.
    /// </summary>
    void playerSplash()
    {
        if ((player.transform.position.z < water.transform.position.z) & (splashtime > 60))
        {
            player.GetComponent<SoundManager>().MakeSound(3, 1);
            splashtime = 0;
        }
        if (MainMenuVariables.MenuState == "play")
        {
            splashtime += 1;
        }
    }

    /// <summary>
    /// Adds heartManager.refillByStage hearts, capped at maxHearts, and saves the count; the goal
    /// calls it once per cleared stage.
    /// </summary>
    void AddHearts()
    {
        heartManager.hearts += heartManager.refillByStage;
        if (heartManager.hearts > heartManager.maxHearts) { heartManager.hearts = heartManager.maxHearts; }
        PPSerialization.Save("hearts", heartManager.hearts);
    }

    /// <summary>
    /// Judges one answer against the queue heads: tf is true for the left arrow or Spacekey and
    /// false for the right arrow or Jkey. A match, option.untouchable or a goal code 99 counts as
    /// correct. Every call, right or wrong, then counts down queList.
    /// </summary>
    public void AnswerJudge(bool tf)
    {
        if (BoolSheet[0] == tf || option.untouchable || AnswerSheet[0] == 99)
        {
            touches.Add(mytimer);
            // life falls by lifeGainPerClick per correct answer and stops at option.lifeMinimum.
            life -= option.lifeGainPerClick;
            if (life < option.lifeMinimum)
            {
                life = option.lifeMinimum;
            }

            // RightAnswerFor2 and ActionOnStep read AnswerSheet[0] and later entries, so they run
            // before the heads are removed.
            RightAnswerFor2();
            ActionOnStep();
            AnswerSheet.RemoveAt(0);
            myGM.score++;
            WalkCount++;
            BoolSheet.RemoveAt(0);
            // The new head picks the tutorial: a step shows 0, a turn 1, a ladder 2 and an
            // obstacle 3, each only once.
            if (AnswerSheet[0] == 0)
            {
                ShowTutoPanel(!BoolSheet[0], 0);
            }
            else if (AnswerSheet[0] == 100)
            {
                ShowTutoPanel(!BoolSheet[0], 1);
            }
            else if (AnswerSheet[0] == 101)
            {
                ShowTutoPanel(!BoolSheet[0], 2);
            }
            else if (AnswerSheet[0] == 102)
            {
                ShowTutoPanel(!BoolSheet[0], 3);
            }
            autoAnswer = false;
            // Removing index 0 shifts every code down one, so lastIdx drops by one and still
            // points at the next unbuilt code.
            lastIdx -= 1;
            if (diffWaterSystem)
            {
                // With diffWaterSystem, each correct answer widens the water gap by earnedLife.
                lifeGauge += earnedLife;
            }
            for (int i = 0; i < Mathf.Min(obstacleList.Count, 10); i++)
            {
                if (obstacleList[i].tag == "Object")
                {
                    obstacleList[i].transform.GetChild(0).GetComponent<FXspeaker>().makesound = true;
                }
            }
        }
        else //사망
        {
            // Wrong answer: the run is marked dead and the player is thrown according to the code
            // it failed on. Most throws add a convex MeshCollider to the player's first child and
            // a velocity that grows with cpsPower. A missed step with cpsPower 0.5 flies sideways
            // at 2.5 with 2 upward.
            myGM.dead = true;
            switch (AnswerSheet[0])
            {
                case 0:
                    MeshCollider mc2 = player.transform.GetChild(0).gameObject.AddComponent<MeshCollider>();
                    mc2.convex = true;
                    if (!playerTurned)
                    {
                        MakeObjectPhysics_v(player, new Vector3(0, 2, cpsPower * 1f + 2));
                    }
                    else
                    {
                        MakeObjectPhysics_v(player, new Vector3(cpsPower * 1f + 2, 2, 0));

                    }
                    if (!playerTurned)
                    {
                        player.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, (cpsPower + 1) * -400f, 0);
                    }
                    else
                    {
                        player.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, (cpsPower + 1) * 400f, 0);
                    }
                    break;
                // A missed turn carries on along the old direction at 2*cpsPower+2 and spins about
                // z.
                case 100:
                    MeshCollider mc = player.transform.GetChild(0).gameObject.AddComponent<MeshCollider>();
                    mc.convex = true;
                    if (!playerTurned)
                    {
                        MakeObjectPhysics_v(player, new Vector3(cpsPower * 2f + 2, 2, 0));
                    }
                    else
                    {
                        MakeObjectPhysics_v(player, new Vector3(0, 2, cpsPower * 2f + 2));
                    }
                    player.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, (cpsPower + 1) * -400f);
                    break;
                // A missed ladder plays JumpDie and gives the player a gravity-free body and a
                // capsule collider on its first child.
                case 101:
                    playerAnimator.SetTrigger("JumpDie");
                    MakeObjectPhysics(player);
                    player.GetComponent<Rigidbody>().useGravity = false;
                    CapsuleCollider cc = player.transform.GetChild(0).gameObject.AddComponent<CapsuleCollider>();
                    break;
                // Against an obstacle the player bounces back along the path at 6 and sideways at
                // 4 with a random sign. The obstacle at obstacleList[0] then animates and reports
                // the hit.
                case 102:
                    MeshCollider mc3 = player.transform.GetChild(0).gameObject.AddComponent<MeshCollider>();
                    mc3.convex = true;
                    if (!playerTurned)
                    {
                        if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
                        {
                            MakeObjectPhysics_v(player, new Vector3(-6, 0, 4));
                        }
                        else
                        {
                            MakeObjectPhysics_v(player, new Vector3(-6, 0, -4));
                        }
                    }
                    else
                    {
                        if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
                        {
                            MakeObjectPhysics_v(player, new Vector3(4, 0, -6));
                        }
                        else
                        {
                            MakeObjectPhysics_v(player, new Vector3(-4, 0, -6));
                        }
                    }
                    obstacleList[0].GetComponent<Animator>().SetTrigger("action");
                    obstacleList[0].transform.GetChild(0).GetComponent<FXspeaker>().HitPlayer();
                    player.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, (cpsPower + 1) * -200f, 0);
                    break;

                // A miss at the crossing puts the player on the rail tile, points the camera at an
                // empty object there and plays wrong on the train at obstacleList[1]. The player
                // gets a gravity-free Rigidbody and a BoxCollider.
                case 106:
                    player.transform.position = tileList[0].transform.position;
                    GameObject baseobs = new GameObject();
                    baseobs.transform.position = tileList[0].transform.position;
                    myCamS.player = baseobs;
                    playerAnimator.SetTrigger("Move");
                    obstacleList[1].GetComponent<Animator>().SetTrigger("wrong");

                    Rigidbody rgb = player.gameObject.AddComponent<Rigidbody>();
                    rgb.useGravity = false;
                    rgb.drag = 0f;
                    BoxCollider bcol = player.gameObject.AddComponent<BoxCollider>();
                    break;

                // Catbox, cat and box misses throw the player forward along the path at
                // (cpsPower+1)*2.5, and the obstacle's first child gets a BoxCollider.
                case 108:
                    MeshCollider mc4 = player.transform.GetChild(0).gameObject.AddComponent<MeshCollider>();
                    mc4.convex = true;
                    if (!playerTurned)
                    {
                        if (CoinToss(0.5f))
                        {
                            MakeObjectPhysics_v(player, new Vector3((cpsPower + 1) * 2.5f, 0, 0));
                        }
                        else
                        {
                            MakeObjectPhysics_v(player, new Vector3((cpsPower + 1) * 2.5f, 0, 0));
                        }
                    }
                    else
                    {
                        if (CoinToss(0.5f))
                        {
                            MakeObjectPhysics_v(player, new Vector3(0, 0, (cpsPower + 1) * 2.5f));
                        }
                        else
                        {
                            MakeObjectPhysics_v(player, new Vector3(0, 0, (cpsPower + 1) * 2.5f));
                        }
                    }
                    obstacleList[0].transform.GetChild(0).gameObject.AddComponent<BoxCollider>();
                    player.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, (cpsPower + 1) * -400f, 0);
                    break;

                case 109:
                    MeshCollider mc5 = player.transform.GetChild(0).gameObject.AddComponent<MeshCollider>();
                    mc5.convex = true;
                    if (!playerTurned)
                    {
                        if (CoinToss(0.5f))
                        {
                            MakeObjectPhysics_v(player, new Vector3((cpsPower + 1) * 2.5f, 0, 0));
                        }
                        else
                        {
                            MakeObjectPhysics_v(player, new Vector3((cpsPower + 1) * 2.5f, 0, 0));
                        }
                    }
                    else
                    {
                        if (CoinToss(0.5f))
                        {
                            MakeObjectPhysics_v(player, new Vector3(0, 0, (cpsPower + 1) * 2.5f));
                        }
                        else
                        {
                            MakeObjectPhysics_v(player, new Vector3(0, 0, (cpsPower + 1) * 2.5f));
                        }
                    }
                    obstacleList[0].transform.GetChild(0).gameObject.AddComponent<BoxCollider>();
                    player.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, (cpsPower + 1) * -400f, 0);
                    break;

                case 300:
                    MeshCollider mc6 = player.transform.GetChild(0).gameObject.AddComponent<MeshCollider>();
                    mc6.convex = true;
                    if (!playerTurned)
                    {
                        if (CoinToss(0.5f))
                        {
                            MakeObjectPhysics_v(player, new Vector3((cpsPower + 1) * 2.5f, 0, 0));
                        }
                        else
                        {
                            MakeObjectPhysics_v(player, new Vector3((cpsPower + 1) * 2.5f, 0, 0));
                        }
                    }
                    else
                    {
                        if (CoinToss(0.5f))
                        {
                            MakeObjectPhysics_v(player, new Vector3(0, 0, (cpsPower + 1) * 2.5f));
                        }
                        else
                        {
                            MakeObjectPhysics_v(player, new Vector3(0, 0, (cpsPower + 1) * 2.5f));
                        }
                    }
                    obstacleList[0].transform.GetChild(0).gameObject.AddComponent<BoxCollider>();
                    player.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, (cpsPower + 1) * -400f, 0);
                    break;
                default:
                    playerAnimator.SetTrigger("Die");
                    break;

            }
            // With chance set, the current progress indices are saved; otherwise both saved values
            // are reset.
            if (chance)
            {
                PPSerialization.Save("answerIdx", answerIdx);
                PPSerialization.Save("blockIdx", blockIdx);
            }
            else
            {
                PPSerialization.Save("answerIdx", 0);
                PPSerialization.Save("blockIdx", 0);
            }
            StartCoroutine(DelayGameOver(0.7f));
        }
        // Due items are played and collected in a separate list because removing from queList
        // inside its foreach would throw; the others count down by one.
        List<QueClass> removeQue = new List<QueClass>();
        foreach (QueClass que in queList)
        {
            if (que.CountDown == 0)
            {
                que.PlayQue();
                removeQue.Add(que);
            }
            else
            {
                que.CountDown--;
            }
        }
        foreach (QueClass go in removeQue)
        {
            queList.Remove(go);
        }
    }

    /// <summary>
    /// Records the failure. In endless mode it also stores the score in slot InfIdx and advances
    /// InfIdx. After 0.3 s it shows the ad panel if surveyManager.AdTimer has passed 140, resetting
    /// that timer, then waits tt seconds and calls GameOver.
    /// </summary>
    IEnumerator DelayGameOver(float tt)
    {
        if (!infinitymode)
        {
            PPSerialization.Save("LastState" + surveyManager.TimesOpened, "Fail" + worldNumber.ToString() + "-" + lastStage[worldNumber]);

        }
        else
        {
            PPSerialization.Save("LastState" + surveyManager.TimesOpened, "FailInf");
            int idx = PPSerialization.intLoad("InfIdx");
            int recentScore = PPSerialization.intLoad("InfScore" + idx);
            PPSerialization.Save("InfScore" + idx, Mathf.RoundToInt(myGM.score));
            PPSerialization.Save("InfIdx", idx + 1);
        }

        yield return new WaitForSeconds(0.3f);
        if(surveyManager.AdTimer > 140f)
        {
            ADpanel.SetActive(true);
            PPSerialization.Save("LastState" + surveyManager.TimesOpened, "AD");
            int icic = PPSerialization.intLoad("AdCount" + surveyManager.TimesOpened);
            PPSerialization.Save("AdCount" + surveyManager.TimesOpened, icic + 1);
            PPSerialization.Save("AdTimer", 0f);
            surveyManager.AdTimer = 0f;
        }
        yield return new WaitForSeconds(tt);
        GameOver();
    }

    public IEnumerator Auto(float time)
    {
        while (MainMenuVariables.MenuState == "play")
        {
            if (myAnswer.Count != 0)
            {
            }
            yield return null;
        }
    }

    /// <summary>
    /// Moves the player onto tileList[0] and drops it, only in play; answerIdx records the
    /// correct-answer count at this move. The particle value is 400 / max(1, 6*(nowFrame-10)): 400
    /// for answers within 10 frames, 66.7 at 11 frames and 6.7 at 20.
    /// </summary>
    void MovePlayer()
    {
        if (tileList[0] != null)
        {
            if (MainMenuVariables.MenuState == "play")
            {
                playerAnimator.SetTrigger("Move");
                GameObject.Find("ParticleMaker").GetComponent<ParticleMaker>().MakeMoveParticle(tileList[0].transform.position - new Vector3(0, 0.5f, 0), 400f / Mathf.Max(1, (6 * (nowFrame - 10))), 0.1f);
                player.transform.position = tileList[0].transform.position;
                tileList.RemoveAt(0);
                answerIdx = answerIdxCount;
                blockIdx += 1;
            }
        }
        // CloudDist follows the shift of tileList on every call, including calls that do not move
        // the player.
        CloudDist--;
    }

    /// <summary>
    /// Detaches the player's first grandchild and flings it sideways with a random sign, picking
    /// the axis from obstacleList[0]'s rotation.
    /// </summary>
    void throwFlag()
    {
        GameObject flagss = null;
        flagss = player.transform.GetChild(0).GetChild(0).gameObject; flagss.transform.parent = null;
        Rigidbody rig = flagss.AddComponent<Rigidbody>();
        rig.drag = 2f;
        if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
        {
            if (obstacleList[0].transform.rotation.eulerAngles.y != 0)
            {
                rig.AddForce(new Vector3(-500, 10, 0));
            }
            else
            {
                rig.AddForce(new Vector3(0, 10, 500));
            }
            rig.AddTorque(new Vector3(0, -1000, 0));
        }
        else
        {
            if (obstacleList[0].transform.rotation.eulerAngles.y != 0)
            {
                rig.AddForce(new Vector3(500, 10, 0));
            }
            else
            {
                rig.AddForce(new Vector3(0, 10, -500));
            }
            rig.AddTorque(new Vector3(0, 1000, 0));
        }
    }

    /// <summary>
    /// Plays out a correct answer for the head code AnswerSheet[0]: moving, knocking obstacles,
    /// turning, riding or finishing the stage. answerIdxCount counts every correct answer in the
    /// stage. Codes without a case, such as 0 and 500, just move the player.
    /// </summary>
    void RightAnswerFor2()
    {
        answerIdxCount += 1;
        switch (AnswerSheet[0])
        {
            default:
                MovePlayer();
                break;
            case 1:
                MovePlayer();
                break;
            case 2:
                MovePlayer();
                break;
            case 97:
                MovePlayer();
                break;
            case 98:
                MovePlayer();
                break;
            // Goal: moves onto the goal tile, computes and saves the result, then advances
            // lastStage and reloads per-stage values. Several prefs keys are built from lastStage,
            // so steps that read the cleared stage stay before the increment.
            case 99:
                PPSerialization.Save("LastState" + surveyManager.TimesOpened, "Fin" + worldNumber.ToString() + "-" + lastStage[worldNumber]);
                player.transform.position = tileList[0].transform.position;
                tileList.RemoveAt(0);
                answerIdx = answerIdxCount;
                blockIdx += 1;
                player.GetComponent<SoundManager>().MakeSound(1, 1f);
                playerAnimator.SetTrigger("Goal");
                // carr is codes per second. Three medals need more than min(8, rate+2) and two
                // need more than min(7, rate+1). At rate 5, 70 codes in 10 s give 7, which is not
                // above 7 but is above 6, so two medals.
                float carr = AnswerSheetLength[0] / GameTime;
                int pp = 0;
                if (carr > Mathf.Min(8, ClickPerSec[lastStage[worldNumber]] + 2)) { pp = 3; }
                else if (carr > Mathf.Min(7, ClickPerSec[lastStage[worldNumber]] + 1)) { pp = 2; }
                else { pp = 1; }
                if (PlayerPrefs.HasKey("TimeRecord" + worldNumber + "-" + lastStage[worldNumber]))
                    TimeRecord = (float)PPSerialization.Load("TimeRecord" + worldNumber + "-" + lastStage[worldNumber]);
                else
                    TimeRecord = 9999;
                // If the saved medal for this stage was 1 or 2, its playthree counter goes up by
                // one.
                int lastc = PPSerialization.intLoad("Medal" + worldNumber + "-" + lastStage[worldNumber]);
                if (lastc > 0 && lastc < 3)
                {
                    int tonum = PPSerialization.intLoad("playthree" + (worldNumber * 100 + lastStage[worldNumber]));
                    PPSerialization.Save("playthree" + (worldNumber * 100 + lastStage[worldNumber]), tonum + 1);
                }
                // Time, rate and medal are saved together only for a new best time above 0.1 s, so
                // the saved medal belongs to the fastest run.
                if ((GameTime < TimeRecord) && (GameTime > 0.1f))
                {

                    PPSerialization.Save("TimeRecord" + worldNumber + "-" + lastStage[worldNumber], GameTime);
                    PPSerialization.Save("CpsRecord" + worldNumber + "-" + lastStage[worldNumber], carr);
                    PPSerialization.Save("Medal" + worldNumber + "-" + lastStage[worldNumber], pp);
                }
                CGP.SetActive(true);
                // Child 2 is enabled on all three stars and then disabled on the first pp, so the
                // earned stars look different from the rest.
                for (int i = 0; i < 3; i++)
                {
                    CGP.transform.Find("Popup_Star/stars/star" + i).GetChild(2).gameObject.SetActive(true);
                }
                for (int i = 0; i < pp; i++)
                {
                    CGP.transform.Find("Popup_Star/stars/star" + i).GetChild(2).gameObject.SetActive(false);
                }
                int t100 = Mathf.RoundToInt(GameTime * 100);
                // The time is shown as whole and two-digit hundredths: 12.05 s prints "12.05".
                CGP.transform.Find("Popup_Star/RecordText").GetComponent<Text>().text = (t100 / 100).ToString() + "." + (t100 % 100).ToString("00") + "초";
                CGP.transform.Find("Popup_Star/StageText").GetComponent<Text>().text = "스테이지 " + (worldNumber + 1) + "-" + (lastStage[worldNumber] + 1);
                GameTime = 0f;

                // After the cleared stage's length is dropped, AnswerSheetLength[0] is the next
                // stage, which resetTimervalue reads below.
                if (AnswerSheetLength.Count > 0)
                {
                    AnswerSheetLength.RemoveAt(0);
                }
                RealStart = false;
                MainMenuVariables.MenuState = "play";
                // keys is looked up again under UI/Keys and hidden, so the next stage waits for
                // ZZZShowKeys.
                keys = GameObject.Find("UI").transform.Find("Keys").gameObject;
                keys.SetActive(false);
                // Only a first clear above bestStage adjusts tuning. wateradj runs before
                // lastStage changes, so it reads this stage's trials and writes the next stage's
                // AdjConst.
                if(lastStage[worldNumber] > UserInformation.bestStage[worldNumber])
                {
                    UserInformation.bestStage[worldNumber] = lastStage[worldNumber];
                    PPSerialization.Save("bestStage", UserInformation.bestStage);
                    wateradj(true);
                }
                lastStage[worldNumber]++;
                // Dropping the cleared goal makes stageHeight[1] the next stage's goal for
                // moveWater.
                stageHeight.RemoveAt(0);
                PPSerialization.Save("lastStage" + worldNumber, lastStage[worldNumber]);
                resetTimervalue();
                AddHearts();
                stage++;
                skinopened = 0;

                // These two entries are the fireworks that MakeTile added with this goal tile.
                obstacleList[0].GetComponent<Animator>().SetTrigger("action");
                obstacleList.RemoveAt(0);


                obstacleList[0].GetComponent<Animator>().SetTrigger("action");
                obstacleList.RemoveAt(0);

                // Skins are counted again for the new stage, as in ReadyStage.
                for (int i = 0; i < openObstSkinNumber.Count; i++)
                {
                    if (openObstSkinNumber[i] <= lastStage[worldNumber])
                    {
                        skinopened++;
                    }
                }

                // The water is re-centred under the player horizontally and keeps its height.
                water.transform.position = new Vector3(player.transform.position.x, water.transform.position.y, player.transform.position.z);
                nowTime = 0;
                CountAdj = 1;
                blockIdx = 0;
                answerIdx = 0;
                answerIdxCount = 0;
                // Every fifth stage index, worldcharacter1 is popped until an unowned character is
                // granted or the list is empty; owned entries are dropped on the way.
                if (lastStage[worldNumber] % 5 == 0)
                {
                    bool oneadd = false;
                    while (!oneadd && worldcharacter1.Count > 0)
                    {
                        if (!UserInformation.character.Contains(worldcharacter1[0]))
                        {
                            oneadd = true;
                            UserInformation.character.Add(worldcharacter1[0]);
                            PPSerialization.Save("character", UserInformation.character);
                            characterGetPopup.SetActive(true);
                        }
                        worldcharacter1.RemoveAt(0);
                    }
                    RealStart = false;
                }
                // World progress and arcade unlocks fire once each, at the listed stage and world,
                // and are saved.
                if (lastStage[worldNumber] == 10 && UserInformation.nowWorld == 0 && UserInformation.worldProgress == 0)
                {
                    UserInformation.worldProgress = 1;
                    world2Popup.SetActive(true);
                    PPSerialization.Save("worldProgress", UserInformation.worldProgress);
                }
                if (lastStage[worldNumber] == 11 && UserInformation.nowWorld == 0 && !UserInformation.scoreModeOpened)
                {
                    UserInformation.scoreModeOpened = true;
                    arcadePopup.SetActive(true);
                    PPSerialization.Save("scoreModeOpened", UserInformation.scoreModeOpened);
                }
                if (lastStage[worldNumber] == 10 && UserInformation.nowWorld == 1 && UserInformation.worldProgress == 1)
                {
                    UserInformation.worldProgress = 2;
                    world3Popup.SetActive(true);
                    PPSerialization.Save("worldProgress", UserInformation.worldProgress);
                }
                if (UserInformation.nowWorld != 100)
                {
                    myIM.SetStageInfo(UserInformation.nowWorld, lastStage[UserInformation.nowWorld] - 1);
                    PPSerialization.Save("tutorial", UserInformation.tutorial);
                    myIM.worldBtnInfo(0);
                    myIM.worldBtnInfo(1);
                    myIM.worldBtnInfo(2);
                }
                else
                {
                    myIM.ScoreBtnInfo();
                }
                // Tuning values are reloaded for the new stage index.
                AdjConst = PPSerialization.floatLoad("AdjConst" + worldNumber + "-" + lastStage[worldNumber]);
                TrialHistory = PPSerialization.intLoad("TrialHistory" + worldNumber + "-" + lastStage[worldNumber]);
                break;

            case 100: //right
                // The facing toggles between 0 degrees (path along x) and -90 (path along z), with
                // the matching turn animation.
                if (playerTurned)
                {
                    playerTurned = false;
                    playerAnimator.SetTrigger("RTurn");
                    player.transform.eulerAngles = new Vector3(0, 0, 0);
                    
                }
                else
                {
                    playerTurned = true;
                    playerAnimator.SetTrigger("LTurn");
                    player.transform.eulerAngles = new Vector3(0, -90, 0);
                }
                player.GetComponent<SoundManager>().MakeSound(4, 1f);
                break;

            case 101: //ladder
                // Shows the hidden ladder tile without moving the player; the next step moves onto
                // it.
                player.GetComponent<SoundManager>().MakeSound(5, 1f);
                tileList[0].SetActive(true);
                GameObject.Find("ParticleMaker").GetComponent<ParticleMaker>().MakeLadderParticle(tileList[0].transform.position - new Vector3(0, 0.5f, 0));
                break;

            case 102: //obstacles A
                // The obstacle is pushed to a random side with the matching attack animation. A
                // skin not at 180 degrees (z paths) is pushed along x, and one at 180 (x paths)
                // along z, sideways to the path either way. Without obstacleAnimation it is
                // flattened instead.
                if (obstacleList[0] != null)
                {
                    obstacleList[0].transform.GetChild(0).GetComponent<FXspeaker>().actionsound();
                    player.GetComponent<SoundManager>().MakeSound(2, 1f);
                    if (option.obstacleAnimation)
                    {
                        Rigidbody bumped = obstacleList[0].AddComponent<Rigidbody>();
                        bumped.drag = 2f;
                        if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
                        {
                            playerAnimator.SetTrigger("AttackL");
                            if (obstacleList[0].transform.rotation.eulerAngles.y != 180)
                            {
                                bumped.AddForce(new Vector3(-500, 10, 0));
                            }
                            else
                            {
                                bumped.AddForce(new Vector3(0, 10, 500));
                            }
                            bumped.AddTorque(new Vector3(0, -1000, 0));
                        }
                        else
                        {
                            playerAnimator.SetTrigger("AttackR");
                            if (obstacleList[0].transform.rotation.eulerAngles.y != 180)
                            {
                                bumped.AddForce(new Vector3(500, 10, 0));
                            }
                            else
                            {
                                bumped.AddForce(new Vector3(0, 10, -500));
                            }
                            bumped.AddTorque(new Vector3(0, 1000, 0));
                        }
                    }
                    else
                    {
                        obstacleList[0].transform.localScale = new Vector3(1, 0.1f, 1.5f);
                    }
                    obstacleList.RemoveAt(0);
                    obstacleIdx++;
                }
                GameObject.Find("ParticleMaker").GetComponent<ParticleMaker>().MakeObstacleParticle(tileList[0].transform.position);
                break;

            case 103: //obstacles b
                // Same knock-back for the head pop obstacle, whose facing is 0 on x paths, so the
                // test is against 0.
                if (PopobstacleList[0] != null)
                {


                    if (option.obstacleAnimation)
                    {
                        Rigidbody tomcat = PopobstacleList[0].AddComponent<Rigidbody>();
                        tomcat.drag = 2f;
                        if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
                        {
                            playerAnimator.SetTrigger("AttackL");
                            if (PopobstacleList[0].transform.rotation.eulerAngles.y != 0)
                            {
                                tomcat.AddForce(new Vector3(-500, 10, 0));
                            }
                            else
                            {
                                tomcat.AddForce(new Vector3(0, 10, 500));
                            }
                            tomcat.AddTorque(new Vector3(0, -1000, 0));
                        }
                        else
                        {
                            playerAnimator.SetTrigger("AttackR");
                            if (PopobstacleList[0].transform.rotation.eulerAngles.y != 0)
                            {
                                tomcat.AddForce(new Vector3(500, 10, 0));
                            }
                            else
                            {
                                tomcat.AddForce(new Vector3(0, 10, -500));
                            }
                            tomcat.AddTorque(new Vector3(0, 1000, 0));
                        }
                    }
                    else
                    {
                        PopobstacleList[0].transform.localScale = new Vector3(1, 0.1f, 1.5f);

                    }
                    PopobstacleList.RemoveAt(0);
                }
                player.GetComponent<SoundManager>().MakeSound(6, 1f);
                GameObject.Find("ParticleMaker").GetComponent<ParticleMaker>().MakeObstacleParticle(tileList[0].transform.position);
                playerAnimator.SetTrigger("Move");
                break;

            case 104: //door
                // Opens the door and removes it from the queue.
                if (obstacleList[0] != null)
                {
                    obstacleList[0].GetComponent<Animator>().SetTrigger("action");
                    player.GetComponent<SoundManager>().MakeSound(7, 1f);
                    obstacleList.RemoveAt(0);
                    obstacleIdx++;
                }
                break;

            case 106: //smash
                // Knocks the rail at obstacleList[0] aside, then plays correct on the train behind
                // it and removes both.
                if (obstacleList[0] != null)
                {
                    Rigidbody bumped = obstacleList[0].AddComponent<Rigidbody>();
                    bumped.drag = 2f;
                    if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
                    {
                        playerAnimator.SetTrigger("AttackL");
                        if (obstacleList[0].transform.rotation.eulerAngles.y != 0)
                        {
                            bumped.AddForce(new Vector3(-500, 10, 0));
                        }
                        else
                        {
                            bumped.AddForce(new Vector3(0, 10, 500));
                        }
                        bumped.AddTorque(new Vector3(0, -1000, 0));
                    }
                    else
                    {
                        playerAnimator.SetTrigger("AttackR");
                        if (obstacleList[0].transform.rotation.eulerAngles.y != 0)
                        {
                            bumped.AddForce(new Vector3(500, 10, 0));
                        }
                        else
                        {
                            bumped.AddForce(new Vector3(0, 10, -500));
                        }
                        bumped.AddTorque(new Vector3(0, 1000, 0));
                    }
                    obstacleList.RemoveAt(0);
                    obstacleIdx++;
                    obstacleList[0].GetComponent<Animator>().SetTrigger("correct");
                    obstacleList.RemoveAt(0);
                    obstacleIdx++;
                }
                break;

            case 107: //hurdle
                // Moves onto the hurdle tile with the Hurdle animation.
                player.transform.position = tileList[0].transform.position;
                playerAnimator.SetTrigger("Hurdle");
                tileList.RemoveAt(0);
                answerIdx = answerIdxCount;
                blockIdx += 1;
                break;

            case 108: //catbox
                // Breaks the catbox: child 0 is hidden, and children 1 to 5 are shown and pushed
                // out along their local positions times 2000. When the next code AnswerSheet[1] is
                // a cat, the cat now at obstacleList[0] has its model shown.
                if (CoinToss(0.45f))
                {
                    playerAnimator.SetTrigger("AttackL");
                }
                else
                {
                    playerAnimator.SetTrigger("AttackR");
                }
                obstacleList[0].transform.GetChild(0).gameObject.SetActive(false);
                for (int i = 0; i < 5; i++)
                {
                    obstacleList[0].transform.GetChild(i + 1).gameObject.SetActive(true);
                    obstacleList[0].transform.GetChild(i + 1).GetComponent<Rigidbody>().AddForce(obstacleList[0].transform.GetChild(i + 1).localPosition * 2000f);
                }
                obstacleList.RemoveAt(0);
                if (AnswerSheet[1] == 109)
                {
                    obstacleList[0].transform.GetChild(0).gameObject.SetActive(true);
                }
                break;

            case 109: //cat
                // The cat is flung away from the player with force 1000; MakeObjectPhysics jitters
                // each axis by up to 20 % before normalising.
                MakeObjectPhysics(obstacleList[0].transform.GetChild(0).gameObject, obstacleList[0].transform.GetChild(0).gameObject.transform.position - player.transform.position, 1000f, true);

                if (CoinToss(0.45f))
                {
                    playerAnimator.SetTrigger("AttackL");
                }
                else
                {
                    playerAnimator.SetTrigger("AttackR");
                }
                obstacleList.RemoveAt(0);
                obstacleIdx++;
                break;

            case 110: //rail
                // The player boards the cart 0.15 above the tile, and the cart is parented to the
                // player's first child so it moves with them.
                player.transform.position = tileList[0].transform.position + new Vector3(0f, 0.15f, 0f);
                playerAnimator.SetTrigger("Geton");
                obstacleList[0].transform.SetParent(player.transform.GetChild(0));
                tileList.RemoveAt(0);
                answerIdx = answerIdxCount;
                blockIdx += 1;
                break;

            case 111: //end rail
                // Slides onto the rail end 0.15 above the tile.
                player.transform.position = tileList[0].transform.position + new Vector3(0f, 0.15f, 0f);
                playerAnimator.SetTrigger("Slide");
                tileList.RemoveAt(0);
                answerIdx = answerIdxCount;
                blockIdx += 1;
                break;

            case 112:/// hurdle
                // Jumps onto the tile and knocks obstacleList[0] loose from any parent and to a
                // random side.
                player.transform.position = tileList[0].transform.position;
                playerAnimator.SetTrigger("Hurdle");
                Rigidbody hurdleBody = obstacleList[0].AddComponent<Rigidbody>();
                hurdleBody.drag = 2f;
                if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
                {
                    if (obstacleList[0].transform.rotation.eulerAngles.y != 0)
                    {
                        hurdleBody.AddForce(new Vector3(-500, 10, 0));
                    }
                    else
                    {
                        hurdleBody.AddForce(new Vector3(0, 10, 500));
                    }
                    hurdleBody.AddTorque(new Vector3(0, -1000, 0));
                }
                else
                {
                    playerAnimator.SetTrigger("AttackR");
                    if (obstacleList[0].transform.rotation.eulerAngles.y != 0)
                    {
                        hurdleBody.AddForce(new Vector3(500, 10, 0));
                    }
                    else
                    {
                        hurdleBody.AddForce(new Vector3(0, 10, -500));
                    }
                    hurdleBody.AddTorque(new Vector3(0, 1000, 0));
                }
                obstacleList[0].transform.SetParent(null);
                obstacleList.RemoveAt(0);
                obstacleIdx++;
                tileList.RemoveAt(0);
                answerIdx = answerIdxCount;
                blockIdx += 1;
                break;

            case 200: //elevator
                // The player steps on, and the elevator is parented to the player so it rides up
                // with them.
                MovePlayer();
                obstacleList[0].transform.SetParent(player.transform.GetChild(0));
                obstacleList[0].transform.eulerAngles = new Vector3(0, 0, 0);
                break;

            case 201: //elevator
                // Lifts the player 2 option.hps, matching where MakeTile put the exit tile.
                player.transform.position += new Vector3(0f, option.hps * 2, 0f);
                playerAnimator.SetTrigger("Elevator");
                break;

            case 202: //elevator
                // The elevator is left at the player's position before the player steps off.
                obstacleList[0].transform.SetParent(null);
                obstacleList[0].transform.position = player.transform.position;
                obstacleList.RemoveAt(0);
                obstacleIdx++;
                MovePlayer();
                break;

            case 300: //key
                // The box rides 0.5 above the player's first child and is kept in equipment until
                // code 400.
                obstacleList[0].transform.SetParent(player.transform.GetChild(0));
                player.GetComponent<SoundManager>().MakeSound(8, 1f);
                obstacleList[0].transform.localPosition = new Vector3(0, 0.5f, 0);
                equipment = obstacleList[0];
                obstacleList.RemoveAt(0);
                obstacleIdx++;
                break;

            case 400:
                // The carried box is placed 2 option.hps below the current tile and animated, and
                // equipment is cleared.
                equipment.transform.SetParent(null);
                player.GetComponent<SoundManager>().MakeSound(9, 1f);
                equipment.transform.position = tileList[0].transform.position - new Vector3(0, option.hps * 2, 0);
                equipment.transform.eulerAngles = Vector3.zero;
                equipment.GetComponent<Animator>().SetTrigger("action");
                equipment = null;
                obstacleIdx++;
                break;
        }
    }

    /// <summary>
    /// When the code five places after the head is a pop obstacle (103), the first pop obstacle not
    /// yet tagged poped is triggered and tagged, so each one fires once, five answers before the
    /// player reaches it. It needs more than six codes queued.
    /// </summary>
    void ActionOnStep()
    {
        if (AnswerSheet.Count > 6)
        {
            if (AnswerSheet[5] == 103)
            {
                int i = 0;
                while (PopobstacleList[i].tag == "poped")
                {
                    i++;
                }
                PopobstacleList[i].GetComponent<Animator>().SetTrigger("action");
                PopobstacleList[i].tag = "poped";
            }
        }
    }

    /// <summary>
    /// Opens the front treasure: id 0 animates it, and id 1 switches to the turntable menu and
    /// spawns the turntable. Both lists drop their head.
    /// </summary>
    void OpenTreasureBox()
    {
        switch (TreasureIdList[0])
        {
            case 0:
                TreasureList[0].GetComponent<Animator>().SetTrigger("action");
                break;
            case 1:
                MainMenuVariables.MenuState = "turntable";

                Instantiate(turntable);
                break;
        }
        TreasureList.RemoveAt(0);
        TreasureIdList.RemoveAt(0);
    }
    /// <summary>
    /// Moves cpsPower 30 % toward clamp(60/nowFrame, 2, 8)/6 - 0.333, which reads 60/nowFrame as
    /// presses per second at 60 frames per second. An answer 10 frames after the last gives 6, so
    /// the target is 0.667, and from 0 cpsPower becomes 0.2.
    /// </summary>
    void cpsPowerUpdate()
    {
        cpsPower = cpsPower * 0.7f + (float)0.3 * (Mathf.Clamp(60f / nowFrame, 2f, 8f) / 6 - 0.333f);
        Debug.Log("cpsPower" + cpsPower);
    }
    /// <summary>
    /// Per-frame input. nowFrame counts frames since the last answer, and cpsPower decays 0.8 % a
    /// frame. The right arrow answers false and also sets RealStart; the left arrow answers true.
    /// It then refills tiles and, in endless mode, codes.
    /// </summary>
    void CheckAnswer2()
    {
        nowFrame += 1;
        cpsPower *= 0.992f;
        if ((Input.GetKeyDown(KeyCode.RightArrow))) /// x o
        {
            cpsPowerUpdate();

            RealStart = true;
            AnswerJudge(false);
            nowFrame = 0;
        }
        else if ((Input.GetKeyDown(KeyCode.LeftArrow))) /// o x
        {
            cpsPowerUpdate();
            AnswerJudge(true);
            nowFrame = 0;
        }
        // MakeTile(30) stops once tileList reaches 30, so tiles are built here only when fewer
        // than 30 remain.
        if (tileList.Count < 50)
        {
            MakeTile(30);
        }
        // Below 300 queued codes, endless mode requests codes for the next 400 points.
        if (infinitymode && AnswerSheet.Count < 300)
        {
            AddAnswers1(400);
        }
    }

    /// <summary>
    /// On-screen version of the right arrow, answering false. It starts the run and ignores presses
    /// within FrameLimit frames of the last answer.
    /// </summary>
    public void Jkey()
    {
        if (!RealStart) { RealStart = true; }
        if (nowFrame > FrameLimit)
        {
            AnswerJudge(false);
            nowFrame = 0;
        }
    }

    /// <summary>
    /// Same as Jkey but answers true, like the left arrow.
    /// </summary>
    public void Spacekey()
    {
        if (!RealStart) { RealStart = true; }
        if (nowFrame > FrameLimit)
        {
            AnswerJudge(true);
            nowFrame = 0;
        }
    }

    /// <summary>
    /// Ends the run. In stage mode a stage never cleared before (above bestStage) counts a failed
    /// trial through wateradj. A stage with no medal yet raises its playone counter, and one with 1
    /// or 2 medals raises playthree. Endless mode refreshes the score info and saves world 100 as
    /// the selection.
    /// </summary>
    public void GameOver()
    {
        if (!infinitymode)
        {
            if(lastStage[worldNumber] > UserInformation.bestStage[worldNumber])
            {
                wateradj(false);
            }
            int aaa = PPSerialization.intLoad("Medal" + worldNumber + "-" + lastStage[worldNumber]);
            if (aaa == 0)
            {
                int tonum = PPSerialization.intLoad("playone" + (worldNumber * 100 + lastStage[worldNumber]));
                PPSerialization.Save("playone" + (worldNumber * 100 + lastStage[worldNumber]), tonum + 1);
            }
            else if (aaa < 3)
            {
                int tonum = PPSerialization.intLoad("playthree" + (worldNumber * 100 + lastStage[worldNumber]));
                PPSerialization.Save("playthree" + (worldNumber * 100 + lastStage[worldNumber]), tonum + 1);
            }
        }
        else
        {
            myIM.ScoreBtnInfo();
            PPSerialization.Save("nowWorld", 100);
        }
        myGM.dead = true;
        RealStart = false;
    }

    /// <summary>
    /// The water goal starts at -2, set in ReadyStage, and climbs with the stage tap rate; the
    /// water eases toward it at 0.3 per frame while following the player horizontally.
    /// </summary>
    public void moveWater3()
    {
        if (RealStart)
        {
            gaugeSpeed = 0.25f * ClickPerSec[lastStage[worldNumber]];
            nowWatergoal += gaugeSpeed * Time.deltaTime;
            water.transform.position = Vector3.Lerp(water.transform.position, new Vector3(player.transform.position.x, nowWatergoal, player.transform.position.z), 0.3f);
            // This method lets the water climb at a quarter of the stage rate. Game over starts
            // once the water is half a unit above the player, and marks the player dead.
            if (water.transform.position.y > player.transform.position.y + 0.5f)
            {
                myGM.dead = true;
                StartCoroutine(DelayGameOver(0));
            }
        }
    }

    /// <summary>
    /// Endless water: the gap lifeGauge drains at earnedLife times a rate read from InfinityCPS by
    /// score, and the water eases toward player height minus the gap at 0.1 per frame. The run ends
    /// once the player is half a unit below the water, and while alive the gap is capped at
    /// maxLife.
    /// </summary>
    public void moveWaterInf()
    {
        if (RealStart)
        {
            int loc = 0;
            float howmuch = 0;
            // loc is the last point whose score is strictly below the current score, and the rate
            // is lerped from it to the next point; past the last point its y is used.
            for (int i = 0; i < InfinityCPS.Count; i++)
            {
                if (InfinityCPS[i].x < myGM.score)
                {
                    loc = i;
                }
            }
            if (loc == InfinityCPS.Count - 1)
            {
                howmuch = InfinityCPS[loc].y;
            }
            else
            {
                howmuch = Mathf.Lerp(InfinityCPS[loc].y, InfinityCPS[loc + 1].y, (myGM.score - InfinityCPS[loc].x) / (InfinityCPS[loc + 1].x - InfinityCPS[loc].x));
            }
            // With earnedLife 0.25 at score 75 (rate 5) the gap drains 1.25 per second. A gap of 2
            // reaches the death point of -0.5 in 2 s without answers, plus the easing lag.
            gaugeSpeed = earnedLife * howmuch;
            lifeGauge -= gaugeSpeed * Time.deltaTime;
            float yes = player.transform.position.y - lifeGauge;
            if (maxWaterHeight < yes)
            {
                maxWaterHeight = yes;
            }
            water.transform.position = Vector3.Lerp(water.transform.position, new Vector3(player.transform.position.x, yes, player.transform.position.z), 0.1f);
            if (player.transform.position.y < water.transform.position.y - 0.5f)
            {
                myGM.dead = true;
                StartCoroutine(DelayGameOver(0));
            }
            else
            {
                if (lifeGauge > maxLife)
                {
                    lifeGauge = maxLife;
                }
            }
        }
    }

    /// <summary>
    /// Stage water: the gap drains at earnedLife * (stage rate + AdjConst), so a positive AdjConst
    /// from wateradj speeds the water up. The water keeps its x and z and eases toward player
    /// height minus the gap, capped at maxLife, at 0.3 per frame. The run ends once the player is
    /// half a unit below it.
    /// </summary>
    public void moveWater2()
    {
        if (RealStart && MainMenuVariables.MenuState == "play")
        {
            gaugeSpeed = earnedLife * (ClickPerSec[lastStage[worldNumber]] + AdjConst);
            lifeGauge -= gaugeSpeed * Time.deltaTime;
            float yes = player.transform.position.y - Mathf.Min(maxLife, lifeGauge);
            if (maxWaterHeight < yes)
            {
                maxWaterHeight = yes;
            }
            water.transform.position = Vector3.Lerp(water.transform.position, new Vector3(water.transform.position.x, yes, water.transform.position.z), 0.3f);
            if (player.transform.position.y < water.transform.position.y - 0.5f)
            {
                myGM.dead = true;
                StartCoroutine(DelayGameOver(0));
            }
            else
            {
                if (lifeGauge > maxLife)
                {
                    lifeGauge = maxLife;
                }
            }
        }
    }

    /// <summary>
    /// Segment-based water. Every segment the target nextHeight is raised by the sum of the next
    /// count speedList entries times option.hps, and the water follows a lerp from lastHeight to
    /// nextHeight. Near the stage end the target becomes 4 above the next goal height.
    /// </summary>
    public void moveWater()
    {
        if (RealStart)
        {
            stageTime = countTiles / ClickPerSec[lastStage[worldNumber]];
            nowTime += Time.deltaTime;
            StageTimer += Time.deltaTime;
            // A segment lasts CountAdj * count / rate seconds: count 10 at 5 taps per second gives
            // 2 s.
            if (nowTime > CountAdj * count / ClickPerSec[lastStage[worldNumber]])
            {
                if (speedList.Count > 0)
                {
                    if (speedList.Count >= count)
                    {
                        nowTime = 0;
                        tempSum = 0;
                        for (int i = 0; i < count; i++)
                        {
                            if (i < speedList.Count)
                            {
                                tempSum += speedList[i];
                            }
                        }
                        for (int i = 0; i < count; i++)
                        {
                            speedList.RemoveAt(0);
                        }
                        // If fewer than count entries would remain, the target jumps to 4 above
                        // stageHeight[1]. CountAdj then stretches this segment to cover the
                        // leftover entries, scaled by 1 + 4 / (goal height - lastHeight).
                        if (speedList.Count < count)
                        {
                            lastHeight = nextHeight;
                            nextHeight = stageHeight[1] + 4;
                            float wtf = 1 + 4f / (stageHeight[1] - lastHeight);
                            CountAdj = wtf * (speedList.Count + count) / count;
                            speedList.Clear();
                        }
                        else
                        {
                            lastHeight = nextHeight;
                            nextHeight += tempSum * option.hps;
                            CountAdj = 1;
                        }
                    }
                    else
                    {
                        // With fewer than count entries left, the final segment aims 4 above the
                        // next goal and is shortened by speedList.Count / count.
                        nowTime = 0;
                        lastHeight = nextHeight;
                        nextHeight = stageHeight[1] + 4f;
                        float wtf = 1 + 4f / (stageHeight[1] - lastHeight);
                        CountAdj = wtf * speedList.Count / count;
                        speedList.Clear();
                    }
                }
            }
            // wt runs from lastHeight to nextHeight as the segment time passes, and the water is
            // set 1.4 below it, easing 0.9 per frame.
            float wt = Mathf.Lerp(lastHeight, nextHeight, nowTime * ClickPerSec[lastStage[worldNumber]] / (count * CountAdj));
            water.transform.position = Vector3.Lerp(water.transform.position, water.transform.position - new Vector3(0, water.transform.position.y, 0) + new Vector3(0, wt - 1.4f, 0), 0.9f);
        }
    }

    public void loaddd()
    {
        // Reloads scene 0.
        Application.LoadLevel(0);
    }


    /// <summary>
    /// Presses Jkey once whenever the accumulated time is positive, then takes one period of 1 /
    /// autoClickSpeed off. At speed 10 that is one press per 0.1 s, never more than one per frame,
    /// and Jkey still skips presses within FrameLimit frames.
    /// </summary>
    IEnumerator AutoAnswer()
    {
        while (true)
        {

            autoTimer += Time.deltaTime;
            yield return null;
            if (autoTimer > 0)
            {
                autoTimer -= 1f / option.autoClickSpeed;
                Jkey();
            }
        }
    }
    /// <summary>
    /// Piecewise-linear lookup by stageCount: loc is the last point with x &lt;= stageCount, and
    /// the value is lerped toward the next point or taken from the last. With (0,2) and (10,6),
    /// stageCount 5 gives 4.
    /// </summary>
    float ListToFloat(List<Vector2> v2)
    {
        int loc = 0;
        float howmuch = 0f;
        for (int i = 0; i < v2.Count; i++)
        {
            if (v2[i].x <= stageCount)
            {
                loc = i;
            }
        }
        if (v2.Count - 1 == loc)
        {
            howmuch = v2[loc].y;
        }
        else
        {
            howmuch = Mathf.Lerp(v2[loc].y, v2[loc + 1].y, (float)(stageCount - v2[loc].x) / (v2[loc + 1].x - v2[loc].x));
        }
        return howmuch;
    }
    /// <summary>
    /// Same lookup, rounded to the nearest int.
    /// </summary>
    int ListToInt(List<Vector2> v2)
    {
        return Mathf.RoundToInt(ListToFloat(v2));
    }
    /// <summary>
    /// Adds a Rigidbody and a convex MeshCollider; Unity requires mesh colliders on non-kinematic
    /// bodies to be convex.
    /// </summary>
    void MakeObjectPhysics(GameObject go)
    {
        go.AddComponent<Rigidbody>();
        MeshCollider mc = go.AddComponent<MeshCollider>();
        mc.convex = true;
    }
    /// <summary>
    /// With rnd, only the direction of force is used: each axis is jittered by a factor from 0.8 to
    /// 1.2, then the vector is normalised and scaled to power.
    /// </summary>
    void MakeObjectPhysics(GameObject go, Vector3 force, float power, bool rnd)
    {
        Rigidbody rb = go.AddComponent<Rigidbody>();
        MeshCollider mc = go.AddComponent<MeshCollider>();
        mc.convex = true;
        if (rnd)
        {
            force = power * Vector3.Normalize(new Vector3(force.x * UnityEngine.Random.Range(0.8f, 1.2f), force.y * UnityEngine.Random.Range(0.8f, 1.2f), force.z * UnityEngine.Random.Range(0.8f, 1.2f)));
        }
        rb.AddForce(force);
    }
    /// <summary>
    /// Same physics setup, starting with velocity velo.
    /// </summary>
    void MakeObjectPhysics_v(GameObject go, Vector3 velo)
    {
        Rigidbody rb = go.AddComponent<Rigidbody>();
        MeshCollider mc = go.AddComponent<MeshCollider>();
        mc.convex = true;
        rb.velocity = velo;
    }
    /// <summary>
    /// Same physics setup, starting with angular velocity ww.
    /// </summary>
    void MakeObjectPhysics_w(GameObject go, Vector3 ww)
    {
        Rigidbody rb = go.AddComponent<Rigidbody>();
        MeshCollider mc = go.AddComponent<MeshCollider>();
        mc.convex = true;
        rb.angularVelocity = ww;
    }
    /// <summary>
    /// Steps the current world's stage back by one and saves it, so after a goal has advanced
    /// lastStage the cleared stage is played again.
    /// </summary>
    public void ZZRetryButton()
    {
        lastStage[worldNumber]--;
        PPSerialization.Save("lastStage" + UserInformation.nowWorld, lastStage[worldNumber]);
    }
    /// <summary>
    /// Shows the keys, points the camera at the object named PLAYER, returns to play and restarts
    /// the stage timer.
    /// </summary>
    public void ZZZShowKeys()
    {
        keys.SetActive(true);
        myCamS.player = GameObject.Find("PLAYER");
        MainMenuVariables.MenuState = "play";
        GameTime = 0;
    }
    /// <summary>
    /// Adjusts the next stage's AdjConst from how often recent stages were failed. A failure adds
    /// one to this stage's TrialHistory. Both paths end by writing desire as AdjConst for
    /// lastStage+1, and after a failure desire is still 0.
    /// </summary>
    public void wateradj(bool goalin)
    {
        float desire = 0;
        AdjConst = PPSerialization.floatLoad("AdjConst" + worldNumber + "-" + lastStage[worldNumber]);
        TrialHistory = PPSerialization.intLoad("TrialHistory" + worldNumber + "-" + lastStage[worldNumber]);
        int sum = 0;
        int andsum = 0;

        if (!goalin)
        {
            TrialHistory += 1;
        }
        else
        {
            // Past stage 4, sum adds the trial counts of this stage and the two before it, and
            // andsum is this stage's count. Many failures lower the rate offset by 0.1, and few
            // raise it by 0.1.
            desire = AdjConst;
            if (lastStage[worldNumber] > 4)
            {
                for (int i = 0; i < 3; i++)
                {
                    sum += PPSerialization.intLoad("TrialHistory" + worldNumber + "-" + (lastStage[worldNumber] - i));
                }
                andsum = TrialHistory;
                // Both rules can apply together: sum 35 with andsum 1 gives -0.1 + 0.1, no change.
                // With AdjConst 0.2 and counts 4, 3 and 2 (sum 9, this stage 2), the next stage
                // gets 0.3.
                if (sum >= 30 || andsum > 15)
                {
                    desire -= 0.1f;
                }
                if (sum <= 10 || andsum <= 1)
                {
                    desire += 0.1f;
                }
            }
        }
        PPSerialization.Save("TrialHistory" + worldNumber + "-" + lastStage[worldNumber], TrialHistory);
        PPSerialization.Save("AdjConst" + worldNumber + "-" + (lastStage[worldNumber] + 1), desire);
    }
}
