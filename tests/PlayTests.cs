/*
 * Exercises the game end to end through the Host and Game harness: start a session, seed saved
 * values with PPSerialization, restart so the new session reads them, then tap, press keys or step
 * frames and check scene objects and saved keys. The restart order matters: Game.Start() returns
 * the data handed back to Game.Start(data), and saves made in between are only seen after that
 * second call. The helpers at the top find objects by path whether active or not, read texts and
 * saves, locate stage buttons on nine-per-page lists, and evaluate piecewise-linear curves that
 * some expected values are checked against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 2-7: menus, a story stage, game over, stage clear, endless mode and the level builders, played through
// the example's scenes; then the rules they rest on.
public class PlayTests
{
    // An object by path, active or not (GameObject.Find sees active ones only).
    static Transform At(string path)
    {
        // The count of 2 splits only at the first slash, so "Canvas/Panel_Story/world1/lock" gives
        // root "Canvas" and the rest "Panel_Story/world1/lock" for Transform.Find to walk.
        string[] p = path.Split('/', 2);
        // The `go &&` test uses Unity's bool conversion to skip destroyed objects; Last picks the
        // newest root of that name when several exist, and throws if none matches.
        Transform root = Host.Objects.Last(go => go && go.transform.parent == null && go.name == p[0]).transform;
        // Transform.Find returns null for a missing path, so the callers below would then fail
        // with a NullReferenceException rather than a clear message.
        return p.Length > 1 ? root.Find(p[1]) : root;
    }
    /// <summary>
    /// activeInHierarchy is false when any parent is inactive, unlike the activeSelf checks used
    /// elsewhere for an object's own flag.
    /// </summary>
    static bool On(string path) { return At(path).gameObject.activeInHierarchy; }
    static string Txt(string path) { return At(path).GetComponent<Text>().text; }
    /// <summary>
    /// A plain cast, so the type must match what was saved: a key saved as 40f is read with
    /// Saved&lt;float&gt;, and reading it as int throws InvalidCastException.
    /// </summary>
    static T Saved<T>(string key) { return (T)PPSerialization.Load(key); }
    /// <summary>
    /// Nine buttons per page, pages numbered from 1: stage 10 is child 1 of Page_2, and stage 21 is
    /// child 3 of Page_3. World is 1-based here.
    /// </summary>
    static Transform StageBtn(int world, int stage) { return At("Canvas/Stages" + world + "/ScrollView_Complete/ScrollView/Page_" + (stage / 9 + 1)).GetChild(stage % 9); }
    /// <summary>
    /// Inclusive on both ends.
    /// </summary>
    static void About(float expected, float actual, float tol) { Assert.InRange(actual, expected - tol, expected + tol); }
    /// <summary>
    /// Compares the distance between the two points, strictly below the tolerance.
    /// </summary>
    static void Near(Vector3 a, Vector3 b, float tol = 0.01f) { Assert.True((a - b).magnitude < tol, "expected " + a + ", got " + b); }

    // A player who has reached `stage` of `world` (1..3) in an earlier session, then enters it from the menu.
    static StageMaker Reach(int world, int stage, Action saves = null)
    {
        // Opens a session only to get its data; the saves below are read by the restart at the
        // end.
        string data = Game.Start();
        // Cloned so that changing one entry does not change the live UserInformation array before
        // it is saved.
        int[] best = (int[])UserInformation.bestStage.Clone();
        // Stores the previous stage as the best one, so `stage` is the next to play; for stage 0
        // this is -1.
        best[world - 1] = stage - 1;
        PPSerialization.Save("bestStage", best);
        // Job5 reads 1 here once world 2 unlocks, so world - 1 opens every world up to `world`.
        PPSerialization.Save("worldProgress", world - 1);
        // Runs after the base saves, so a caller can add or overwrite keys before the restart
        // reads them.
        saves?.Invoke();
        Game.Start(data);
        return Game.EnterStage(world, stage);
    }
    static void Until(StageMaker sm, Func<bool> done, int max = 400)
    {
        // Steps at most `max` times and stops as soon as `done` holds; the final assert turns a
        // condition that is never reached into a failure instead of an endless loop.
        for (int i = 0; i < max && !done(); i++) Game.Step(sm);
        Assert.True(done());
    }
    static List<int> LevelData(int world, int stage)
    {
        // Unlike Reach, both numbers are 0-based here: LevelData(0, 9) reads the child "0-9" of
        // mapdata0.
        return Resources.Load<GameObject>("MapData/mapdata" + world).transform.Find(world + "-" + stage).GetComponent<MapData>().AnswerSheet;
    }
    // A piecewise-linear curve through (x, y) pairs, held flat past its ends.
    static float Curve(float x, params float[] p)
    {
        // p holds x, y pairs in order; i indexes the x of the current pair.
        int i = 0;
        while (i + 2 < p.Length && p[i + 2] <= x) i += 2;
        // The loop stops at the last pair whose x is at most the target. Curve(5, 2, 3, 20, 4.2f):
        // i stays 0 and Lerp(3, 4.2, 3/18) gives 3.2. Below the first x, Mathf.Lerp clamps t to 0,
        // giving 3; from x 20 on, i reaches 2 and the result is 4.2.
        return i + 2 >= p.Length ? p[i + 1] : Mathf.Lerp(p[i + 1], p[i + 3], (x - p[i]) / (p[i + 2] - p[i]));
    }
    /// <summary>
    /// The tests read the last entry as the most recent clip played by that object.
    /// </summary>
    static List<AudioClip> Played(GameObject go) { return go.GetComponent<AudioSource>().played.Select(p => p.Key).ToList(); }
    static AudioClip Clip(GameObject go, int i) { return go.GetComponent<SoundManager>().soundList[i]; }

    [Fact]
    public void Job2_MenusShowProgressLocksAndLoadAPlayableStage()
    {
        string data = Game.Start();
        PPSerialization.Save("Medal0-0", 2);
        Game.Start(data);
        Assert.Equal(new Vector3(0, 0, 0), At("Canvas/Panel_Main").localPosition);
        // The story panel waits one 720-wide screen to the right of the main panel, which sits at
        // the origin.
        Assert.Equal(new Vector3(720, 0, 0), At("Canvas/Panel_Story").localPosition);
        Assert.False(On("UI/Panel_Game"));
        Assert.False(On("Canvas/Panel_Story/world1/lock"));
        Assert.True(On("Canvas/Panel_Story/world2/lock") && On("Canvas/Panel_Story/world3/lock") && On("Canvas/Panel_Arcade/arcade/lock"));
        Assert.Equal("진도:   0/100", Txt("Canvas/Panel_Story/world1/btn/btn/Text_level"));

        Game.Tap("Btn_Shop");
        // GameObject.Find sees active objects only, so these taps depend on the shop panel being
        // open after Btn_Shop.
        Host.Tap(GameObject.Find("Canvas/Panel_Shop/banana/select"));
        Host.Tap(GameObject.Find("Canvas/Panel_Shop/2/select"));
        // The choices are saved on the tap itself, before the shop closes.
        Assert.Equal("banana", Saved<string>("nowCharacter"));
        Assert.Equal(2, Saved<int>("nowWorld"));
        Game.Tap("Canvas/Panel_Shop/Btn_Close");
        Game.Tap("Btn_Score");
        Assert.True(On("Canvas/Panel_Arcade") && !On("Canvas/Panel_Story"));
        Game.Tap("Btn_Story");
        Assert.True(On("Canvas/Panel_Story") && !On("Canvas/Panel_Arcade"));
        Game.Tap("world2");                                   // locked: nothing opens
        Assert.False(On("Canvas/Stages2"));
        Game.Tap("world1");
        // Gives the panels time to slide; the main panel then sits one screen to the left.
        Host.Wait(0.2f);
        Assert.True(On("Canvas/Stages1") && !On("UI"));
        Assert.Equal(new Vector3(-720, 0, 0), At("Canvas/Panel_Main").localPosition);
        Transform first = StageBtn(1, 0), second = StageBtn(1, 1);
        // With medal 2, covers 1 and 2 are hidden and only cover 3 shows: a cover stays on when
        // its number exceeds the medals won.
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(1, 3).Select(m => first.Find("cover" + m).gameObject.activeSelf));
        // The shadow appears on the first stage, the playable one, and not on the locked second
        // stage, which is tinted grey instead.
        Assert.True(first.Find("shadow").gameObject.activeSelf);
        Assert.False(second.Find("shadow").gameObject.activeSelf);
        Assert.Equal(new Color(0.7f, 0.7f, 0.7f), second.Find("Image").GetComponent<Image>().color);

        Game.Tap("1");                                        // locked stage
        Host.Wait(3);
        // Three seconds later the scene is still "giant", the first scene, because the locked
        // stage loads nothing.
        Assert.Equal("giant", Host.Scene);
        // The "opened" flag stays false until a playable stage is tapped.
        Assert.False(Saved<bool>("opened"));
        Game.Tap("0");
        Assert.True(Saved<bool>("opened"));
        Host.Wait(3);
        Assert.Equal("game", Host.Scene);                     // logoManager loaded it after the logo and the fade
        // Back from play the menu opens on the game panel of the chosen world, and clears the flag.
        Assert.True(On("UI/Panel_Game") && !On("Canvas/Panel_Story"));
        Assert.False(Saved<bool>("opened"));
        Assert.Equal("월드 1", Txt("UI/Panel_Game/info/btn/Text_name"));
        Assert.Equal("진도:   0/100", Txt("UI/Panel_Game/info/btn/Text_level"));
        Game.NoExceptions();
    }

    [Fact]
    public void Job3_TheStairsFollowTheLevelDataAndTheRightKeysClimbThem()
    {
        Game.Start();
        // Entering a stage puts the menu state in "play" without starting the round: RealStart
        // waits for the first move.
        StageMaker sm = Game.EnterStage(1, 0);
        Assert.Equal("play", MainMenuVariables.MenuState);
        Assert.True(On("UI/Keys") && !On("UI/Panel_Game"));
        Assert.True(On("UI/Tuto_Right"));                     // the first step's hint
        Assert.False(sm.RealStart);
        // A star sits at x = limit / MaxinumGameTime x -40 + 20: 5/48 gives about 15.83, and star2
        // with 6/48 gives 15.
        Assert.Equal(5 / 48f * -40 + 20, At("UI/Keys/StarSlider/star1").localPosition.x, 3);   // TimeLimit3 of MaxinumGameTime
        Assert.Equal(6 / 48f * -40 + 20, At("UI/Keys/StarSlider/star2").localPosition.x, 3);
        // Level data of world 0 stage 0: plain steps, then an obstacle on the sixth step; each tile one step on.
        List<int> data = LevelData(0, 0);
        Assert.Equal(data.Take(30), sm.AnswerSheet.Take(30));
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 102 }, data.Take(6));
        // Tile i sits at (0.5 i, 0.2 i, 0), so the sixth tile is at (2.5, 1, 0), under the
        // obstacle; the player starts one step below the first tile.
        for (int i = 0; i < 6; i++) Near(new Vector3(0.5f * i, 0.2f * i, 0), sm.tileList[i].transform.position);
        Near(new Vector3(2.5f, 1, 0), sm.obstacleList[0].transform.position);
        Near(new Vector3(-0.5f, -0.2f, 0), sm.player.transform.position);

        // The right key climbs onto the next tile, the left key acts in place; the on-screen keys do the same
        // but ignore a tap within FrameLimit frames of the last.
        GameObject player = sm.player;
        sm.queList.Add(new QueClass(1, sm.playerAnimator, "Wave"));
        int turns = 0;
        Host.Wait(0.2f);
        // Each pass answers one code until the clear panel CGP appears.
        while (!sm.CGP.activeSelf)
        {
            // Index 0 of the sheets and lists is the next code, and they move on after each
            // answer, so the values are captured before the input.
            int code = sm.AnswerSheet[0];
            bool act = sm.BoolSheet[0];
            Vector3 next = sm.tileList[0].transform.position, at = player.transform.position;
            GameObject obstacle = sm.obstacleList[0];
            float score = sm.myGM.score;
            // The first ten answers go through the on-screen keys, each after a 0.1 s wait so the
            // FrameLimit guard lets it through; the rest are answered by Game.Step. A true
            // BoolSheet entry means the left key.
            if (sm.myGM.score < 10) { Host.Wait(0.1f); Game.Tap(act ? "left" : "right"); } else Game.Step(sm);
            Assert.Equal(score + 1, sm.myGM.score);
            // A left-key answer leaves the player where it was; any other answer moves it onto the
            // next tile.
            Near(act ? at : next, player.transform.position);
            if (code == 102)
            {
                // Answering the obstacle flattens it to a y scale of 0.1, plays its speaker's clip
                // 1 and the player's clip 2, and removes it from obstacleList.
                Assert.Equal(new Vector3(1, 0.1f, 1.5f), obstacle.transform.localScale);
                Assert.Contains(Clip(obstacle.transform.GetChild(0).gameObject, 1), Played(obstacle.transform.GetChild(0).gameObject));
                Assert.Equal(Clip(player, 2), Played(player).Last());
                Assert.DoesNotContain(obstacle, sm.obstacleList);
            }
            if (code == 101) { Assert.True(sm.tileList[0].activeSelf); Assert.Equal(Clip(player, 5), Played(player).Last()); }
            if (code == 100)
            {
                // Turns alternate: the first faces yaw 270 with LTurn, the second returns to 0
                // with RTurn, each playing the player's clip 4.
                Assert.Equal(++turns % 2 == 1 ? 270 : 0, player.transform.eulerAngles.y, 3);
                Assert.Equal(turns % 2 == 1 ? "LTurn" : "RTurn", sm.playerAnimator.triggers.Last());
                Assert.Equal(Clip(player, 4), Played(player).Last());
            }
            if (sm.myGM.score == 1)
            {
                Assert.True(sm.RealStart);
                // The first move starts the round and sets the first move particle system's
                // emission to 400.
                Assert.Equal(400, GameObject.Find("ParticleMaker").GetComponent<ParticleMaker>().MoveParticleObjs[0].GetComponent<ParticleSystem>().emission.rateOverTime);
                Assert.Equal(new[] { "Move" }, sm.playerAnimator.triggers);   // the queued trigger waits one more tap
                // Scenes.Tap reports that the tap landed, but the score stays at 1 because it came
                // in the same frame.
                Assert.True(Scenes.Tap("right"));             // same frame: ignored
                Assert.Equal(1, sm.myGM.score);
            }
            if (sm.myGM.score == 2) Assert.Contains("Wave", sm.playerAnimator.triggers);
            if (code == 0 && sm.AnswerSheet[0] == 102) Assert.True(On("UI/Tuto_Left"));   // hint before the first obstacle
        }
        Assert.Empty(sm.queList);
        // Stage 0-0 holds two turn codes, and clearing ends on the player's clip 1.
        Assert.Equal(2, turns);
        Assert.Equal(Clip(player, 1), Played(player).Last());
        // The camera followed at its first offset, field of view from Distance and Sight.
        Host.Wait(3);
        Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        // Three seconds after the clear, the camera sits about (-1.4, 3.2, -3) from the player
        // with a field of view of 58.
        Near(new Vector3(-1.4f, 3.2f, -3), cam.transform.position - player.transform.position, 0.05f);
        Assert.Equal(58, cam.fieldOfView, 3);
        Game.NoExceptions();
    }

    [Fact]
    public void Job3_TheFirstStageOfEveryWorldIsBuiltAndPlayable()
    {
        string data = Game.Start();
        // A worldProgress of 2 opens all three worlds; each pass restarts on the same saved data,
        // so later passes keep the earlier clears.
        PPSerialization.Save("worldProgress", 2);
        for (int w = 1; w <= 3; w++)
        {
            Game.Start(data);
            StageMaker sm = Game.EnterStage(w, 0);
            Assert.Equal(w - 1, sm.worldNumber);
            // The stage's sheet starts with the shipped level data of that world; EnterStage is
            // 1-based, LevelData 0-based.
            Assert.Equal(LevelData(w - 1, 0), sm.AnswerSheet.Take(LevelData(w - 1, 0).Count));
            Assert.Equal(w == 3, GameObject.Find("Directional Light") == null);   // world 3 is dark
            Game.Clear(sm);
            // Clearing stage 0 moves lastStage of that world to 1.
            Assert.Equal(1, Saved<int>("lastStage" + (w - 1)));
            Game.NoExceptions();
        }
    }

    [Fact]
    public void Job4_AWrongKeyEndsTheRoundWithTheEndPanelBannersAndAfter140SecondsTheAd()
    {
        string data = Game.Start();
        // 139 s already played; this round adds more than a second, so the 140 s mark is passed
        // and the ad panel opens at game over.
        PPSerialization.Save("AdTimer", 139f);                // played 139 s in an earlier session
        Game.Start(data);
        StageMaker sm = Game.EnterStage(1, 0);
        // Three right answers give a score of 3, which becomes the saved best score.
        for (int i = 0; i < 3; i++) Game.Step(sm);
        Host.Wait(1.5f);
        // Left is the wrong key on a plain step; the round ends at once.
        Game.Key(KeyCode.LeftArrow);
        Assert.True(sm.myGM.dead);
        Assert.Equal(2f, sm.player.GetComponent<Rigidbody>().velocity.y);   // thrown off the stairs
        Host.Wait(1.5f);
        Assert.Equal("end", MainMenuVariables.MenuState);
        Assert.True(MainMenuVariables.GameOver);
        Assert.False(On("UI/Keys"));
        Assert.True(On("UI/Panel_GameOver") && On("UI/Panel_banner/banner_AD") && On("UI/Panel_banner/banner_line"));
        Assert.False(On("UI/Panel_banner/banner_LOTTO"));
        // playone0 and TrialHistory0-0 each count one failed play of stage 0-0.
        Assert.Equal(3f, Saved<float>("bestscore"));
        Assert.Equal(1, Saved<int>("playone0"));              // one failed play of stage 0-0
        Assert.Equal(1, Saved<int>("TrialHistory0-0"));
        Assert.True(On("UI/Panel_AD"));
        // Showing the ad counts it in AdCount2 and sets AdTimer back to 0.
        Assert.Equal(1, Saved<int>("AdCount2"));
        Assert.Equal(0f, Saved<float>("AdTimer"));
        Game.Tap("Btn_Ad");
        // Watching the ad leaves money at 100.
        Assert.Equal(100, UserInformation.money);
        Assert.False(On("UI/Panel_AD"));
        Game.NoExceptions();
    }

    [Fact]
    public void Job4_DrowningCountsOneFailedPlay()
    {
        // World 2 stage 0; after one step the player stands still and the water rises.
        StageMaker sm = Reach(2, 0);
        Game.Step(sm);
        Host.Wait(2);
        Assert.False(sm.myGM.dead);
        Host.Wait(4);
        // Alive after 2 s, dead by 6 s, with the player more than 0.5 below the water surface.
        Assert.True(sm.myGM.dead);
        Assert.True(sm.player.transform.position.y < sm.water.transform.position.y - 0.5f);
        Host.Wait(3);
        Assert.Equal("end", MainMenuVariables.MenuState);
        Assert.Equal(1, Saved<int>("playone100"));
        Assert.Equal(1, Saved<int>("TrialHistory1-0"));
        Assert.Equal("Fail1-0", Saved<string>("LastState2"));
        Game.NoExceptions();
    }

    [Fact]
    public void Job5_ClearingStagesSavesRecordsAndUnlocksWorldsScoreModeAndCharacters()
    {
        // Stage index 9 of world 1, shown to the player as "1-10".
        StageMaker sm = Reach(1, 9);
        Game.Clear(sm);
        Assert.Equal(3, Saved<int>("Medal0-9"));
        float time = Saved<float>("TimeRecord0-9");
        // CpsRecord is the stage's code count divided by the saved clear time.
        Assert.Equal(LevelData(0, 9).Count / time, Saved<float>("CpsRecord0-9"), 3);
        Assert.Equal("스테이지 1-10", Txt("UI/CGP/Popup_Star/StageText"));
        Assert.All(Enumerable.Range(0, 3), i => Assert.False(On("UI/CGP/Popup_Star/stars/star" + i + "/missing")));
        Assert.False(On("UI/Keys"));
        // bestStage[0] becomes the cleared index 9, and lastStage0 moves on to 10.
        Assert.Equal(9, Saved<int[]>("bestStage")[0]);
        Assert.Equal(10, Saved<int>("lastStage0"));
        // One frame lets the stage list refresh before its buttons are read.
        Host.Step();
        Assert.All(Enumerable.Range(1, 3), m => Assert.False(StageBtn(1, 9).Find("cover" + m).gameObject.activeSelf));
        Assert.True(StageBtn(1, 10).Find("shadow").gameObject.activeSelf);         // the next stage opens
        Assert.Equal("진도:   10/100", Txt("Canvas/Panel_Story/world1/btn/btn/Text_level"));
        // Clearing stage index 9 of world 1 adds frog to the saved characters and opens world 2.
        Assert.Contains("frog", Saved<List<string>>("character"));                 // stage 10: a character
        Assert.True(On("UI/Popup_Character"));
        Assert.True(On("UI/Popup_World2") && !At("Canvas/Panel_Story/world2/lock").gameObject.activeSelf);
        Assert.Equal(1, Saved<int>("worldProgress"));

        // Btn_Next starts stage 10 straight from the clear panel, with the keys back and CGP
        // hidden.
        Game.Tap("Btn_Next");
        Assert.True(On("UI/Keys") && !sm.CGP.activeSelf);
        int length = LevelData(0, 10).Count;                 // the next stage is rated by its own length
        // Integer division of the code count: for a length of 60 this gives 8.
        Assert.Equal(length / 7, sm.TimeLimit3);
        // MaxinumGameTime is (maxLife x 4 + length) divided by the stage's ClickPerSec entry,
        // never by less than 1.
        Assert.Equal((sm.maxLife * 4 + length) / Mathf.Max(1, sm.ClickPerSec[10]), sm.MaxinumGameTime, 4);
        Game.Clear(sm);
        Assert.Equal("스테이지 1-11", Txt("UI/CGP/Popup_Star/StageText"));
        Assert.Equal(length / Saved<float>("TimeRecord0-10"), Saved<float>("CpsRecord0-10"), 3);
        // Clearing stage index 10 opens score mode and removes the arcade lock.
        Assert.True(On("UI/Popup_Arcade") && Saved<bool>("scoreModeOpened"));
        Assert.False(At("Canvas/Panel_Arcade/arcade/lock").gameObject.activeSelf);
        float record = Saved<float>("TimeRecord0-10");

        // Btn_Again reloads the scene, so the stage object is fetched again after the wait.
        Game.Tap("Btn_Again");                                // retry: the same stage again, played slower
        Host.Wait(3);
        sm = Game.Stage;
        Assert.Equal(10, sm.lastStage[0]);
        Assert.Equal(LevelData(0, 10).Take(20), sm.AnswerSheet.Take(20));
        Game.Tap("Btn_Start");
        // Each answer comes after a 0.05 s wait, slower than Game.Clear, so this clear takes
        // longer than the record.
        Until(sm, () => { Host.Wait(0.05f); return sm.CGP.activeSelf; });
        Assert.Equal(record, Saved<float>("TimeRecord0-10"));  // only a better time is kept
        // A new session from the persistent data path still lists frog.
        Game.Start(Application.persistentDataPath);
        Assert.Contains("frog", UserInformation.character);

        // Clearing world 2's stage index 9 opens world 3 and raises worldProgress to 2.
        sm = Reach(2, 9);
        Game.Clear(sm);
        Assert.True(On("UI/Popup_World3"));
        Assert.Equal(2, Saved<int>("worldProgress"));
        Game.NoExceptions();
    }

    [Fact]
    public void Job6_EndlessModeOffersAWarpRaisesTheWaterWithTheScoreAndKeepsTheScores()
    {
        string data = Game.Start();
        // Score mode is opened and a best score of 40 seeded before the restart.
        PPSerialization.Save("scoreModeOpened", true);
        PPSerialization.Save("bestscore", 40f);
        Game.Start(data);
        Game.Tap("Btn_Score");
        Game.Tap("arcade");
        Host.Wait(3);
        StageMaker sm = Game.Stage;
        Assert.True(sm.infinitymode);
        Assert.Equal("무한모드", Txt("UI/Panel_Game/info/btn/Text_name"));
        Assert.Equal("최고점수:   40", Txt("UI/Panel_Game/info/btn/Text_level"));
        Assert.False(On("UI/Panel_Game/info/btn/Slider"));
        // The endless sheet already holds at least 300 codes before the round starts.
        Assert.True(sm.AnswerSheet.Count >= 300);            // built by ChangeMode as the score goes
        Game.Tap("Btn_Start");
        // ShowWarp is called up to 20 times until the popup appears; while it shows the keys stay
        // hidden.
        for (int i = 0; i < 20 && !On("UI/Popup_Warp"); i++) sm.ShowWarp();   // offered half the time
        Assert.Equal("바로 20점으로", sm.warpText.text);      // half the best score
        Assert.False(On("UI/Keys"));
        Game.Tap("Btn_Warp");
        // After the warp the score is 20 and the keys are back, but the round starts only on the
        // next move.
        Host.Wait(5);
        Assert.Equal(20, sm.myGM.score);
        Assert.True(On("UI/Keys") && !sm.option.untouchable && !sm.RealStart);
        Game.Step(sm);
        // gaugeSpeed is 0.2 x Lerp(4, 4.5, score / 50): at 21 that is 0.2 x 4.21 = 0.842.
        Assert.Equal(0.2f * Mathf.Lerp(4, 4.5f, 21 / 50f), sm.gaugeSpeed, 4);    // the water by the score
        for (int i = 0; i < 29; i++) Game.Step(sm);
        // At 50 the lerp reaches t = 1, giving 0.9.
        Assert.Equal(0.2f * 4.5f, sm.gaugeSpeed, 4);
        Assert.Equal("50", Txt("UI/Score"));
        Host.Wait(6);                                         // the water catches up
        Assert.Equal("end", MainMenuVariables.MenuState);
        // The first endless round goes into InfScore0 and moves InfIdx to 1; the best score, the
        // in-game BEST text and the arcade panel all rise to 50.
        Assert.Equal(50, Saved<int>("InfScore0"));            // one entry in the score history
        Assert.Equal(1, Saved<int>("InfIdx"));
        Assert.Equal(50f, Saved<float>("bestscore"));
        Assert.Equal("BEST 50", Txt("UI/Best"));
        Assert.Equal("최고점수:   50", Txt("Canvas/Panel_Arcade/BestScore"));
        Game.NoExceptions();
    }

    [Fact]
    public void Job7_APressOnTheStageManagerBuildsEveryStagesLevelDataThenReloads()
    {
        Game.Start();
        GameObject manager = GameObject.Find("StageManager");
        Host.Tap(manager);                                    // ChangeMode, then ChangeMode2
        List<GameObject> folders = Host.Objects.Where(g => g.name.StartsWith("mapdata")).ToList();
        // Six folders, three from ChangeMode followed by three from ChangeMode2, each holding 100
        // stages named world-stage.
        Assert.Equal(new[] { "mapdata0", "mapdata1", "mapdata2", "mapdata0", "mapdata1", "mapdata2" }, folders.Select(f => f.name));
        for (int f = 0; f < 6; f++)
        {
            // f % 3 gives the world of both folder sets.
            int w = f % 3;
            bool turned = false;
            float over = 0;
            for (int s = 0; s < 100; s++)
            {
                Transform stage = folders[f].transform.GetChild(s);
                Assert.Equal(w + "-" + s, stage.name);
                MapData m = stage.GetComponent<MapData>();
                List<int> a = m.AnswerSheet;
                int turns = a.Count(c => c == 100);
                if (f < 3)
                {
                    // ChangeMode: a stage ends at its finish codes and starts facing the way the turns before it left.
                    Assert.Equal(new[] { 99, 98, 98, 98, 97 }, a.Skip(a.Count - 5));
                    Assert.Equal(turned, m.turned);
                    // A stage with an odd number of turns flips the facing expected of the next:
                    // three turns in stage 0 means stage 1 starts turned.
                    turned ^= turns % 2 == 1;
                }
                else
                {
                    // ChangeMode2: a stage ends at 99; its walk (steps and turns) runs to the stage length.
                    Assert.Equal(new[] { 98, 98, 99 }, a.Skip(a.Count - 3));
                    // Stage length from the curves: world 0 at stage 15 falls between (10, 70) and
                    // (20, 80), giving 75; worlds 1 and 2 at stage 50 give 35.
                    int length = Mathf.RoundToInt(w == 0 ? Curve(s, 0, 30, 5, 40, 10, 70, 20, 80, 70, 100) : Curve(s, 0, 40, 100, 30));
                    // The walk counts plain 0 codes, two fewer after stage 0, plus turns and 104
                    // codes; its excess over the length is summed for the folder.
                    over += a.Count(c => c == 0) - (s > 0 ? 2 : 0) + turns + a.Count(c => c == 104) - length;
                }
            }
            // The average excess per stage must lie between -3 and 2.
            if (f >= 3) Assert.InRange(over / 100, -3f, 2f);
        }
        List<GameObject> worlds = Host.Objects.Where(g => g.name.StartsWith("World")).ToList();
        // Twelve World objects; those at indices 0, 2 and 4 are compared with the shipped World0
        // to World2.
        Assert.Equal(12, worlds.Count);
        for (int w = 0; w < 3; w++)
        {
            MapData made = worlds[2 * w].GetComponent<MapData>(), shipped = Resources.Load<GameObject>("MapData/World" + w).GetComponent<MapData>();
            Assert.Equal(shipped.cps, made.cps);              // the game's speed curves are ChangeMode's
            Assert.Equal(shipped.UnlockObstacleSkin, made.UnlockObstacleSkin);
            Assert.Equal(100, made.WorldLength);
        }
        // One frame later scene 0 has been loaded again, with a new StageManager and no built
        // folders left.
        Host.Step();
        Assert.Equal("giant", Host.Scene);                    // scene 0 again
        Assert.NotSame(manager, GameObject.Find("StageManager"));
        Assert.DoesNotContain(Host.Objects, g => g.name.StartsWith("mapdata"));
        Game.NoExceptions();
    }

    // Each tile code's right key does its action, the wrong key ends the round in its own way.
    [Theory]
    [InlineData(1, 0)] [InlineData(1, 97)] [InlineData(1, 98)] [InlineData(1, 99)] [InlineData(1, 100)] [InlineData(1, 101)]
    [InlineData(1, 102)] [InlineData(3, 104)] [InlineData(2, 300)] [InlineData(2, 400)]
    public void Rule_EachTileCodesRightAndWrongAnswer(int world, int code)
    {
        // Enters stage 0 of the given world with that stage marked as reached.
        StageMaker sm = Reach(world, 0);
        GameObject player = sm.player;
        // Answers correctly until the code under test is next in the sheet.
        Until(sm, () => sm.AnswerSheet[0] == code);
        Transform hand = player.transform.GetChild(0);       // 400 puts down the box the player carries
        // For 400 the box is the hand's last child; for the other codes it is the next obstacle.
        GameObject obstacle = code == 400 ? hand.GetChild(hand.childCount - 1).gameObject : sm.obstacleList[0], tile = sm.tileList[0];
        Vector3 at = player.transform.position;
        float y = player.transform.eulerAngles.y;
        // Game.Step gives the right answer.
        Game.Step(sm);
        switch (code)
        {
            case 99: Assert.True(sm.CGP.activeSelf); break;
            // A turn adds 270 to the yaw, so 0 becomes 270 and 270 becomes 180.
            case 100: Assert.Equal((y + 270) % 360, player.transform.eulerAngles.y, 3); break;
            // 101 leaves the tile active and the player where it stood.
            case 101: Assert.True(tile.activeSelf); Near(at, player.transform.position); break;
            case 102: Assert.Equal(0.1f, obstacle.transform.localScale.y); break;
            case 104: Assert.Equal("action", obstacle.GetComponent<Animator>().triggers.Single()); Assert.Equal(Clip(player, 7), Played(player).Last()); break;
            // 300 picks the obstacle up into the hand with the player's clip 8.
            case 300: Assert.Same(hand, obstacle.transform.parent); Assert.Equal(Clip(player, 8), Played(player).Last()); break;
            case 400:
                Assert.Null(obstacle.transform.parent);
                // 400 puts the box down 0.4 below the tile it belongs to and sets its action
                // trigger.
                Near(tile.transform.position - new Vector3(0, 0.4f, 0), obstacle.transform.position);
                Assert.Equal("action", obstacle.GetComponent<Animator>().triggers.Last());
                break;
            default: Near(tile.transform.position, player.transform.position); break;
        }
        Assert.False(sm.myGM.dead);
        // Moves on to the next occurrence of the same code for the wrong answer.
        Until(sm, () => sm.AnswerSheet[0] == code);
        obstacle = sm.obstacleList[0];
        // Presses the opposite key: when BoolSheet says left, right is wrong, and the other way
        // round.
        Game.Key(sm.BoolSheet[0] ? KeyCode.RightArrow : KeyCode.LeftArrow);
        Assert.Equal(code != 99, sm.myGM.dead);                // either key passes the finish
        if (code == 99) return;
        Animator anim = sm.playerAnimator;
        Rigidbody body = player.GetComponent<Rigidbody>();
        switch (code)
        {
            // A plain step throws the player up at 2; a wrong turn spins it with a negative z
            // angular velocity.
            case 0: Assert.Equal(2f, body.velocity.y); break;
            case 100: Assert.True(body.angularVelocity.z < 0); break;
            // 101 plays JumpDie and turns off the player's gravity.
            case 101: Assert.Equal("JumpDie", anim.triggers.Last()); Assert.False(body.useGravity); break;
            // 102 sets the obstacle's action trigger and plays its speaker's clip 0.
            case 102:
                Assert.Equal("action", obstacle.GetComponent<Animator>().triggers.Last());
                GameObject speaker = obstacle.transform.GetChild(0).gameObject;
                Assert.Equal(Clip(speaker, 0), Played(speaker).Last());
                break;
            case 300: Assert.True(body.velocity.x + body.velocity.z >= 2.5f); break;   // pushed along the stairs
            default: Assert.Equal("Die", anim.triggers.Last()); break;
        }
        // After 1.5 s the game-over panel shows and the failed play is counted under its playone
        // key.
        Host.Wait(1.5f);
        Assert.Equal("end", MainMenuVariables.MenuState);
        Assert.True(On("UI/Panel_GameOver"));
        Assert.Equal(1, Saved<int>("playone" + ((world - 1) * 100 + sm.lastStage[world - 1])));
        Game.NoExceptions();
    }

    // Medals by average taps per second against the stage's target (world 2 stage 0: 4.2, so more than 6.2 for
    // three, more than 5.2 for two); the slider loses its stars at TimeLimit3 = 60/7 and TimeLimit2 = 60/6 whole seconds.
    // The popup shows the time with two-digit hundredths (11.00 s at six frames a tap).
    [Theory]
    [InlineData(1, 3)] [InlineData(5, 3)] [InlineData(6, 2)] [InlineData(7, 1)]
    public void Rule_MedalsByTapsPerSecondAndTheStarSlider(int frames, int medals)
    {
        StageMaker sm = Reach(2, 0);
        // 60/7 and 60/6 in whole seconds give 8 and 10.
        Assert.Equal(new[] { 8f, 10f }, new[] { sm.TimeLimit3, sm.TimeLimit2 });
        // Each pass steps frames - 1 extra frames before Game.Step answers, so one tap every
        // `frames` frames; with 1 no extra frames.
        Until(sm, () => { for (int i = 1; i < frames; i++) Host.Step(); return sm.CGP.activeSelf; });
        Assert.Equal(medals, Saved<int>("Medal1-0"));
        // The missing-star marks number 3 minus the medals won.
        Assert.Equal(3 - medals, Enumerable.Range(0, 3).Count(i => On("UI/CGP/Popup_Star/stars/star" + i + "/missing")));
        float time = Saved<float>("TimeRecord1-0");
        // Two decimals with a dot whatever the machine's culture, then the suffix.
        Assert.Equal(time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "초", Txt("UI/CGP/Popup_Star/RecordText"));
        // Each slider cover shows once the time passes its limit: 8, 10 and MaxinumGameTime.
        Assert.Equal(time > 8, At("UI/Keys/StarSlider/cover1").gameObject.activeSelf);
        Assert.Equal(time > 10, At("UI/Keys/StarSlider/cover2").gameObject.activeSelf);
        Assert.Equal(time > sm.MaxinumGameTime, At("UI/Keys/StarSlider/cover3").gameObject.activeSelf);
        Game.NoExceptions();
    }

    // Clearing a new stage past the fourth sets the next stage's water constant from the failures recorded on the
    // last three stages (30 or more: harder, 10 or fewer: easier) and on this one (over 15: harder, 1 or fewer: easier).
    [Theory]
    [InlineData(5, 0, 0, 0, 0.6f)] [InlineData(5, 20, 10, 10, 0.4f)] [InlineData(5, 0, 15, 15, 0.5f)]
    [InlineData(5, 5, 5, 5, 0.5f)] [InlineData(4, 20, 20, 20, 0.5f)]
    public void Rule_WateradjTunesTheNextStage(int stage, int here, int before, int beforeThat, float next)
    {
        StageMaker sm = Reach(1, stage, () =>
        {
            // Seeds this stage's constant at 0.5 and the failure counts of it and the two stages
            // before it.
            PPSerialization.Save("AdjConst0-" + stage, 0.5f);
            PPSerialization.Save("TrialHistory0-" + stage, here);
            PPSerialization.Save("TrialHistory0-" + (stage - 1), before);
            PPSerialization.Save("TrialHistory0-" + (stage - 2), beforeThat);
        });
        Game.Clear(sm);
        // Traced from the rows, in steps of 0.05: a sum of 0 and 0 here give 0.6; a sum of 40 with
        // 20 here gives 0.4; one rule of each way gives 0.5, and neither rule (5, 5, 5) leaves
        // 0.5. Stage 4 stays at 0.5 despite 60 failures.
        Assert.Equal(next, Saved<float>("AdjConst0-" + (stage + 1)), 4);
    }

    [Fact]
    public void Rule_TheWaterRisesByTheStagesRateAndEachTapHoldsItBack()
    {
        StageMaker sm = Reach(1, 5, () => PPSerialization.Save("AdjConst0-5", 0.5f));
        Game.Step(sm);
        // Curve(5, 2, 3, 20, 4.2f) gives 3.2, so the rate is 0.2 x 3.7 = 0.74 per second.
        float rate = 0.2f * (Curve(5, 2, 3, 20, 4.2f) + 0.5f);   // earnedLife x (stage 5's taps per second + AdjConst)
        Assert.Equal(rate, sm.gaugeSpeed, 4);
        // Refilled to maxLife, 2, by the first step.
        Assert.Equal(2f, sm.lifeGauge);                       // capped at maxLife
        Host.Wait(1);
        // After one second the gauge has drained by about one rate, to about 1.26.
        About(2f - rate, sm.lifeGauge, 0.05f);
        // The water sits lifeGauge below the player.
        About(sm.player.transform.position.y - sm.lifeGauge, sm.water.transform.position.y, 0.1f);
        float gauge = sm.lifeGauge;
        for (int i = 0; i < 3; i++) Game.Step(sm);
        // Each step adds 0.2 and drains one frame's share at 30 frames per second: 3 x (0.2 - 0.74
        // / 30), about +0.526.
        About(gauge + 3 * (0.2f - rate / 30), sm.lifeGauge, 0.01f);   // each step earns 0.2
        for (int i = 0; i < 10; i++) Game.Step(sm);
        // Ten more steps reach the cap of 2 again.
        Assert.Equal(2f, sm.lifeGauge);
        Host.Wait(0.5f);
        About(sm.player.transform.position.y - sm.lifeGauge, sm.water.transform.position.y, 0.1f);
        Assert.False(sm.myGM.dead);
    }

    // Endless levels from both builders: a turn is forced after a straight run; a turn never comes straight after
    // a turn, a door, or a bridge step.
    [Fact]
    public void Rule_EndlessLevelsForceTurnsAndKeepTurnsOffBridgesAndDoors()
    {
        Game.Start();
        GameObject manager = GameObject.Find("StageManager");
        // Both builders are run from 0 and from 2000, 700 codes each.
        foreach (Func<int, int, List<int>> build in new Func<int, int, List<int>>[] { manager.GetComponent<ChangeMode>().SetValueNBuildMap, manager.GetComponent<ChangeMode2>().SetValueNBuildMap })
            foreach (int from in new[] { 0, 2000 })
            {
                List<int> a = build(from, from + 700).ToList();
                int run = 0, longest = 0;
                // Starts at 2 so that a[i - 2] is always inside the list.
                for (int i = 2; i < a.Count; i++)
                {
                    if (a[i] == 100)
                    {
                        // A turn may not follow a turn or a 104, nor come two codes after a 101.
                        Assert.DoesNotContain(a[i - 1], new[] { 100, 104 });
                        Assert.NotEqual(101, a[i - 2]);
                        run = 0;
                    }
                    else if (!(a[i] == 0 && (a[i - 1] == 101 || a[i - 1] == 102))) longest = Math.Max(longest, ++run);
                }
                // The longest straight run must lie between 8 and 20 codes.
                Assert.InRange(longest, 8, 20);
                // Only the run from 2000 must contain 104 codes.
                if (from > 0) Assert.Contains(104, a);
            }
    }

    // A stage list opens on the page of the last stage played, shows a medal count by its covers, and pages
    // between its ends, where an arrow goes.
    [Fact]
    public void Rule_StageListsPageBetweenTheirEndsAndCoverMissingMedals()
    {
        string data = Game.Start();
        // Stages 0 to 3 hold medals 0, 1, 2 and 3.
        for (int i = 0; i < 4; i++) PPSerialization.Save("Medal0-" + i, i);
        // lastStage 20 is on page 20 / 9 = 2, counting from 0.
        PPSerialization.Save("lastStage0", 20);
        int[] best = UserInformation.bestStage;
        best[0] = 20;
        PPSerialization.Save("bestStage", best);
        Game.Start(data);
        Game.Tap("Btn_Story");
        Game.Tap("world1");
        Host.Wait(0.2f);
        pageScript ps = At("Canvas/Stages1").GetComponent<pageScript>();
        Assert.Equal(2, ps.pageNumber);
        // Only the current page and its two neighbours are active.
        Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 11).Where(p => ps.pages[p].activeSelf));
        // Page 2 scrolls to 2 x -720 = -1440.
        About(-1440f, ps.scorllview.transform.localPosition.x, 0.1f);
        for (int i = 0; i < 4; i++)
            Assert.Equal(Enumerable.Range(1, 3).Select(m => m > i), Enumerable.Range(1, 3).Select(m => StageBtn(1, i).Find("cover" + m).gameObject.activeSelf));
        // With best stage 20, stage 21 is playable and stage 22 is not.
        Assert.True(StageBtn(1, 21).GetComponent<StageButton>().psb);
        Assert.False(StageBtn(1, 22).GetComponent<StageButton>().psb);
        // Taps Right while the tap lands, stopping after 20 tries.
        for (int i = 0; i < 20 && Scenes.Tap("Right"); i++) Host.Step();
        // The last page is 10; only it and page 9 are active, and the scroll reaches 10 x -720.
        Assert.Equal(10, ps.pageNumber);
        Assert.Equal(new[] { 9, 10 }, Enumerable.Range(0, 11).Where(p => ps.pages[p].activeSelf));
        Host.Wait(1);
        About(-7200f, ps.scorllview.transform.localPosition.x, 1f);
        for (int i = 0; i < 20 && Scenes.Tap("Left"); i++) Host.Step();
        Assert.Equal(0, ps.pageNumber);
        // Back on page 0 the Right arrow still shows.
        Assert.True(On("Canvas/Stages1/Right"));
        ps.gameObject.SetActive(false); ps.gameObject.SetActive(true);   // closed on page 0, reopened on page 2
        Assert.True(On("Canvas/Stages1/Left") && On("Canvas/Stages1/Right"));
        Game.NoExceptions();
    }
}
