/*
 * Generates tile layouts for three game modes when the attached UI element is pressed, encoding
 * each level as a flat list of integer tile codes. MakeData sets per-mode difficulty curves, then
 * BuildMap walks stage by stage, sampling those curves through LerpFloat and picking tiles at
 * random. The tile methods append codes and update the shared walk, line and normal counters that
 * steer later choices. Each stage closes with a marker run ending in 97, which MakeData uses to
 * cut the list into one MapData object per stage before loading scene 0. SetValueNBuildMap is a
 * separate builder over a given stage range that returns the code list without stage markers.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ChangeMode : MonoBehaviour, IPointerDownHandler {
    /// <summary>
    /// Number of stages built per mode; MakeData also cuts exactly this many stage chunks, and most
    /// curves use it as their last breakpoint.
    /// </summary>
    int WorldLength;
    /// <summary>
    /// Each Trend list holds (stage number, value) breakpoints in rising x order, which LerpFloat
    /// interpolates at the current stageCount.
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
    /// Stage thresholds: index 0 ends the extra plain tile after turns, index 1 ends the
    /// single-length-only rule for bridges, index 2 ends the extra plain tile after bridges.
    /// </summary>
    List<int> UnlockPattern;
    /// <summary>
    /// Handed to each World MapData as UnlockObstacleSkin; generation itself does not read it.
    /// </summary>
    List<int> UnlockObjectSkin;

    /// <summary>
    /// Tiles walked in the current stage, compared with the stage length to decide when the stage
    /// ends.
    /// </summary>
    int walkCount;
    /// <summary>
    /// Used as x when sampling every trend curve.
    /// </summary>
    int stageCount;
    /// <summary>
    /// Plain tiles since the last special tile; bridges and obstacles set it to 1, turns, doors,
    /// hurdles and the other specials to 0.
    /// </summary>
    int normalCount;
    /// <summary>
    /// Tiles since the last turn; only turningTile resets it, so it carries across stage ends.
    /// </summary>
    int lineCount;
    /// <summary>
    /// Flipped by each turn and by portal code 2; its value at each stage end is stored in ttrr.
    /// </summary>
    bool realturn;
    public int modNum;
    /// <summary>
    /// Turn state at each stage start: entry 0 is false and entry k is realturn when stage k-1
    /// ended, giving WorldLength+1 entries.
    /// </summary>
    List<bool> ttrr;

    /// <summary>
    /// Flat output of tile codes; 0 is plain ground and 97 ends a stage.
    /// </summary>
    List<int> AnswerSheet = new List<int>();
    /// <summary>
    /// Holds a pending 400 while a 300 raise tile is open; when it is not empty, the next
    /// raiseboxTile closes the pair.
    /// </summary>
    List<int> possibleRelieve = new List<int>();
    /// <summary>
    /// A press rebuilds all three modes and then reloads scene 0.
    /// </summary>
    public void OnPointerDown(PointerEventData eventdata){
        MakeData();
    }

    /// <summary>
    /// True with probability t when t lies in [0,1]; a t of 0 never passes.
    /// </summary>
    bool cointoss(float t){
        bool a = false;
        if(Random.Range(0f, 1f) < t){
            a = true;
        }
        return a;
    }

    public List<int> SetValueNBuildMap(int stagestart, int goal){
        List<int> bb = new List<int>();
        // The last breakpoint takes whatever WorldLength currently holds.
        Trend_hillHeight = new List<Vector2>(){
            {new Vector2(0, 0)},
            {new Vector2(10, 10)},
            {new Vector2(WorldLength, 20)}
        };

        Trend_objectPercent = new List<Vector2>(){
            {new Vector2(0, 40)},
            {new Vector2(50, 50)},
            {new Vector2(100, 60)},
            {new Vector2(150, 70)},
            {new Vector2(200, 80)},
            {new Vector2(250, 90)}
        };

        Trend_turnWeight = new List<Vector2>(){
            {new Vector2(0, 2)},
            {new Vector2(100, 15)},
            {new Vector2(150, 20)},
            {new Vector2(300, 28)},
            {new Vector2(350, 33)},
            {new Vector2(500, 36)}
        };

        Trend_chickenWeight = new List<Vector2>(){
            {new Vector2(0, 10)}
        };

        Trend_bridgeWeight = new List<Vector2>(){
            {new Vector2(0, 10)}
        };

        Trend_normalLimit = new List<Vector2>(){
            {new Vector2(0, 4)},
            {new Vector2(50, 3)}
        };

        Trend_lineLimit = new List<Vector2>(){
            {new Vector2(0, 13)},
            {new Vector2(100, 8)}
        };

        // These thresholds sit on the same scale as the stage bands up to 4500 tested below.
        UnlockPattern = new List<int>(){
            {100}, {50}, {150}
        };

        UnlockObjectSkin = new List<int>(){
            {0}, {50}, {100}, {150}, {200}, {250}
        };

        normalCount = 0;
        lineCount = 0;
        walkCount = 0;
        AnswerSheet.Clear ();
        realturn = false;
        stageCount = stagestart;
        // The two leading plain tiles provide the two entries that the tile methods read at the
        // end of AnswerSheet.
        normalTile();
        normalTile();
        // Unlike BuildMap, each pass advances stageCount by one, so every stage number gets
        // exactly one decision and no stage markers are written.
        while(stageCount < goal){
            int findex = AnswerSheet.Count;
            float _obstacle = LerpFloat(Trend_objectPercent);
            float _turn = LerpFloat(Trend_turnWeight);
            float _chicken = LerpFloat(Trend_chickenWeight);
            float _bridge = LerpFloat(Trend_bridgeWeight);
            int _linelimit = LerpInt(Trend_lineLimit);
            int _normallimit = LerpInt(Trend_normalLimit);
            float _slength = LerpFloat(Trend_hillHeight);

            float objectWeight = _chicken + _bridge;
            if (_linelimit < lineCount){
                turningTile();
            } else {
                // Mathf.Max keeps the special-tile chance at 20 percent or more; going over the
                // normal limit enters this branch whatever the roll.
                if (_normallimit < normalCount || Random.Range(0f, 100f) < Mathf.Max(20, _obstacle)){
                    if (Random.Range(0f, 100f) < _turn){
                        turningTile();
                    } else {
                        if(stageCount < 50){
                            // Below stage 50 a single bridge comes 40% of the time; otherwise one
                            // obstacle, plus one or two more 10% of the time, since integer
                            // Random.Range excludes its maximum.
                            if(cointoss(0.4f)){
                                bridgeTile(1);
                            } else {
                                obstacleTile();
                                if (cointoss(0.1f)){
                                    obstacleTile(Random.Range(1, 3));
                                }
                            }
                        }
                        else if(stageCount < 1500){
                            if(cointoss(0.5f)){
                                bridgeTile(1);
                                if (cointoss(0.15f)){
                                    bridgeTile(Random.Range(2, 5));
                                }
                            } else {
                                obstacleTile();
                                // The while loop can repeat, adding a further group of two or
                                // three obstacles with 10% chance each time.
                                while(cointoss(0.1f)){
                                    obstacleTile(Random.Range (2, 4));
                                }
                            }
                        }
                        else if(stageCount < 2500){
                            // Chained tosses give about 30% bridge, 35% obstacle and 35% door.
                            if(cointoss(0.3f)){
                                bridgeTile(1);
                            } else if(cointoss(0.5f)){
                                obstacleTile();
                                while(cointoss(0.1f)){
                                    obstacleTile(Random.Range (2, 4));
                                }
                            } else {
                                doorTile();
                            }
                        }
                        else if(stageCount < 4500){
                            // Roughly 33% bridge, 22% obstacle, 22.4% door and 22.4% hurdle; at
                            // stage 4500 and above this branch adds nothing, but stageCount still
                            // advances.
                            if(cointoss(0.33f)){
                                bridgeTile(1);
                            } else if(cointoss(0.33f)){
                                obstacleTile();
                                while(cointoss(0.1f)){
                                    obstacleTile(Random.Range(2, 4));
                                }
                            } else if(cointoss(0.5f)){
                                doorTile();
                            } else {
                                hurdleTile();
                            }
                        }
                    }
                } else {
                    normalTile();
                }
            }
            stageCount ++;
        }
        // Returns the field itself, so the next build's Clear also empties the caller's list.
        return AnswerSheet;
    }
    /// <summary>
    /// Handles modes 0, 1 and 2 in that order. Cases 1 and 2 do not set the hill height, chicken or
    /// bridge curves, so they reuse the ones case 0 has just assigned.
    /// </summary>
    public void MakeData(){
        for(int dkdk = 0;dkdk<3;dkdk++){
            List<int> TileHelp = new List<int>();
            int StageIndex = 0;
            modNum = dkdk;
            switch (modNum) {
	        case 0:
		        WorldLength = 100;
                Trend_cps = new List<Vector2>(){
            {new Vector2(0, 0)},
            {new Vector2(1, 2)},
            {new Vector2(2, 3)},
            {new Vector2(20, 4.2f)},
            {new Vector2(70, 6.5f)},
            {new Vector2(WorldLength, 7.5f)}
        };
                Trend_hillHeight = new List<Vector2>(){
            {new Vector2(0, 0)},
            {new Vector2(10, 10)},
            {new Vector2(WorldLength, 20)}
        };

                Trend_objectPercent = new List<Vector2>(){
            {new Vector2(0, 0)},
            {new Vector2(1, 30)},
            {new Vector2(2, 40)},
            {new Vector2(20, 60)},
            {new Vector2(70, 70)},
            {new Vector2(WorldLength, 80)}
        };
                Trend_turnWeight = new List<Vector2>(){
            {new Vector2(0, 10)},            
            {new Vector2(20, 28)},
            {new Vector2(70, 30)},
            {new Vector2(WorldLength, 35)}
        };
                Trend_chickenWeight = new List<Vector2>(){
            {new Vector2(0, 5)},
            {new Vector2(WorldLength, 5)}
        };
                Trend_bridgeWeight = new List<Vector2>(){
            {new Vector2(0, 5)},
            {new Vector2(WorldLength, 5)}
        };
                Trend_stageLength = new List<Vector2>(){
            {new Vector2(0, 30)},
            {new Vector2(5, 50)},
            {new Vector2(10, 60)},
            {new Vector2(20, 70)},
            {new Vector2(70, 70)},
            {new Vector2(WorldLength, 70)}
        };

                Trend_normalLimit = new List<Vector2>(){
            {new Vector2(0, 4)},
            {new Vector2(5, 3)},
            {new Vector2(WorldLength, 4)}
        };

                Trend_lineLimit = new List<Vector2>(){
            {new Vector2(0, 13)},
            {new Vector2(10, 10)},
            {new Vector2(WorldLength, 10)}
        };

                UnlockPattern = new List<int>(){
            {5}, {3}, {10}
        };

                UnlockObjectSkin = new List<int>(){
            {0}, {10}, {25}
        };
		        break;
            case 1:
                        WorldLength = 100;
                Trend_turnWeight = new List<Vector2>(){
            {new Vector2(0, 10)},
            {new Vector2(30, 20)},
            {new Vector2(WorldLength, 30)}
        };
                Trend_objectPercent = new List<Vector2>(){
            {new Vector2(0, 40)},            
            {new Vector2(5, 45)},
            {new Vector2(10, 50)},
            {new Vector2(20, 55)},
            {new Vector2(70, 75)},
            {new Vector2(WorldLength, 85)}
        };
                Trend_stageLength = new List<Vector2>(){
            {new Vector2(0, 40)},
            {new Vector2(WorldLength, 70)}
        };
                Trend_normalLimit = new List<Vector2>(){
            {new Vector2(0, 3)},
            {new Vector2(WorldLength, 3)}
        };
                Trend_lineLimit = new List<Vector2>(){
            {new Vector2(0, 10)},
            {new Vector2(WorldLength, 10)}
        };

                Trend_cps = new List<Vector2>(){
            {new Vector2(0, 4.2f)},
            {new Vector2(20, 5)},
            {new Vector2(70, 6)},
            {new Vector2(WorldLength, 8)}
        };

                UnlockPattern = new List<int>(){
            {20}, {5}, {40}
        };

                UnlockObjectSkin = new List<int>(){
            {0}, {10}, {25}
        };
                break;
            case 2:
                        WorldLength = 100;
                Trend_turnWeight = new List<Vector2>(){
            {new Vector2(0, 15)},
            {new Vector2(WorldLength, 40)}
        };
                Trend_objectPercent = new List<Vector2>(){
            {new Vector2(0, 40)},            
            {new Vector2(5, 45)},
            {new Vector2(10, 50)},
            {new Vector2(20, 55)},
            {new Vector2(70, 80)},
            {new Vector2(WorldLength, 90)}
        };
                Trend_stageLength = new List<Vector2>(){
            {new Vector2(0, 40)},
            {new Vector2(WorldLength, 70)}
        };
                Trend_normalLimit = new List<Vector2>(){
            {new Vector2(0, 3)},
            {new Vector2(WorldLength, 3)}
        };
                Trend_lineLimit = new List<Vector2>(){
            {new Vector2(0, 9)},
            {new Vector2(WorldLength, 10)}
        };

                Trend_cps = new List<Vector2>(){
            {new Vector2(0, 4.2f)},
            {new Vector2(20, 5)},
            {new Vector2(70, 6)},
            {new Vector2(WorldLength, 8)}
        };

                UnlockPattern = new List<int>(){
            {5}, {0}, {10}
        };

                UnlockObjectSkin = new List<int>(){
            {0}, {10}, {25}
        };
                break;
                }

            // Fills AnswerSheet and ttrr from the curves just set.
            BuildMap(modNum);
            GameObject mapdata = new GameObject();
                    mapdata.name = "mapdata" + modNum.ToString();
            // BuildMap writes exactly WorldLength 97 markers, one per stage, so each pass finds
            // one; plain tiles after the last marker stay in AnswerSheet until the next BuildMap
            // clears it.
            for(int q = 0;q < WorldLength;q ++){
                TileHelp.Clear();
                while(AnswerSheet[0] != 97){
                    TileHelp.Add(AnswerSheet[0]);
                    AnswerSheet.RemoveAt(0);
                }
                // The 97 itself is kept as the final code of the chunk.
                TileHelp.Add(AnswerSheet[0]);
                AnswerSheet.RemoveAt(0);
            GameObject newStage = new GameObject();
                newStage.name = modNum.ToString() + "-" + StageIndex.ToString();
                StageIndex++;
                MapData newData = newStage.AddComponent<MapData>();
                newData.AnswerSheet = new List<int>(TileHelp);
                // StageIndex has already been incremented, so this reads ttrr[q]: the turn state
                // the stage begins with.
                newData.turned = ttrr[StageIndex - 1];
                newStage.transform.SetParent(mapdata.transform);
            }
            // Makes two World objects per mode with the same data; cps is copied into a new list,
            // while UnlockObstacleSkin shares the mode's list.
            for(int s = 0;s < 2;s ++){
                GameObject OneWorld = new GameObject();
                        OneWorld.name = "World" + modNum.ToString();
                MapData mapcome = OneWorld.AddComponent<MapData>();
                mapcome.cps = new List<Vector2>(Trend_cps);
                mapcome.WorldLength = WorldLength;
                mapcome.UnlockObstacleSkin = UnlockObjectSkin;
            }
        }
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Takes the last breakpoint with x at or below stageCount and blends toward the next. Example:
    /// mode 0 object percent at stage 45 uses (20,60) and (70,70), fraction 25/50 = 0.5, result 65.
    /// </summary>
    float LerpFloat(List<Vector2> v2){
        int index = 0;
        float value = 0f;
        for(int i = 0;i < v2.Count;i ++){
            if(v2[i].x <= stageCount){
                index = i;
            }
        }
        // At or past the last breakpoint the value stays flat.
        if(v2.Count-1 == index){
            value = v2[index].y;
        } else {
            // Mathf.Lerp clamps the fraction to [0,1], so a stageCount below the first x yields
            // the first y.
            value = Mathf.Lerp(v2[index].y, v2[index+1].y, (stageCount - v2[index].x) / (v2[index+1].x - v2[index].x));
        }
        return value;

    }
    /// <summary>
    /// Mathf.RoundToInt rounds halves to the even integer; for example mode 0's normal limit at
    /// stage 3 is 3.4, which gives 3.
    /// </summary>
    int LerpInt(List<Vector2> v2){
        return Mathf.RoundToInt(LerpFloat(v2));
    }
    /// <summary>
    /// Builds WorldLength stages. stageCount advances only when a stage is closed, so many passes
    /// place tiles inside the same stage.
    /// </summary>
    public void BuildMap(int dkdk){
        ttrr = new List<bool>();
        ttrr.Add(false);
                normalCount = 0;
        lineCount = 0;
        walkCount = 0;
        AnswerSheet.Clear ();
        realturn = false;
        stageCount = 0;
        normalTile();
        normalTile();
        while(stageCount < WorldLength){
            int findex = AnswerSheet.Count;
            float _obstacle = LerpFloat(Trend_objectPercent);
            float _turn = LerpFloat(Trend_turnWeight);
            float _chicken = LerpFloat(Trend_chickenWeight);
            float _bridge = LerpFloat(Trend_bridgeWeight);
            int _linelimit = LerpInt(Trend_lineLimit);
            int _normallimit = LerpInt(Trend_normalLimit);
            // Rounded stage length, kept as a float for the ratio below; mode 0 at stage 2 blends
            // 30 toward 50 by 0.4, giving 38.
            float _slength = LerpInt (Trend_stageLength);
            float _mapheight = LerpFloat (Trend_hillHeight);

            // Hill height counts only in the middle of a stage; with a length of 38, walkCount
            // values 16 to 22 qualify (16/38 ≈ 0.42, 23/38 ≈ 0.61).
            if(walkCount / _slength > 0.4f & walkCount / _slength < 0.6f){
            } else {
                _mapheight = 0;
            }

            float objectWeight = _chicken + _bridge;
            // Tiles go on until walkCount reaches the stage length, so a multi-tile group can push
            // a stage past it.
            if(walkCount < _slength){
                // More than _linelimit tiles since the last turn forces a turn.
                if (_linelimit < lineCount){
                    turningTile();
                } else {
                    if (_normallimit < normalCount || Random.Range(0f, 100f) < _obstacle + _mapheight){
                        if (Random.Range(0f, 100f) < _turn){
                            turningTile();
                        } else {

                            // Effective odds per mode: mode 0 splits evenly between bridge and
                            // obstacle, mode 1 gives about a third each to bridge, obstacle and
                            // raise box, and mode 2 gives about a quarter each to bridge,
                            // obstacle, door and raise box.
                            switch(dkdk){
                                case 0:
                                if(cointoss(0.5f)){
                                    // Bridges stay single until stage UnlockPattern[1]; after
                                    // that, 20% are two to five segments long.
                                    if(Random.Range(0f, 1f) < 0.8f || stageCount < UnlockPattern[1]){
                                        bridgeTile(1);
                                    } else {
                                        bridgeTile(Random.Range (2, 6));
                                    }
                                    objectWeight -= _bridge;
                                } else if(cointoss(1f)){
                                    obstacleTile();
                                    if (Random.Range(0f, 1f) < 0.1f){
                                        obstacleTile(Random.Range(2, 4));
                                    }
                                    objectWeight -= _chicken;
                                }
                                    break;
                                case 1:
                                if(cointoss(1f/3)){
                                    if(Random.Range(0f, 1f) < 0.8f || stageCount < UnlockPattern[1]){
                                        bridgeTile(1);
                                    } else {
                                        bridgeTile(Random.Range (2, 6));
                                    }
                                    objectWeight -= _bridge;
                                } else if(cointoss(0.5f)){
                                    obstacleTile();
                                    if (Random.Range(0f, 1f) < 0.1f){
                                        obstacleTile(Random.Range(2, 4));
                                    }
                                    objectWeight -= _chicken;
                                } else if(cointoss(1f)){
                                    raiseboxTile();
                                }
                                    break;
                                case 2:
                                if(cointoss(0.25f)){
                                    if(Random.Range(0f, 1f) < 0.8f || stageCount < UnlockPattern[1]){
                                        bridgeTile(1);
                                    } else {
                                        bridgeTile(Random.Range (2, 6));
                                    }
                                    objectWeight -= _bridge;
                                } else if(cointoss(1f/3)){
                                    obstacleTile();
                                    if (Random.Range(0f, 1f) < 0.1f){
                                        obstacleTile(Random.Range(2, 4));
                                    }
                                    objectWeight -= _chicken;
                                } else if(cointoss(0.5f)){
                                    doorTile();
                                } else if(cointoss(1f)){
                                    raiseboxTile();
                                }
                                    break;
                                default:
                                    break;
                            }
                        }
                    } else {
                        normalTile();
                    }
                }
            } else {
                // Recorded before StageFinish, this is the turn state the next stage starts with.
                ttrr.Add(realturn);
                stageCount ++;
                StageFinish();
                // These three plain tiles, plus the two StageFinish writes after 97, open the next
                // stage with five plain tiles; the counters reset afterwards, so they do not count
                // toward its length.
                normalTile();
                normalTile();
                normalTile();
                walkCount = 0;
                normalCount = 0;
            }
        }
    }
    /// <summary>
    /// First closes an open raise pair so that it never spans a 97 marker. Then it writes two plain
    /// tiles, the codes 99, 98, 98, 98, the 97 terminator that MakeData splits on, and two more
    /// plain tiles that fall into the next stage's chunk.
    /// </summary>
    void StageFinish(){
        if(possibleRelieve.Count != 0){
            normalTile();
            raiseboxTile();
            normalTile();
        }
        normalTile();
        normalTile();
        AnswerSheet.Add(99);
        AnswerSheet.Add(98);
        AnswerSheet.Add(98);
        AnswerSheet.Add(98);
        AnswerSheet.Add(97);
        normalTile();
        normalTile();
    }

    /// tiles
    void normalTile(){
        walkCount ++;
        lineCount ++;
        normalCount ++;
        AnswerSheet.Add(0);
    }
    /// <summary>
    /// Each segment is 101 followed by 0, so a 101 at Count-2 means a bridge was just written; that
    /// case, or a door at the end, gets a plain tile first. Before stage UnlockPattern[2] a
    /// trailing plain tile follows. Example: mode 0 at stage 4, after a plain tile, bridgeTile(1)
    /// writes 101, 0, 0.
    /// </summary>
    void bridgeTile(int length){
        if(AnswerSheet[AnswerSheet.Count-2] == 101 || AnswerSheet[AnswerSheet.Count - 1] == 104){
            normalTile();
        }
        for (int aa = 0;aa < length;aa ++){
            AnswerSheet.Add(101);
            AnswerSheet.Add(0);
        }
        normalCount = 1;
        if(stageCount < UnlockPattern[2]){
            normalTile();
        }
        walkCount += length;
        lineCount += length;
    }
    /// <summary>
    /// Writes 102 followed by 0.
    /// </summary>
    void obstacleTile(){
        AnswerSheet.Add(102);
        normalCount = 1;
        AnswerSheet.Add(0);
        walkCount ++;
        lineCount ++;
    }
    /// <summary>
    /// Writes howmany pairs of 102, 0; with 0 it writes nothing but still sets normalCount to 1.
    /// </summary>
    void obstacleTile(int howmany){
        for(int i = 0;i < howmany;i ++){
            AnswerSheet.Add(102);
            AnswerSheet.Add(0);
        }
        normalCount = 1;
        walkCount += howmany;
        lineCount += howmany;
    }
    /// <summary>
    /// Code 103 pairs; unlike obstacles, they set normalCount to 0.
    /// </summary>
    void PopobstacleTile(){
        AnswerSheet.Add(103);
        normalCount = 0;
        AnswerSheet.Add(0);
        walkCount ++;
        lineCount ++;
    }
    void PopobstacleTile(int howmany){
        for(int i = 0;i < howmany;i ++){
        walkCount ++;
            AnswerSheet.Add(103);
            AnswerSheet.Add(0);
        }
        walkCount += howmany;
        lineCount += howmany;
        normalCount = 0;
    }
    /// <summary>
    /// Puts a plain tile first when the tail is a turn, a bridge, a train or a door, toggles
    /// realturn and writes a bare 100. Before stage UnlockPattern[0] a plain tile follows;
    /// lineCount resets after it, so the next forced turn needs linelimit+1 further tiles.
    /// </summary>
    void turningTile(){
        if(AnswerSheet[AnswerSheet.Count-1] == 100 || AnswerSheet[AnswerSheet.Count-2] == 101 || AnswerSheet[AnswerSheet.Count - 2] == 106 || AnswerSheet[AnswerSheet.Count-1] == 104){
            normalTile();
        }
        if(realturn){
            realturn = false;
        } else {
            realturn = true;
        }
        AnswerSheet.Add(100);
        if(stageCount < UnlockPattern[0]){
            normalTile();
        }
        walkCount ++;
        lineCount = 0;
        normalCount = 0;
    }
    /// <summary>
    /// A bare 107 with no trailing 0.
    /// </summary>
    void hurdleTile(){
        AnswerSheet.Add(107);
        walkCount ++;
        lineCount ++;
        normalCount = 0;
    }
    /// <summary>
    /// Codes 500 to 502, each followed by 0; 502 also flips realturn like a turn. Any other k
    /// writes nothing but still updates the counters.
    /// </summary>
    void portalTile(int k){
        switch(k){
            case 0:
        walkCount ++;
                AnswerSheet.Add(500);
                AnswerSheet.Add(0);
                break;
            case 1:
        walkCount ++;
                AnswerSheet.Add(501);
                AnswerSheet.Add(0);
                break;
            case 2:
                if(realturn){
                    realturn = false;
                } else {
                    realturn = true;
                }
                AnswerSheet.Add(502);
                AnswerSheet.Add(0);
                    break;
        }
            walkCount ++;
            lineCount ++;
            normalCount = 0;
    }
    /// <summary>
    /// A door is a bare 104; a door at the end gets an obstacle placed between the two, and a
    /// bridge just before gets a plain tile.
    /// </summary>
    void doorTile(){
        if(AnswerSheet[AnswerSheet.Count-2] == 101){
            normalTile();
        }
        if(AnswerSheet[AnswerSheet.Count - 1] == 104){
            obstacleTile();
        }
        AnswerSheet.Add(104);
        walkCount ++;
        lineCount ++;
        normalCount = 0;
    }
    /// <summary>
    /// Writes k-1 door pairs, then a bare 104 that ends the run.
    /// </summary>
    void doorTile(int k){
        for (int i = 0;i < k-1;i ++){
        walkCount ++;
                AnswerSheet.Add(104);
                AnswerSheet.Add(0);
        }
        AnswerSheet.Add(104);
        walkCount ++;
        lineCount ++;
        normalCount = 0;
    }
    /// <summary>
    /// Writes 105 and two 0s; walkCount rises by three in total.
    /// </summary>
    void bombTile(){
        walkCount ++;
        AnswerSheet.Add (105);
        AnswerSheet.Add(0);
        AnswerSheet.Add(0);
        walkCount += 2;
        lineCount ++;
        normalCount = 0;
    }
    /// <summary>
    /// After a bare turn 100, a plain tile is inserted, then 106 and 0 are written.
    /// </summary>
    void trainTile(){
        if(AnswerSheet[AnswerSheet.Count-1] == 100){
            normalTile();
        }
        walkCount ++;
        AnswerSheet.Add(106);
        AnswerSheet.Add(0);
        walkCount ++;
        lineCount ++;
        normalCount = 0;
    }
    /// <summary>
    /// Writes an opening 110, k codes of 111 and a closing 112.
    /// </summary>
    void transportTile(int k){
        walkCount ++;
        AnswerSheet.Add(110);
        for(int i = 0;i < k;i ++){
        walkCount ++;
            AnswerSheet.Add(111);
            lineCount ++;
        }
        walkCount += k;
        lineCount += k;
        normalCount = 0;
        AnswerSheet.Add(112);
    }
    /// <summary>
    /// Writes 200, k codes of 201, then 202.
    /// </summary>
    void elevatorTile(int k){
        AnswerSheet.Add(200);
        for(int i = 0;i < k;i ++){
        walkCount ++;
            AnswerSheet.Add(201);
        }
        AnswerSheet.Add(202);
        walkCount += k;
        lineCount ++;
        normalCount = 0;
    }
    /// <summary>
    /// Writes 108, then 109 when the toss passes, then 0.
    /// </summary>
    void boxcatTile(){
        AnswerSheet.Add(108);
        if(cointoss(1)){
            AnswerSheet.Add(109);
            lineCount ++;
        }
        AnswerSheet.Add(0);
        walkCount ++;
        lineCount ++;
        normalCount = 0;
    }
    /// <summary>
    /// Alternates between calls: the first writes 300, 0 and records a pending 400; the next writes
    /// 400, 0 and clears it, so raise and relieve tiles always come in order.
    /// </summary>
    void raiseboxTile(){
        if(possibleRelieve.Count == 0){
            AnswerSheet.Add(300);
        AnswerSheet.Add(0);
            walkCount ++;
            lineCount ++;
            normalCount = 0;
            possibleRelieve.Add(400);
        } else {
        AnswerSheet.Add(400);
            AnswerSheet.Add(0);
            possibleRelieve.Clear();
        walkCount ++;
        lineCount ++;
        normalCount = 0;
        }
    }
}
