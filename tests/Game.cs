using System;
using System.IO;
using UnityEngine;
using Xunit;

// Drives the example's scenes as a player would: a fresh start on its own data folder, taps and keys.
static class Game
{
    public static string Start(string dataPath = null)
    {
        dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Host.Reset(dataPath);
        Scenes.Register();
        Host.Load(0);
        Host.Step();
        return dataPath;
    }

    public static void Tap(string nameOrPath) { Assert.True(Scenes.Tap(nameOrPath), "no active " + nameOrPath); Host.Step(); }
    public static void Key(KeyCode key) { Host.PressKey(key); Host.Step(); }

    public static StageMaker Stage { get { return GameObject.Find("StageManager").GetComponent<StageMaker>(); } }

    // From the menu into a story stage of world 1, 2 or 3 (stage buttons are numbered from 0), up to the start tap.
    public static StageMaker EnterStage(int world, int stage)
    {
        Tap("Btn_Story");
        Tap("world" + world);
        Host.Wait(0.2f);
        Tap(stage.ToString());
        Host.Wait(3f);
        Tap("Btn_Start");
        return Stage;
    }

    // The right key for the next answer: left where the answer sheet wants true, right where it wants false.
    public static void Step(StageMaker sm) { Key(sm.BoolSheet[0] ? KeyCode.LeftArrow : KeyCode.RightArrow); }

    // Right keys, one a frame, until the stage-clear popup shows.
    public static void Clear(StageMaker sm)
    {
        for (int i = 0; i < 400 && !sm.CGP.activeSelf; i++) Step(sm);
        Assert.True(sm.CGP.activeSelf);
    }

    public static void NoExceptions() { Assert.DoesNotContain(Host.Log, line => line.StartsWith("Exception")); }
}
