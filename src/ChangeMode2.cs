/*
 * Generates tile-code sequences for three play modes, stores them as scene objects, then reloads
 * scene 0. A pointer press calls MakeData, which for each mode loads piecewise-linear trend tables
 * into the shared Trend_* fields and runs BuildMap. BuildMap samples those tables at the current
 * stageCount through LerpFloat and LerpInt. It then appends integer codes to the shared
 * AnswerSheet through the tile methods, which also update walkCount, lineCount and normalCount,
 * and those counters steer the next choices. MakeData cuts AnswerSheet at each 99 marker into one
 * MapData holder per stage, while SetValueNBuildMap builds an unmarked sequence from its own fixed
 * tables.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class ChangeMode2 : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Number of stages BuildMap produces and MakeData splits into holders; it is also the x of the
    /// last control point in most trend tables, and all three modes set it to 100.
    /// </summary>
    int WorldLength;
    /// <summary>
    /// Each trend holds (stage, value) control points with x ascending, read by LerpFloat at the
    /// current stageCount.
    /// </summary>
    List<Vector2> Trend_turnWeight;
    List<Vector2> Trend_hillHeight;
    List<Vector2> Trend_objectPercent;
    List<Vector2> Trend_chickenWeight;
    List<Vector2> Trend_bridgeWeight;
    List<Vector2> Trend_stageLength;
    List<Vector2> Trend_normalLimit;
    List<Vector2> Trend_lineLimit;
    List<Vector2> Trend_cps;
    /// <summary>
    /// Read by index: [0] is the stage below which turns get a trailing plain tile, [1] the stage
    /// from which runs of more than one bridge may appear, [2] the stage below which bridges get a
    /// trailing plain tile.
    /// </summary>
    List<int> UnlockPattern;
    /// <summary>
    /// MakeData assigns this only for mode 0, so the World objects of modes 1 and 2 receive that
    /// same list instance.
    /// </summary>
    List<int> UnlockObjectSkin;

    /// <summary>
    /// Output buffer shared by every tile method: codes are appended in play order, with 0 for a
    /// plain tile, and it is cleared at the start of each build.
    /// </summary>
    List<int> AnswerSheet = new List<int>();

    /// <summary>
    /// One press regenerates all three modes and ends by reloading the scene.
    /// </summary>
    public void OnPointerDown(PointerEventData eventdata)
    {
        MakeData();
    }

    /// <summary>
    /// Tiles walked in the current stage; BuildMap closes the stage once this reaches the
    /// interpolated stage length.
    /// </summary>
    int walkCount;
    /// <summary>
    /// Current stage index and the x at which every trend is sampled.
    /// </summary>
    int stageCount;
    /// <summary>
    /// Consecutive plain tiles; once it exceeds the normal limit an object is forced, and object
    /// tiles set it back to 0 or 1.
    /// </summary>
    int normalCount;
    /// <summary>
    /// Steps since the last turn; once it exceeds the line limit BuildMap forces a turn, which
    /// resets it to 0.
    /// </summary>
    int lineCount;

    /// <summary>
    /// Flips on every turningTile and on portalTile(2), so it is true after an odd number of such
    /// turns since the build started.
    /// </summary>
    bool realturn = false;

    /// <summary>
    /// Returns true with probability t: cointoss(0.4f) passes for about 40% of calls, and a t of 0
    /// or below never passes.
    /// </summary>
    bool cointoss(float t)
    {
        bool a = false;
        if (Random.Range(0f, 1f) < t) a = true;
        return a;
    }

    /// <summary>
    /// Builds from stage stagestart up to goal with fixed tables and hard-coded stage bands. Unlike
    /// BuildMap, stageCount advances once per pass and no 99 markers are written. The AnswerSheet
    /// field itself is returned, so a later build clears the list the caller holds. With stagestart
    /// &gt;= goal only the two starting plain tiles come back.
    /// </summary>
    public List<int> SetValueNBuildMap(int stagestart, int goal)
    {
        List<int> answerSheet = new List<int>();

        Trend_hillHeight = new List<Vector2>();
        Trend_hillHeight.Add(new Vector2(0, 0));
        Trend_hillHeight.Add(new Vector2(10, 10));
        Trend_hillHeight.Add(new Vector2(WorldLength, 20));

        Trend_objectPercent = new List<Vector2>();
        Trend_objectPercent.Add(new Vector2(0, 0));
        Trend_objectPercent.Add(new Vector2(50, 45));
        Trend_objectPercent.Add(new Vector2(150, 70));
        Trend_objectPercent.Add(new Vector2(350, 90));
        Trend_objectPercent.Add(new Vector2(450, 100));

        Trend_turnWeight = new List<Vector2>();
        Trend_turnWeight.Add(new Vector2(0, 2));
        Trend_turnWeight.Add(new Vector2(100, 15));
        Trend_turnWeight.Add(new Vector2(150, 20));
        Trend_turnWeight.Add(new Vector2(300, 28));
        Trend_turnWeight.Add(new Vector2(350, 33));
        Trend_turnWeight.Add(new Vector2(500, 36));

        // Single-point tables make LerpFloat return that y at every stage.
        Trend_chickenWeight = new List<Vector2>();
        Trend_chickenWeight.Add(new Vector2(0, 10));

        Trend_bridgeWeight = new List<Vector2>();
        Trend_bridgeWeight.Add(new Vector2(0, 10));

        Trend_normalLimit = new List<Vector2>();
        Trend_normalLimit.Add(new Vector2(0, 4));
        Trend_normalLimit.Add(new Vector2(50, 3));

        Trend_lineLimit = new List<Vector2>();
        Trend_lineLimit.Add(new Vector2(0, 13));
        Trend_lineLimit.Add(new Vector2(100, 8));

        UnlockPattern = new List<int>();
        UnlockPattern.Add(150);
        UnlockPattern.Add(50);
        UnlockPattern.Add(250);

        UnlockObjectSkin = new List<int>();
        UnlockObjectSkin.Add(0);
        UnlockObjectSkin.Add(50);
        UnlockObjectSkin.Add(100);
        UnlockObjectSkin.Add(150);
        UnlockObjectSkin.Add(200);
        UnlockObjectSkin.Add(250);

        // Counters and buffer are reset so a previous build's state doesn't carry into this one.
        normalCount = 0;
        lineCount = 0;
        walkCount = 0;
        AnswerSheet.Clear();
        realturn = false;
        stageCount = stagestart;
        // The two starting plain tiles guarantee at least two codes, which bridgeTile, turningTile
        // and doorTile index back into.
        normalTile();
        normalTile();


        while (stageCount < goal)
        {
            int standard = AnswerSheet.Count;
            float f = LerpFloat(Trend_objectPercent);
            float t = LerpFloat(Trend_turnWeight);
            float c = LerpFloat(Trend_chickenWeight);
            float b = LerpFloat(Trend_bridgeWeight);
            int lineL = LerpInt(Trend_lineLimit);
            int normalL = LerpInt(Trend_normalLimit);
            float h = LerpFloat(Trend_hillHeight);
            float total = c + b;
            // A run longer than the line limit forces a turn; otherwise an object is placed when
            // plain tiles exceed the limit or a roll beats the object chance, floored at 20%, so
            // even stage 0, where f is 0, gets objects.
            if (lineL < lineCount)
            {
                turningTile();
            }
            else if (normalL < normalCount || Random.Range(0f, 100f) < Mathf.Max(20f, f))
            {
                // A turn wins t percent of the time; otherwise the stage band picks the object
                // mix. From stage 4500 on no band matches, so such a pass adds no tile, yet
                // stageCount still advances.
                if (Random.Range(0f, 100f) < t)
                {
                    turningTile();
                }
                else if (stageCount < 50)
                {
                    if (cointoss(0.4f))
                    {
                        bridgeTile(1);
                    }
                    else
                    {
                        obstacleTile();
                        if (cointoss(0.1f)) obstacleTile(Random.Range(1, 3));
                    }
                }
                else if (stageCount < 1500)
                {
                    if (cointoss(0.5f))
                    {
                        bridgeTile(1);
                        if (cointoss(0.15f)) bridgeTile(Random.Range(2, 5));
                    }
                    else
                    {
                        obstacleTile();
                        // Each further 10% toss adds another group of 2 or 3, since Random.Range
                        // with int bounds excludes the upper bound.
                        while (cointoss(0.1f))
                        {
                            obstacleTile(Random.Range(2,4));
                        }

                    }
                }
                else if (stageCount < 2500)
                {
                    if (cointoss(0.3f))
                    {
                        bridgeTile(1);
                    }
                    else if (cointoss(0.5f))
                    {
                        obstacleTile();
                        while (cointoss(0.1f))
                        {
                            obstacleTile(Random.Range(2, 4));
                        }

                    }
                    else
                    {
                        doorTile();
                    }
                }
                else if (stageCount < 4500)
                {
                    if (cointoss(0.33f))
                    {
                        bridgeTile(1);
                    }
                    else if (cointoss(0.33f))
                    {
                        obstacleTile();
                        while (cointoss(0.1f))
                        {
                            obstacleTile(Random.Range(2, 4));
                        }

                    }
                    else if (cointoss(0.5f))
                    {
                        doorTile();
                    }
                    else
                    {
                        hurdleTile();
                    }
                }
            }
            else
            {
                normalTile();
            }
            // One stage per pass whatever was placed, so goal - stagestart passes run in total.
            stageCount++;
        }
        return AnswerSheet;
    }

    /// <summary>
    /// Mode being generated, used in the names of the created objects.
    /// </summary>
    public int modNum;
    public void MakeData()
    {
        // Modes run in order 0, 1, 2, which matters because later modes reuse tables that only
        // mode 0 sets.
        for (int mode = 0; mode < 3; mode++)
        {
            List<int> subList = new List<int>();
            int k = 0;
            modNum = mode;
            switch (modNum)
            {
                case 0:
                    WorldLength = 100;
                    Trend_cps = new List<Vector2>();
                    Trend_cps.Add(new Vector2(0, 0));
                    Trend_cps.Add(new Vector2(1, 2));
                    Trend_cps.Add(new Vector2(5, 4));
                    Trend_cps.Add(new Vector2(20, 5.2f));
                    Trend_cps.Add(new Vector2(70, 6.5f));
                    Trend_cps.Add(new Vector2(WorldLength, 6.8f));

                    Trend_hillHeight = new List<Vector2>();
                    Trend_hillHeight.Add(new Vector2(0, 0));
                    Trend_hillHeight.Add(new Vector2(10, 10));
                    Trend_hillHeight.Add(new Vector2(WorldLength, 20));

                    Trend_objectPercent = new List<Vector2>();
                    Trend_objectPercent.Add(new Vector2(0, 10));
                    Trend_objectPercent.Add(new Vector2(10, 20));
                    Trend_objectPercent.Add(new Vector2(20, 25));
                    Trend_objectPercent.Add(new Vector2(70, 40));
                    Trend_objectPercent.Add(new Vector2(WorldLength, 45));

                    Trend_turnWeight = new List<Vector2>();
                    Trend_turnWeight.Add(new Vector2(0, 2));
                    Trend_turnWeight.Add(new Vector2(20, 5));
                    Trend_turnWeight.Add(new Vector2(70, 11));
                    Trend_turnWeight.Add(new Vector2(WorldLength, 12));

                    Trend_chickenWeight = new List<Vector2>();
                    Trend_chickenWeight.Add(new Vector2(0, 5));
                    Trend_chickenWeight.Add(new Vector2(WorldLength, 5));

                    Trend_bridgeWeight = new List<Vector2>();
                    Trend_bridgeWeight.Add(new Vector2(0, 5));
                    Trend_bridgeWeight.Add(new Vector2(WorldLength, 5));

                    Trend_stageLength = new List<Vector2>();
                    Trend_stageLength.Add(new Vector2(0, 30));
                    Trend_stageLength.Add(new Vector2(5, 40));
                    Trend_stageLength.Add(new Vector2(10, 70));
                    Trend_stageLength.Add(new Vector2(20, 80));
                    Trend_stageLength.Add(new Vector2(70, 100));
                    Trend_stageLength.Add(new Vector2(WorldLength, 100));

                    Trend_normalLimit = new List<Vector2>();
                    Trend_normalLimit.Add(new Vector2(0, 4));
                    Trend_normalLimit.Add(new Vector2(5, 3));
                    Trend_normalLimit.Add(new Vector2(WorldLength, 4));

                    Trend_lineLimit = new List<Vector2>();
                    Trend_lineLimit.Add(new Vector2(0, 13));
                    Trend_lineLimit.Add(new Vector2(10, 10));
                    Trend_lineLimit.Add(new Vector2(WorldLength, 10));

                    UnlockPattern = new List<int>();
                    UnlockPattern.Add(60);
                    UnlockPattern.Add(30);
                    UnlockPattern.Add(100);

                    UnlockObjectSkin = new List<int>();
                    UnlockObjectSkin.Add(0);
                    UnlockObjectSkin.Add(10);
                    UnlockObjectSkin.Add(30);
                    UnlockObjectSkin.Add(50);
                    UnlockObjectSkin.Add(70);
                    UnlockObjectSkin.Add(90);
                    break;
                case 1:
                    // Hill, chicken and bridge tables and UnlockObjectSkin are not set here, so
                    // they keep mode 0's values; the chicken and bridge weights therefore stay at
                    // 5 in every mode.
                    WorldLength = 100;
                    Trend_turnWeight = new List<Vector2>();
                    Trend_turnWeight.Add(new Vector2(0, 10));
                    Trend_turnWeight.Add(new Vector2(30, 20));
                    Trend_turnWeight.Add(new Vector2(WorldLength, 30));

                    Trend_objectPercent = new List<Vector2>();
                    Trend_objectPercent.Add(new Vector2(0, 25));
                    Trend_objectPercent.Add(new Vector2(30, 50));
                    Trend_objectPercent.Add(new Vector2(WorldLength, 70));

                    Trend_stageLength = new List<Vector2>();
                    Trend_stageLength.Add(new Vector2(0, 40));
                    Trend_stageLength.Add(new Vector2(WorldLength, 30));

                    Trend_normalLimit = new List<Vector2>();
                    Trend_normalLimit.Add(new Vector2(0, 3));
                    Trend_normalLimit.Add(new Vector2(WorldLength, 3));

                    Trend_lineLimit = new List<Vector2>();
                    Trend_lineLimit.Add(new Vector2(0, 10));
                    Trend_lineLimit.Add(new Vector2(WorldLength, 10));

                    Trend_cps = new List<Vector2>();
                    Trend_cps.Add(new Vector2(0, 4));
                    Trend_cps.Add(new Vector2(20, 5.2f));
                    Trend_cps.Add(new Vector2(70, 7));
                    Trend_cps.Add(new Vector2(WorldLength, 8));

                    UnlockPattern = new List<int>();
                    UnlockPattern.Add(20);
                    UnlockPattern.Add(5);
                    UnlockPattern.Add(40);
                    break;
                case 2:
                    WorldLength = 100;
                    Trend_turnWeight = new List<Vector2>();
                    Trend_turnWeight.Add(new Vector2(0, 15));
                    Trend_turnWeight.Add(new Vector2(WorldLength, 40));

                    Trend_objectPercent = new List<Vector2>();
                    Trend_objectPercent.Add(new Vector2(0, 50));
                    Trend_objectPercent.Add(new Vector2(30, 70));
                    Trend_objectPercent.Add(new Vector2(WorldLength, 90));

                    Trend_stageLength = new List<Vector2>();
                    Trend_stageLength.Add(new Vector2(0, 40));
                    Trend_stageLength.Add(new Vector2(WorldLength, 30));

                    Trend_normalLimit = new List<Vector2>();
                    Trend_normalLimit.Add(new Vector2(0, 3));
                    Trend_normalLimit.Add(new Vector2(WorldLength, 3));

                    Trend_lineLimit = new List<Vector2>();
                    Trend_lineLimit.Add(new Vector2(0, 9));
                    Trend_lineLimit.Add(new Vector2(WorldLength, 10));

                    Trend_cps = new List<Vector2>();
                    Trend_cps.Add(new Vector2(0, 7));
                    Trend_cps.Add(new Vector2(20, 8));
                    Trend_cps.Add(new Vector2(WorldLength, 11.4f));

                    UnlockPattern = new List<int>();
                    UnlockPattern.Add(5);
                    UnlockPattern.Add(0);
                    UnlockPattern.Add(10);
                    break;
            }


            // BuildMap writes exactly WorldLength 99 markers, one per StageFinish, and the split
            // loop below relies on that count; fewer would index past the end of AnswerSheet.
            BuildMap();
            GameObject DataFolder = new GameObject();

            // Parent object grouping this mode's per-stage holders, named mapdata0 to mapdata2.
            DataFolder.name = "mapdata" + modNum;
            // Each pass moves codes from the front of AnswerSheet up to and including the next 99
            // into one holder named mode-k. Segments therefore end with 98, 98, 99; the first
            // begins with the two starting plain tiles and later ones with 98, 98, 0, 0. The final
            // 98, 98, 0, 0 stay in AnswerSheet until the next build clears it.
            for (int i = 0; i < WorldLength; i++)
            {
                subList.Clear();
                while (AnswerSheet[0] != 99)
                {
                    subList.Add(AnswerSheet[0]);
                    AnswerSheet.RemoveAt(0);
                }
                subList.Add(AnswerSheet[0]);
                AnswerSheet.RemoveAt(0);
                GameObject dataHolder = new GameObject();
                dataHolder.name = modNum+ "-" + k;
                k++;
                MapData m = dataHolder.AddComponent<MapData>();
                // Copied because subList is cleared and refilled for the next stage.
                m.AnswerSheet = new List<int>(subList);
                dataHolder.transform.SetParent(DataFolder.transform);
            }
            // Two World objects per mode; cps is copied into a new list, while UnlockObstacleSkin
            // gets the shared list instance.
            for (int i = 0; i < 2; i++)
            {
                GameObject t = new GameObject();
                t.name = "World" + modNum;
                MapData m = t.AddComponent<MapData>();
                m.cps = new List<Vector2>(Trend_cps);
                m.WorldLength = WorldLength;
                m.UnlockObstacleSkin = UnlockObjectSkin;
            }
        }
        // Loads the scene at build index 0 once all three modes are stored.
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Piecewise-linear lookup at stageCount: n becomes the last point with x &lt;= stageCount,
    /// then y is interpolated toward the next point, or the last y is returned past the end.
    /// Example with mode 0 turn weights (20,5),(70,11): stageCount 45 gives n=1, t=(45-20)/50=0.5,
    /// result 8. Points must be sorted by x. If stageCount lies before the first point, n stays 0
    /// and Mathf.Lerp clamps the negative t, giving the first y.
    /// </summary>
    float LerpFloat(List<Vector2> v2)
    {
        int n = 0;
        float f = 0;
        for (int i = 0; i<v2.Count; i++)
        {
            if (v2[i].x <= stageCount ) n = i;
        }
        if (v2.Count - 1 == n)
        {
            f = v2[n].y;
        }
        else
        {
            f = Mathf.Lerp(v2[n].y, v2[n + 1].y, (stageCount - v2[n].x)/(v2[n + 1].x - v2[n].x));
        }
        return f;
    }

    /// <summary>
    /// Mathf.RoundToInt sends .5 to the even integer: the mode 0 line limit at stage 5 is 11.5 and
    /// becomes 12.
    /// </summary>
    int LerpInt(List<Vector2> v2)
    {
        return  Mathf.RoundToInt(LerpFloat(v2));
    }

    /// <summary>
    /// Builds WorldLength stages for the current mode. Each pass samples the trends at stageCount
    /// and either adds tiles or, once walkCount reaches the stage length, closes the stage. A pass
    /// can add nothing when neither the bridge nor the obstacle roll succeeds; walkCount then stays
    /// put and the loop simply rolls again.
    /// </summary>
    public void BuildMap()
    {
        normalCount = 0;
        lineCount = 0;
        walkCount = 0;
        AnswerSheet.Clear();

        realturn = false;
        stageCount = 0;
        normalTile();
        normalTile();

        while (stageCount < WorldLength)
        {
            int standard = AnswerSheet.Count;
            float f = LerpFloat(Trend_objectPercent);
            float t = LerpFloat(Trend_turnWeight);
            float c = LerpFloat(Trend_chickenWeight);
            float b = LerpFloat(Trend_bridgeWeight);
            int lineL = LerpInt(Trend_lineLimit);
            int normalL = LerpInt(Trend_normalLimit);
            float stageL = LerpInt(Trend_stageLength);
            float h = LerpFloat(Trend_hillHeight);
            // The hill bonus h joins the object chance only mid-stage, when walkCount/stageL is
            // strictly between 0.4 and 0.6. Example: stageL 30 keeps h for walkCount 13 to 17,
            // since 12/30 is exactly 0.4 and 18/30 exactly 0.6.
            if (walkCount / stageL > 0.4f && walkCount / stageL < 0.6f )
            {
            }
            else
            {
                h *= 0;
            }
            float total = c + b;
            if (walkCount < stageL)
            {
                if (lineL < lineCount)
                {
                    turningTile();
                }
                else if (normalL < normalCount || Random.Range(0f, 100f) < f + h)
                {
                    if (Random.Range(0f, 100f) < t)
                    {
                        turningTile();
                    }
                    else if (Random.Range(0f, 1f) < b / total)
                    {
                        // Runs of 2 to 5 bridges appear only from stage UnlockPattern[1] on, and
                        // then in 20% of cases.
                        if (Random.Range(0f, 1f) < 0.8f || stageCount < UnlockPattern[1])
                        {
                            bridgeTile(1);
                        }
                        else
                        {
                            bridgeTile(Random.Range(2, 6));
                        }
                        total -= b;
                    }
                    else if (Random.Range(0f, 1f) < c / total)
                    {
                        // 10% of obstacle picks place a group of 2 to 4, and 10% of those add a
                        // further 6 to 11.
                        if (Random.Range(0f, 1f) < 0.1f)
                        {
                            obstacleTile(Random.Range(2, 5));
                            if (Random.Range(0f, 1f) < 0.1f)
                            {
                                obstacleTile(Random.Range(6, 12));
                            }
                        }
                        else if (Random.Range(0f, 1f) < 1f)
                        {
                            obstacleTile();
                        }
                        else
                        {
                            doorTile();
                        }
                        total -= c;
                    }
                }
                else
                {
                    normalTile();
                }
            }
            else
            {
                // Closing a stage: stageCount advances, StageFinish writes the marker and two
                // plain tiles, then walkCount and normalCount restart at 0. lineCount keeps
                // counting across the break, so a forced turn can come soon after.
                stageCount++;
                StageFinish();
                walkCount = 0;
                normalCount = 0;
            }
        }
    }
    /// <summary>
    /// Writes 98, 98, 99, 98, 98; 99 is the only value MakeData splits on, and no other tile method
    /// emits it.
    /// </summary>
    void StageFinish()
    {
        AnswerSheet.Add(98);
        AnswerSheet.Add(98);
        AnswerSheet.Add(99);
        AnswerSheet.Add(98);
        AnswerSheet.Add(98);
        normalTile();
        normalTile();
    }
    /// <summary>
    /// A plain tile is one step for all three counters.
    /// </summary>
    void normalTile()
    {
        walkCount++;
        lineCount++;
        normalCount++;
        AnswerSheet.Add(0);
    }

    /// <summary>
    /// Looks back two codes: a bridge two back or a door last gets a plain tile first so they don't
    /// touch. Each bridge is written as 101 then 0 and counts as one step.
    /// </summary>
    void bridgeTile(int length)
    {
        if (AnswerSheet[AnswerSheet.Count - 2] == 101 || AnswerSheet[AnswerSheet.Count - 1] == 104) normalTile();
        for (int i = 0; i<length; i++)
        {
            AnswerSheet.Add(101);
            AnswerSheet.Add(0);
        }
        normalCount = 1;
        // Below stage UnlockPattern[2] a plain tile follows the bridges, which also lifts
        // normalCount from 1 to 2.
        if (stageCount < UnlockPattern[2]) normalTile();
        walkCount += length;
        lineCount += length;
    }

    /// <summary>
    /// One obstacle, 102 then 0, as a single step; normalCount becomes 1 rather than 0.
    /// </summary>
    void obstacleTile()
    {
        AnswerSheet.Add(102);
        normalCount = 1;
        AnswerSheet.Add(0);
        walkCount++;
        lineCount++;
    }

    /// <summary>
    /// howmany pairs of 102 and 0, each pair counted as one step.
    /// </summary>
    void obstacleTile(int howmany)
    {
        for (int i = 0; i < howmany; i++)
        {
            AnswerSheet.Add(102);
            AnswerSheet.Add(0);
        }
        normalCount = 1;
        walkCount += howmany;
        lineCount += howmany;
    }

    void PopobstacleTile()
    {
        AnswerSheet.Add(103);
        normalCount = 0;
        AnswerSheet.Add(0);
        walkCount++;
        lineCount++;
    }

    void PopobstacleTile(int howmany)
    {
        for (int i = 0; i < howmany; i++)
        {
            walkCount++;
            AnswerSheet.Add(103);
            AnswerSheet.Add(0);
        }
        walkCount += howmany;
        lineCount += howmany;
        normalCount = 0;
    }

    /// <summary>
    /// A plain tile goes in first when the previous code is a turn or door, or a bridge or 106 sits
    /// two back. The turn code 100 has no trailing 0, and lineCount restarts at 0, which ends a
    /// forced-turn run in BuildMap.
    /// </summary>
    void turningTile()
    {
        if (AnswerSheet[AnswerSheet.Count-1] == 100 || AnswerSheet[AnswerSheet.Count - 2] == 101 || AnswerSheet[AnswerSheet.Count - 2] == 106 || AnswerSheet[AnswerSheet.Count - 1] == 104) normalTile();
        if (realturn)
        {
            realturn = false;
        }
        else
        {
            realturn = true;
        }
        AnswerSheet.Add(100);
        // Below stage UnlockPattern[0] each turn gets a trailing plain tile; its lineCount
        // increment is wiped by the reset below.
        if (stageCount < UnlockPattern[0]) normalTile();
        walkCount ++;
        lineCount = 0;
        normalCount = 0;
    }

    /// <summary>
    /// A lone 107 with no following 0.
    /// </summary>
    void hurdleTile()
    {
        AnswerSheet.Add(107);
        walkCount ++;
        lineCount++;
        normalCount = 0;
    }

    /// <summary>
    /// k selects among 500, 501 and 502; only 502 flips realturn like a turn, while lineCount is
    /// incremented rather than reset. Any other k writes nothing but still updates the counters.
    /// </summary>
    void portalTile(int k)
    {
        switch (k)
        {
            case 0:
                walkCount++;
                AnswerSheet.Add(500);
                AnswerSheet.Add(0);
                break;
            case 1:
                walkCount++;
                AnswerSheet.Add(501);
                AnswerSheet.Add(0);
                break;
            case 2:
                if (realturn)
                {
                    realturn = false;
                }
                else
                {
                    realturn = true;
                }
                AnswerSheet.Add(502);
                AnswerSheet.Add(0);
                break;
        }
        walkCount++;
        lineCount++;
        normalCount = 0;
    }

    /// <summary>
    /// A door right after a door gets an obstacle between them, and one right after a bridge gets a
    /// plain tile. Calls to doorTile() with no argument bind here, because C# prefers the overload
    /// that needs no default argument.
    /// </summary>
    void doorTile()
    {
        if (AnswerSheet[AnswerSheet.Count - 2] == 101) normalTile();
        if (AnswerSheet[AnswerSheet.Count - 1] == 104) obstacleTile();
        AnswerSheet.Add(104);
        walkCount++;
        lineCount++;
        normalCount = 0;
    }
    /// <summary>
    /// Writes k door codes with a 0 between each pair and none after the last: k=3 gives 104, 0,
    /// 104, 0, 104.
    /// </summary>
    void doorTile(int k = 2)
    {
        for (int i = 0; i < k - 1; i++)
        {
            walkCount++;
            AnswerSheet.Add(104);
            AnswerSheet.Add(0);
        }
        AnswerSheet.Add(104);
        walkCount++;
        lineCount++;
        normalCount = 0;
    }

    /// <summary>
    /// Writes 105 followed by two 0 codes.
    /// </summary>
    void bombTile()
    {
        walkCount ++;
        AnswerSheet.Add(105);
        AnswerSheet.Add(0);
        AnswerSheet.Add(0);
        walkCount += 2;
        lineCount ++;
        normalCount = 0;
    }
    /// <summary>
    /// A train right after a turn gets a plain tile first.
    /// </summary>
    void trainTile()
    {
        if (AnswerSheet[AnswerSheet.Count - 1] == 100) normalTile();
        walkCount ++;
        AnswerSheet.Add(106);
        AnswerSheet.Add(0);
        walkCount ++;
        lineCount ++;
        normalCount = 0;
    }
    /// <summary>
    /// Writes 110, then k codes 111, then 112, with no 0 between them.
    /// </summary>
    void transportTile(int k = 8)
    {
        walkCount ++;
        AnswerSheet.Add(110);
        for (int i = 0; i<k; i++)
        {
            AnswerSheet.Add(111);
            walkCount++;
            lineCount ++;
        }
        walkCount += k;
        lineCount += k;
        normalCount = 0;
        AnswerSheet.Add(112);
    }

    /// <summary>
    /// Same shape as transportTile using 200, k codes 201 and 202, but lineCount moves by one for
    /// the whole unit.
    /// </summary>
    void elevatorTile(int k=7)
    {
        AnswerSheet.Add(200);
        for (int i=0; i<k;i++)
        {
            walkCount++;
            AnswerSheet.Add(201);
        }
        AnswerSheet.Add(202);
        walkCount += k;
        lineCount++;
        normalCount = 0;
    }
}
