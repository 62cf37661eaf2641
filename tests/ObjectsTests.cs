using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 14-17: the small scripts on the objects they need, built as a scene builds them (fields set, then Awake and
// OnEnable on load), driven frame by frame.
public class ObjectsTests
{
    static int scenes;

    static void Fresh() { Host.Reset(Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"))); }
    static void Scene(Action build) { string n = "objects" + scenes++; Host.AddScene(n, build); Host.Load(n); }
    static GameObject Make(string name, GameObject parent, params Type[] types)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }
    static GameObject At(GameObject go, float x, float y, float z = 0) { go.transform.localPosition = V(x, y, z); return go; }
    static Rigidbody Float(GameObject go) { var rb = go.AddComponent<Rigidbody>(); rb.useGravity = false; return rb; }
    // A scene of one object: the other components, then T, set up before it wakes.
    static T One<T>(Action<T> setup, params Type[] others) where T : Component
    {
        T it = null;
        Scene(() => { it = Make(typeof(T).Name, null, others).AddComponent<T>(); setup?.Invoke(it); });
        return it;
    }
    static void Steps(int n) { for (int i = 0; i < n; i++) Host.Step(); }
    // A message the engine would send (animation event, collision); the stand-in leaves it to the caller.
    static void Send(Component c, string method, params object[] args)
    {
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, args);
    }
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
    {
        Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
    }
    static Vector3 V(float x, float y, float z = 0) { return new Vector3(x, y, z); }
    static Vector3 Anchored(Component c) { return c.GetComponent<RectTransform>().anchoredPosition; }
    static Vector3 Btn(Component c) { return Anchored(c.transform.Find("btn")); }
    static Sprite Inner(Component c) { return c.transform.Find("inner").GetComponent<Image>().sprite; }
    static void NoExceptions() { Assert.DoesNotContain(Host.Log, line => line.StartsWith("Exception")); }

    [Fact]
    public void Job14_ButtonsShowThePressToggleOnReleaseAndTheCarouselSnaps()
    {
        Fresh();
        Sprite on = new Sprite(), off = new Sprite();
        UIButtonMovement toggle = null; NewButtonMove key = null; openPanelBtn panel = null; UIButtonMovement2 stage = null;
        UIButtonScript closer = null; scrollview scroll = null;
        Scene(() =>
        {
            Func<string, float, float, GameObject> button = (name, x, y) =>
            {
                var go = Make(name, null);
                At(Make("btn", go, typeof(RectTransform)), x, y);
                Make("inner", go, typeof(Image));
                return go;
            };
            toggle = button("toggle", 0, 10).AddComponent<UIButtonMovement>();
            toggle.onNoff = true; toggle.inner = toggle.transform.Find("inner").gameObject; toggle.onSprite = on; toggle.offSprite = off;
            key = button("key", 4, 0).AddComponent<NewButtonMove>();
            key.end = -10; key.TickTock = true; key.image = key.transform.Find("inner").GetComponent<Image>(); key.OffImage = off;
            panel = At(button("panel", 10, 0), 500, 0).AddComponent<openPanelBtn>();
            panel.inner = panel.transform.Find("inner").gameObject; panel.onSprite = on; panel.offSprite = off;
            stage = Make("stage", null).AddComponent<UIButtonMovement2>();
            stage.stageButton = true;
            At(Make("shadow", stage.gameObject), 0, -5);
            Make("Image", stage.gameObject);
            closer = Make("closer", null).AddComponent<UIButtonScript>();
            closer.GameObject = Make("popup", null); closer.thisButton = UIButtonScript.ButtonUse.TickTockObject;
            scroll = Make("carousel", null, typeof(ScrollRect)).AddComponent<scrollview>();
            scroll.scrollView = Make("content", null); scroll.DISTANCE = 100; scroll.LIMIT = 100; scroll.biggerSelected = true;
            scroll.contents = Enumerable.Range(0, 3).Select(i => Make("item", scroll.scrollView)).ToList();
        });
        Host.Step();

        // UIButtonMovement toggle: rests at its authored y 10, pressed at 0, on at Where (10 - 5.82) + 2.
        toggle.OnPointerDown(null); Near(V(0, 0), Btn(toggle));
        toggle.OnPointerUp(null); Near(V(0, 6.18f), Btn(toggle));
        Assert.Same(on, Inner(toggle));
        Host.Tap(toggle.gameObject); Near(V(0, 10), Btn(toggle));
        Assert.Same(off, Inner(toggle));

        // NewButtonMove: down to end while held, on halfway, then off at the start.
        key.OnPointerDown(null); Near(V(4, -10), Btn(key));
        key.OnPointerUp(null); Near(V(4, -5), Btn(key));
        Host.Tap(key.gameObject); Near(V(4, 0), Btn(key));

        // openPanelBtn: on slides the panel 230 left and its button 3 left; off puts the panel back.
        Host.Tap(panel.gameObject); Near(V(270, 0), panel.transform.localPosition);
        Near(V(7, 0), Btn(panel));
        Assert.Same(on, Inner(panel));
        Host.Tap(panel.gameObject); Near(V(500, 0), panel.transform.localPosition);

        // UIButtonMovement2: held two frames it shrinks halfway to 0.9 twice; leaving restores it.
        Transform image = stage.transform.Find("Image"), shadow = stage.transform.Find("shadow");
        stage.OnPointerDown(null);
        Steps(2); Near(Vector3.one * 0.925f, image.localScale);
        stage.OnPointerExit(null);
        Host.Step(); Near(Vector3.one, image.localScale);
        Near(V(0, -5), shadow.localPosition);

        // UIButtonScript: the toggle acts two frames after release.
        GameObject popup = closer.GameObject;
        Host.Tap(closer.gameObject);
        Host.Step(); Assert.True(popup.activeSelf);
        Host.Step(); Assert.False(popup.activeSelf);
        Host.Tap(closer.gameObject);
        Steps(2); Assert.True(popup.activeSelf);

        // scrollview: items 100 apart; a drag holds the view and enlarges the nearest item; slow after the release,
        // the scroll stops and the view eases onto that item.
        Transform view = scroll.scrollView.transform;
        Assert.Equal(new[] { 0f, 100f, 200f }, scroll.contents.Select(i => i.transform.localPosition.x));
        scroll.OnPointerDown(null);
        view.localPosition = V(-180, 0);
        Host.Step(); Near(V(-180, 0), view.localPosition);
        Near(Vector3.one * 1.1f, scroll.contents[2].transform.localScale);
        scroll.OnPointerUp(null);
        ScrollRect rect = scroll.GetComponent<ScrollRect>();
        rect.velocity = new Vector2(5, 0);
        Host.Step(); Near(V(-182, 0), view.localPosition);
        Assert.Equal(0f, rect.velocity.sqrMagnitude);
        Host.Wait(2f); Near(V(-200, 0), view.localPosition, 0.01f);
        // Closed and opened again, it stays on that item.
        scroll.gameObject.SetActive(false); scroll.gameObject.SetActive(true);
        Host.Step(); Near(V(-200, 0), view.localPosition, 0.01f);
        Assert.Equal(2f, scroll.selected);
        NoExceptions();
    }

    [Fact]
    public void Job14_MotionsPlayFrameByFrame()
    {
        Fresh();
        // UIBounce: a damped spring on the scale, peaking at 1.259 on the fifth frame, then settling on 1.
        var bounce = One<UIBounce>(null, typeof(RectTransform));
        Steps(5); Near(Vector3.one * 1.259f, bounce.transform.localScale, 0.002f);
        Host.Wait(10f); Near(Vector3.one, bounce.transform.localScale, 0.01f);

        // UIOpenMotion, started by its caller: height first, then width, a step every other frame.
        var open = One<UIOpenMotion>(m => { m.xStart = 0.5f; m.xSpeed = 0.5f; m.ySpeed = 0.5f; }, typeof(RectTransform));
        open.StartCoroutine(open.StartAnimation());
        Host.Step(); Near(V(0.5f, 0.55f, 1), open.transform.localScale);
        Steps(8); Near(V(0.8f, 1, 1), open.transform.localScale);
        Steps(11); Near(Vector3.one, open.transform.localScale);

        // UILogoPanel (started by its caller) eases toward 1.3 x its height, then hides; UILogowhere starts itself
        // and stays.
        Action<Component> tall = p => p.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 200);
        var pull = One<UILogoPanel>(tall, typeof(RectTransform));
        pull.StartCoroutine(pull.WaitAndPull());
        Near(V(0, 26), Anchored(pull));
        Host.Wait(1f); Assert.False(pull.gameObject.activeSelf);
        Assert.InRange(Anchored(pull).y, 240f, 260f);
        var where = One<UILogowhere>(tall, typeof(RectTransform));
        Host.Wait(1f); Assert.True(where.gameObject.activeSelf);
        Assert.InRange(Anchored(where).y, 240f, 260f);

        // UILogoPanel1: holds 30 frames, fades the alpha over 30 keeping the colour, then hides.
        Color colour = new Color(0.2f, 0.4f, 0.6f, 1f);
        Image fade = One<UILogoPanel1>(f => f.GetComponent<Image>().color = colour, typeof(Image)).GetComponent<Image>();
        Steps(25); Assert.Equal(colour, fade.color);
        Steps(21); Near(V(0.2f, 0.4f, 0.6f), V(fade.color.r, fade.color.g, fade.color.b));
        Assert.InRange(fade.color.a, 0.45f, 0.55f);
        Steps(20); Assert.False(fade.gameObject.activeSelf);

        // BlinkingImage: each sprite for 16 frames.
        Sprite first = new Sprite(), second = new Sprite();
        Image blink = One<BlinkingImage>(b => { b.Image1 = first; b.Image2 = second; }, typeof(Image)).GetComponent<Image>();
        Steps(15); Assert.Same(first, blink.sprite);
        Host.Step(); Assert.Same(second, blink.sprite);
        Steps(16); Assert.Same(first, blink.sprite);

        // UIAlphaForText: the Animator's "timer" bool five frames after Start.
        Animator alpha = One<UIAlphaForText>(null, typeof(Animator)).GetComponent<Animator>();
        Steps(5); Assert.Empty(alpha.bools);
        Host.Step(); Assert.True(alpha.bools["timer"]);

        // replayBtn: still for 80 frames, then 25 moves of moveDirection.
        var replay = One<replayBtn>(r => r.moveDirection = new Vector2(0, -4), typeof(RectTransform));
        Steps(79); Near(V(0, 0), Anchored(replay));
        Host.Step(); Near(V(0, -4), Anchored(replay));
        Steps(30); Near(V(0, -100), Anchored(replay));
        replay.gameObject.SetActive(false); replay.gameObject.SetActive(true);
        Steps(120); Near(V(0, -100), Anchored(replay));

        // ddi: a damped wobble of y against z; dddi restarts it from its first frame.
        var wobble = One<ddi>(d => d.transform.localScale = Vector3.one * 2f);
        float h = 0.2f * Mathf.Exp(-0.05f) * (Mathf.Sin(0.5f) + Mathf.Cos(0.5f));
        Vector3 firstFrame = V(2, 2 * (1 - h), 2 * (1 + h));
        Steps(2); Near(firstFrame, wobble.transform.localScale);
        Steps(30); Assert.True((firstFrame - wobble.transform.localScale).magnitude > 0.05f);
        wobble.dddi();
        Host.Step(); Near(firstFrame, wobble.transform.localScale);
        NoExceptions();
    }

    [Fact]
    public void Job14_TextsFollowAndEditorHelpersSwitchOff()
    {
        Fresh();
        Text score = null, shade = null, clock = null;
        GameObject tutorial = null, hint = null, group = null;
        Scene(() =>
        {
            score = Make("score", null, typeof(Text)).GetComponent<Text>();
            score.fontSize = 40; score.text = "12";
            shade = Make("shade", null, typeof(Text)).GetComponent<Text>();
            shade.gameObject.AddComponent<BGText>().targetText = score;
            clock = Make("clock", null, typeof(Text)).GetComponent<Text>();
            clock.gameObject.AddComponent<timer>().maxTime = 10;
            tutorial = Make("tutorial", null);
            hint = Make("hint", null);
            Make("ui", null).AddComponent<DisactUI>().DeactWhenStart = new List<GameObject> { tutorial, hint };
            group = Make("group", null, typeof(editGroup));
        });
        Host.Step(); Assert.Equal(40, shade.fontSize);
        Assert.Equal("12", shade.text);
        Assert.Equal("10", clock.text);
        Assert.False(tutorial.activeSelf || hint.activeSelf);
        Assert.True(group.activeSelf);
        Host.Step(); Assert.False(group.activeSelf);
        score.text = "13";
        Host.Step(); Assert.Equal("13", shade.text);
        Host.Wait(2.5f); Assert.Equal("7", clock.text);
        clock.gameObject.SetActive(false);
        clock.gameObject.SetActive(true);
        Host.Step(); Assert.Equal("10", clock.text);
        NoExceptions();
    }

    [Fact]
    public void Job15_SceneryAndCreaturesMove()
    {
        Fresh();
        // FloatingObject: lift by depth below the ocean only, and a steady push toward -x.
        Rigidbody crate = null;
        Scene(() => { Make("ocean", null); crate = Float(At(Make("crate", null), 0, -0.5f)); crate.gameObject.AddComponent<FloatingObject>(); });
        Host.Step(); Near(V(-1 / 30f, 0.5f), crate.velocity);
        crate.velocity = Vector3.zero;
        crate.transform.position = V(0, 1);
        Host.Step(); Near(V(-1 / 30f, 0), crate.velocity);

        // ghostAltar: every 3 s it heads for its start or one unit left or right of it.
        var ghost = One<ghostAltar>(g => At(g.gameObject, 2, 0));
        Host.Wait(2.9f); Near(V(2, 0), ghost.transform.localPosition);
        var offsets = new HashSet<int>();
        for (int i = 0; i < 8; i++)
        {
            Host.Wait(3f);
            int k = Mathf.RoundToInt(ghost.transform.localPosition.x - 2);
            Assert.InRange(k, -1, 1);
            Near(V(2 + k, 0), ghost.transform.localPosition, 0.01f);
            offsets.Add(k);
        }
        Assert.True(offsets.Count > 1);

        // balloon: keeps its first rotation, gone after about 121 frames.
        var balloon = One<balloon>(b => b.transform.localRotation = Quaternion.Euler(0, 45, 0));
        Host.Step();
        balloon.transform.rotation = Quaternion.Euler(20, 0, 0);
        Host.Step(); Near(V(0, 45), balloon.transform.eulerAngles);
        Steps(100); Assert.True(balloon);
        Steps(25); Assert.False(balloon);

        // ramdomMove: after a second a walker steps the way it faces, snapping to a quarter turn; an actor acts.
        Animator walker = null, actor = null;
        Scene(() =>
        {
            foreach (bool walks in new[] { true, false })
            {
                var anim = Make("creature", null, typeof(Animator)).GetComponent<Animator>();
                Float(anim.gameObject);
                anim.transform.rotation = Quaternion.Euler(0, 30, 0);
                anim.runtimeAnimatorController.animationClips = new[] { 1f, 0.5f, 1f }.Select(l => new AnimationClip { length = l }).ToArray();
                var r = anim.gameObject.AddComponent<ramdomMove>();
                r.JumpLenght = 2; r.StepMinMax = new Vector2(2, 3); r.MoveFrequency = walks ? 1 : 0; r.ActionFrequency = 1;
                if (walks) walker = anim; else actor = anim;
            }
        });
        Host.Wait(0.9f); Assert.Equal(2f, walker.speed);
        Assert.Empty(walker.triggers);
        Host.Wait(0.2f); Assert.Contains("walk", walker.triggers);
        Near(walker.transform.rotation * V(0, 0, 3), walker.GetComponent<Rigidbody>().velocity);   // still 30 degrees off the grid
        Host.Wait(0.3f);
        float yaw = walker.transform.eulerAngles.y % 90f;
        Assert.True(yaw < 0.01f || yaw > 89.99f, "yaw " + walker.transform.eulerAngles.y);
        Assert.Equal(new[] { "action" }, actor.triggers.Distinct());

        // bg_rabbit: a push and a jump every 1.2 s, 20 times, then it is gone.
        var rabbit = One<bg_rabbit>(r => r.GetComponent<Rigidbody>().useGravity = false, typeof(Rigidbody), typeof(Animator));
        Animator hops = rabbit.GetComponent<Animator>();
        Host.Wait(1.25f); Near(V(10000 / 60f, 0), rabbit.GetComponent<Rigidbody>().velocity, 0.01f);
        Assert.Equal(new[] { "jump" }, hops.triggers);
        Host.Wait(23.75f); Assert.False(rabbit);
        Assert.Equal(20, hops.triggers.Count);

        // obstacle: removed once more than 10 units off its start height.
        var rock = One<obstacle>(o => At(o.gameObject, 0, 5));
        Host.Step();
        rock.transform.position = V(0, -4);
        Host.Step(); Assert.True(rock);
        rock.transform.position = V(0, -5.5f);
        Host.Step(); Assert.False(rock);
        NoExceptions();
    }

    [Fact]
    public void Job15_FollowersTrackThePlayerTheParentAndTheCamera()
    {
        Fresh();
        GameObject player = null, pet = null, floor = null, mother = null, sparkle = null, copy = null;
        Scene(() =>
        {
            player = Make("chicken", null);
            player.tag = "Player";
            pet = At(Make("pet", null, typeof(Animator)), 9, 9, 9);
            pet.AddComponent<Pet>().dist = 2;
            floor = Make("ground", null, typeof(ground));
            mother = At(Make("fx", null), 1, 2, 3);
            sparkle = At(Make("sparkle", mother, typeof(ParticleScript)), 0, 1);
            var cam = At(Make("Main Camera", null, typeof(Camera)), 0, 10, -10);
            cam.transform.rotation = Quaternion.Euler(30, 0, 0);
            copy = Make("uiCamera", null);
            copy.AddComponent<FollowCamera>().MainCamera = cam.GetComponent<Camera>();
        });
        Host.Step();
        // ParticleScript leaves its parent and sits on it; FollowCamera copies the camera's pose.
        Assert.Null(sparkle.transform.parent);
        Near(V(1, 2, 3), sparkle.transform.position);
        Near(V(0, 10, -10), copy.transform.position);
        Near(V(30, 0), copy.transform.eulerAngles);
        mother.transform.position = V(5, 5, 5);
        Host.Step(); Near(V(5, 5, 5), sparkle.transform.position);

        // Pet: two presses fill its history, then it takes the player's place from two moves back; a press without
        // a move changes nothing. ground follows the player's x and z at height 0.
        Animator petAnim = pet.GetComponent<Animator>();
        Vector3[] moves = { V(1, 0.5f), V(2, 1), V(3, 1.5f, 2) };
        for (int i = 0; i < 2; i++) { Host.PressKey(KeyCode.RightArrow); Host.Step(); }
        Near(V(9, 9, 9), pet.transform.position);
        Assert.Empty(petAnim.triggers);
        foreach (Vector3 move in moves) { player.transform.position = move; Host.PressKey(KeyCode.RightArrow); Host.Step(); }
        Near(moves[0], pet.transform.position);
        Host.PressKey(KeyCode.LeftArrow);
        Host.Step(); Near(moves[0], pet.transform.position);
        Assert.Equal(3, petAnim.triggers.Count);
        Near(V(3, 0, 2), floor.transform.position);
        NoExceptions();
    }

    [Fact]
    public void Job15_SoundsPickupsAndAnimationEvents()
    {
        Fresh();
        AudioClip[] clips = { new AudioClip(), new AudioClip(), new AudioClip() };
        GameObject ocean = null, corpse = null;
        FXspeaker speaker = null; coin pickup = null; birdy bird = null; StageMaker sm = null; jump hopper = null; SA cat = null;
        Scene(() =>
        {
            ocean = Make("ocean", null);
            speaker = At(Make("speaker", null, typeof(AudioSource), typeof(SoundManager)), 0, 0, 5).AddComponent<FXspeaker>();
            speaker.GetComponent<SoundManager>().soundList = clips;
            speaker.makesound = true;
            pickup = Make("coin", null).AddComponent<coin>();
            bird = At(Make("bird", null), 0, 1).AddComponent<birdy>();
            bird.child = new[] { Make("feather", null), Make("feather", null) };
            foreach (GameObject f in bird.child) Float(At(f, 50, 0));
            sm = Make("StageManager", null).AddComponent<StageMaker>();
            sm.enabled = false; // it only holds the tile list here; the stage itself is job 3
            sm.tileList = new List<GameObject> { At(Make("tile", null), 1, 2, 3), At(Make("tile", null), 4, 5, 6) };
            sm.BoolSheet = new List<bool> { false, false };
            hopper = Make("hopper", null, typeof(Animator)).AddComponent<jump>();
            corpse = Make("corpse", null, typeof(Animator), typeof(cancel));
            corpse.GetComponent<Animator>().SetBool("move", true);
            cat = Make("cat", null).AddComponent<SA>();
            var box = Make("catbox", cat.gameObject);
            Make("closed", box);
            for (int i = 0; i < 5; i++) Float(At(Make("piece", box), i - 2, 1)).gameObject.SetActive(false);
        });
        Host.Step();

        // FXspeaker: sound 2 once when the water passes it; 0 on a hit, 1 on an action.
        List<KeyValuePair<AudioClip, float>> played = speaker.GetComponent<AudioSource>().played;
        Assert.Empty(played);
        ocean.transform.position = V(0, 0, 6);
        Steps(2);
        speaker.HitPlayer();
        speaker.actionsound();
        Assert.Equal(new[] { clips[2], clips[0], clips[1] }, played.Select(p => p.Key));

        // coin: every collision logged; only the character layer (8) collects it.
        Send(pickup, "OnCollisionEnter", new Collision { gameObject = new GameObject("rock") });
        Assert.True(pickup.gameObject.activeSelf);
        Assert.Contains("rock", Host.Log);
        Send(pickup, "OnCollisionEnter", new Collision { gameObject = new GameObject("chicken") { layer = 8 } });
        Assert.False(pickup.gameObject.activeSelf);

        // birdy: grows 10% a call; past 1.4 it swells 30 frames and bursts into three small flying feathers.
        for (int i = 0; i < 3; i++) bird.bigger();
        Host.Step(); Near(Vector3.one * 1.331f, bird.transform.localScale);
        bird.bigger();
        Steps(29); Near(Vector3.one * (1.4641f + 0.58f), bird.transform.localScale);
        Host.Step(); Assert.False(bird);
        GameObject[] clones = Host.Objects.Where(o => o.name.EndsWith("(Clone)")).ToArray();
        Assert.Equal(3, clones.Length);
        Assert.All(clones, c => Assert.True(c.transform.localScale.x == 0.5f && (c.transform.position - V(0, 1)).magnitude < 0.3f
            && c.GetComponent<Rigidbody>().velocity.magnitude > 5f));

        // jump's animation event: onto the front tile unless it is an action tile; the tile is dropped either way.
        GameObject second = sm.tileList[1];
        Send(hopper, "finishedJumping");
        Near(V(1, 2, 3), hopper.transform.position);
        Assert.Equal(new[] { second }, sm.tileList);
        sm.BoolSheet[0] = true;
        Send(hopper, "finishedJumping");
        Near(V(1, 2, 3), hopper.transform.position);
        Assert.Empty(sm.tileList);

        // cancel's animation events: StopMove clears "move"; Stop clears the death flags and removes it.
        Animator corpseAnim = corpse.GetComponent<Animator>();
        Send(corpse.GetComponent<cancel>(), "StopMove");
        Assert.False(corpseAnim.bools["move"]);
        Send(corpse.GetComponent<cancel>(), "Stop");
        Assert.False(corpseAnim.bools["jumpDie"] || corpseAnim.bools["Die"]);
        Host.Step(); Assert.False(corpse);

        // SA: the closed box hides, five pieces pop out along their offsets.
        cat.SA1_OpenBox();
        Transform catbox = cat.transform.Find("catbox");
        Assert.False(catbox.GetChild(0).gameObject.activeSelf);
        for (int i = 1; i <= 5; i++)
        {
            Assert.True(catbox.GetChild(i).gameObject.activeSelf);
            Near(catbox.GetChild(i).localPosition * (2000f / 60f), catbox.GetChild(i).GetComponent<Rigidbody>().velocity, 0.01f);
        }

        // makeSound: every 100-500 frames a random clip other than the first (of two: the second), at volume 0.5 to 1.
        var ambience = One<makeSound>(m => m.GetComponent<SoundManager>().soundList = clips.Take(2).ToArray(),
            typeof(AudioSource), typeof(SoundManager));
        Host.Wait(40f);
        played = ambience.GetComponent<AudioSource>().played;
        Assert.InRange(played.Count, 2400 / 500, 2400 / 100);
        Assert.Equal(played.Count, Host.Log.Count(l => l == "make Sound"));
        Assert.All(played, p => { Assert.Same(clips[1], p.Key); Assert.InRange(p.Value, 0.5f, 1f); });
        NoExceptions();
    }

    [Fact]
    public void Job16_SeesawHelpersFollowTheTiltAndTheHinge()
    {
        Fresh();
        string menuState = MainMenuVariables.MenuState;
        MainMenuVariables.MenuState = "play";
        ScoreScript.Stack = 0;
        GameObject seesaw = null, goLeft = null, goRight = null, cam = null;
        LineRenderer line = null; warning warn = null; scoreboard board = null; ScoreScript scores = null;
        Scene(() =>
        {
            seesaw = At(Make("seesaw", null, typeof(HingeJoint)), 0, 1);
            seesaw.GetComponent<HingeJoint>().anchor = V(0.5f, 0);
            Float(seesaw);
            seesaw.AddComponent<SeesawYFIx>();
            var gw = seesaw.AddComponent<GoWhere>();
            gw.On = true; gw.Degreelimit = 10;
            goLeft = Make("goLeft", null);
            goRight = Make("goRight", null);
            var focus = (cam = Make("camera", null)).AddComponent<CameraFocusOnTarget>();
            focus.Angle = new Vector2(20, 30); focus.Distance = 10; focus.delta = V(0, 1);
            line = Make("line", null, typeof(LineRenderer), typeof(LineOnSS)).GetComponent<LineRenderer>();
            warn = Make("warning", null).AddComponent<warning>();
            Make("label", Make("sign", warn.gameObject), typeof(TextMesh));
            warn.xPos = 2; warn.size = 4; warn.msg = "JUMP";
            board = Make("board", null).AddComponent<scoreboard>();
            board.scorePb = new[] { Make("popup", null) };
            Make("num", board.scorePb[0], typeof(TextMesh));
            scores = Make("scores", null).AddComponent<ScoreScript>();
            scores.SE = Enumerable.Range(0, 5).Select(i => Make("se", null, typeof(Animator))).ToArray();
            foreach (GameObject se in scores.SE) Make("inner", se, typeof(TextMesh));
        });
        Func<Vector3, Vector3> onSeesaw = offset => seesaw.transform.position + offset;
        Func<float, Vector3> camAt = ax => onSeesaw(V(0, 1) + 10 * V(Mathf.Sin(ax * Mathf.Deg2Rad) * Mathf.Cos(30 * Mathf.Deg2Rad),
            0.5f, Mathf.Cos(20 * Mathf.Deg2Rad) * Mathf.Cos(30 * Mathf.Deg2Rad)));
        TextMesh label = warn.transform.Find("sign/label").GetComponent<TextMesh>();
        Host.Step();

        // SeesawYFIx: a unit push up each frame.
        Near(V(0, 1 / 60f), seesaw.GetComponent<Rigidbody>().velocity);
        // CameraFocusOnTarget: on its sphere at Angle.x - 3 x anchor.x, looking at the seesaw plus delta.
        Near(camAt(18.5f), cam.transform.position);
        Near((onSeesaw(V(0, 1)) - cam.transform.position).normalized, cam.transform.rotation * Vector3.forward);
        // warning: xPos along the plank, 5 above it for size 4, counting down, flashing yellow first.
        Near(onSeesaw(V(2, 5)), warn.transform.position);
        Assert.Equal("JUMP\n4", label.text);
        Assert.Equal(80, label.fontSize);
        Assert.Equal(Color.yellow, label.color);
        // GoWhere: level, no arrow; then an arrow on the side the board tilts to.
        Assert.False(goLeft.activeSelf || goRight.activeSelf);
        seesaw.transform.rotation = Quaternion.Euler(0, 0, 30);
        Host.Step(); Assert.True(goRight.activeSelf && !goLeft.activeSelf);
        Near(onSeesaw(V(2 * Mathf.Cos(30 * Mathf.Deg2Rad), 1 + 5)), warn.transform.position);
        // LineOnSS: red and alpha from the quaternion's z over 0.3927, the alpha starting at 0.3 of it.
        float f = Mathf.Sin(15 * Mathf.Deg2Rad) / 0.3926991f, a = (f - 0.3f) / 0.7f;
        Near(V(f, 0, 0.3f * a), V(line.startColor.r, line.startColor.g, line.startColor.a));
        Near(V(f, 0, a), V(line.endColor.r, line.endColor.g, line.endColor.a));
        seesaw.transform.rotation = Quaternion.Euler(0, 0, -30);
        Host.Step(); Assert.True(goLeft.activeSelf && !goRight.activeSelf);
        seesaw.transform.rotation = Quaternion.identity;
        Host.Step(); Assert.False(goLeft.activeSelf || goRight.activeSelf);

        // scoreboard: a "+k" popup above the seesaw, x to the side, for three seconds.
        board.scoring(7, 2f);
        GameObject shown = GameObject.Find("popup(Clone)");
        Near(onSeesaw(V(2, 5)), shown.transform.position);
        Assert.Equal("+7", shown.transform.GetChild(0).GetComponent<TextMesh>().text);
        Host.Wait(0.4f); Assert.Equal(Color.white, label.color);
        Assert.Equal("JUMP\n3", label.text);
        seesaw.GetComponent<HingeJoint>().anchor = V(0.2f, 0);
        Host.Wait(3f); Near(camAt(19.4f), cam.transform.position, 0.01f);
        Assert.False(shown);

        // ScoreScript: each popup within 0.83 s stacks 0.4 lower, its size by the score (3 keeps the old one).
        Func<int, TextMesh> inner = i => scores.SE[i].transform.Find("inner").GetComponent<TextMesh>();
        scores.TextChange(0, 2, V(1, 1));
        scores.TextChange(1, 20, V(1, 1));
        Near(V(1, 1), scores.SE[0].transform.localPosition);
        Near(V(1, 0.6f), scores.SE[1].transform.localPosition);
        Assert.Equal("+ 2", inner(0).text);
        Assert.Equal(new[] { 0.006f, 0.012f }, new[] { inner(0).characterSize, inner(1).characterSize });
        Assert.Equal(new[] { "action" }, scores.SE[1].GetComponent<Animator>().triggers);
        Host.Wait(1f);
        scores.TextChange(2, 3, V(1, 1));
        Near(V(1, 1), scores.SE[2].transform.localPosition);
        Assert.Equal(1f, inner(2).characterSize);
        MainMenuVariables.MenuState = menuState;
        NoExceptions();
    }

    [Fact]
    public void Job17_ToolsSnapPackColourSaveFindAndAdd()
    {
        Fresh();
        GameObject tree = null, wall = null, a = null, b = null, finder = null;
        TextureAtlas atlas = null; Mesh shared = null; MeshFilter filter = null; changeLevel level = null;
        Scene(() =>
        {
            Make("mapper", null, typeof(testmap));
            tree = At(Make("tree", null), 1.1f, 0.37f, -0.6f);
            wall = Make("wall", null);
            tree.tag = wall.tag = "Object";
            a = At(Make("a", wall), 0.3f, 0);
            b = At(Make("b", wall), 0, 0.9f);
            atlas = Make("atlas", null).AddComponent<TextureAtlas>();
            atlas.atlasTextures = new[] { new Texture2D(64, 32), new Texture2D(32, 64) };
            filter = Make("mesh", null, typeof(MeshFilter)).GetComponent<MeshFilter>();
            filter.sharedMesh = shared = new Mesh { vertices = new[] { V(0, -1), V(0, 0), V(0, 0.5f), V(0, 2) } };
            filter.gameObject.AddComponent<ExampleClass>();
            var sm = Make("StageManager", null).AddComponent<StageMaker>();
            sm.enabled = false;
            sm.lastStage = new[] { 3, 1, 0 };
            level = Make("level", null, typeof(Slider)).AddComponent<changeLevel>();
            level.mySM = sm;
            level.GetComponent<Slider>().value = 0.7f;
            finder = Make("finder", null, typeof(test));
            Make("findThis", finder);
        });
        Host.Step();

        // testmap: a lone object snaps to the 0.25 grid; a tagged parent hands on its name and tag and goes, and its
        // freed children snap on the next frame.
        Near(V(1, 0.25f, -0.5f), tree.transform.position);
        Assert.False(wall);
        Assert.All(new[] { a, b }, p => Assert.True(p.name == "wall" && p.tag == "Object" && p.transform.parent == null));
        Host.Step(); Near(V(0.25f, 0), a.transform.position);
        Near(V(0, 1), b.transform.position);

        // TextureAtlas: two rects inside the kept atlas, sized like their textures, not overlapping.
        Rect[] r = atlas.rects;
        Assert.Equal(64f, r[0].width * atlas.atlas.width, 3);
        Assert.Equal(2, r.Length);
        Assert.Equal(2f, r[0].width / r[0].height, 3);
        Assert.Equal(0.5f, r[1].width / r[1].height, 3);
        Assert.All(r, q => Assert.True(q.x >= 0 && q.y >= 0 && q.x + q.width <= 1 && q.y + q.height <= 1));
        Assert.False(r[0].x < r[1].x + r[1].width && r[1].x < r[0].x + r[0].width && r[0].y < r[1].y + r[1].height && r[1].y < r[0].y + r[0].height);

        // ExampleClass: red at y 0 and below, green at 1 and above, on the object's own copy of the mesh.
        Assert.Equal(new[] { Color.red, Color.red, new Color(0.5f, 0.5f, 0f, 1f), Color.green }, filter.mesh.colors);
        Assert.Empty(shared.colors);

        // changeLevel.Save: the stage record and the slider's amount.
        level.Save();
        Assert.Equal(new[] { 3, 1, 0 }, (int[])PPSerialization.Load("lastStage"));
        Assert.Equal(0.7f, (float)PPSerialization.Load("amount"));

        // test finds its child; GetOrAddComponent adds once, then returns the same one.
        Assert.Same(finder.transform.Find("findThis").gameObject, finder.GetComponent<test>().testd);
        Rigidbody added = finder.transform.GetOrAddComponent<Rigidbody>();
        Assert.Same(finder.GetComponent<Rigidbody>(), added);
        Assert.Same(added, finder.transform.GetOrAddComponent<Rigidbody>());
        NoExceptions();
    }
}
