// The game's scenes, built in code as the Unity scenes hold them: "giant" and "game" are the main scene, "giant 1"
// the lucky wheel on its own. Bindings stand for the OnClick lists of the scene's buttons.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from code when Host asks for it and keeps, in Bindings, what a tap on each
/// button object runs; Program reaches buttons only through Tap.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Keys are the tapped objects themselves; each scene builder clears the map first, so bindings
    /// of the previous scene's objects are dropped.
    /// </summary>
    public static readonly Dictionary<GameObject, Action> Bindings = new Dictionary<GameObject, Action>();

    public static void Register()
    {
        // Both names map to the same builder, so loading "giant" or "game" builds an identical
        // scene; the wheel scene's Back button returns through "giant".
        Host.AddScene("giant", MainScene);
        Host.AddScene("game", MainScene);
        Host.AddScene("giant 1", WheelScene);
    }

    // Finds an active object by name or path, presses and releases it, then runs its binding.
    public static bool Tap(string nameOrPath)
    {
        // A name with a slash is a path starting at a root object, as in "Canvas/Btn_Back";
        // inactive objects are not found, giving false.
        GameObject go = GameObject.Find(nameOrPath);
        if (go == null) return false;
        Host.Tap(go);
        // An object without a binding still gets Host.Tap's press and release, and the method
        // still returns true.
        if (Bindings.TryGetValue(go, out Action action)) Host.Guard(action);
        return true;
    }

    /// <summary>
    /// Makes a plain object, parented when a parent is given and inactive itself only when active
    /// is false; a child left active still counts as inactive while any ancestor is.
    /// </summary>
    static GameObject O(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        if (!active) go.SetActive(false);
        return go;
    }

    static GameObject U(string name, GameObject parent, bool active = true)
    {
        GameObject go = O(name, parent, active);
        // U objects get a RectTransform in place of the Transform that O gave them.
        go.AddComponent<RectTransform>();
        return go;
    }

    // Adds a component with its serialized lists, arrays and strings empty rather than null, as Unity loads them.
    static T C<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            // Only public instance fields that are still null and not readonly are filled, so
            // field initializers keep their values; a public int[] becomes int[0] and a
            // List<string> a new empty list, while other reference types stay null.
            if (f.GetValue(c) != null || f.IsInitOnly) continue;
            if (t == typeof(string)) f.SetValue(c, "");
            else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
        }
        return c;
    }

    static Text T(string name, GameObject parent, string text, bool active = true)
    {
        Text t = C<Text>(U(name, parent, active));
        t.text = text;
        return t;
    }

    static Image I(string name, GameObject parent, bool active = true) { return C<Image>(U(name, parent, active)); }

    /// <summary>
    /// Assigning by index means a second B on the same object replaces the first binding; both
    /// overloads return the object so calls can nest inside T and C.
    /// </summary>
    static GameObject B(GameObject go, Action action) { Bindings[go] = action; return go; }
    static GameObject B(string name, GameObject parent, Action action) { return B(U(name, parent), action); }

    // A popup, hidden at first, that a tap closes.
    static GameObject Popup(string name, GameObject parent, string text)
    {
        GameObject go = U(name, parent, false);
        T("Text", go, text);
        // The closing lambda captures this popup's own object, so a tap hides only that popup.
        return B(go, () => go.SetActive(false));
    }

    static Sprite S(string name)
    {
        // Each sprite is a blank 1×1 texture told apart only by its name, with its pivot at the
        // corner and one pixel per unit.
        Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero, 1);
        s.name = name;
        return s;
    }

    // The wheel: the table spins when enabled, the needle ticks, win() pays and removes the whole wheel.
    static GameObject Wheel(bool spinning)
    {
        // Builds Wheel with children turntable and needle and a collider object under the needle;
        // the turntable is returned rather than the root, so callers reach the whole wheel through
        // its parent.
        GameObject wheel = O("Wheel");
        // The turntable starts active only when spinning is true; the needle is always active.
        GameObject table = O("turntable", wheel, spinning);
        GameObject needle = O("needle", wheel);
        C<MeshCollider>(O("collider", needle));
        C<Animator>(needle);
        foreach (GameObject go in new[] { table, needle }) C<Rigidbody>(go).useGravity = false;
        // The needle's script holds the table, and the table's script holds the needle and the
        // root object.
        C<turntable_needle>(needle).turntable = table;
        turntable tt = C<turntable>(table);
        tt.needle = needle;
        tt.whole = wheel;
        return table;
    }

    static void WheelScene()
    {
        Bindings.Clear();
        C<UserInformation>(O("UserInformation"));
        C<GameInformation>(O("GameInformation"));
        Wheel(true);
        // The Back button is Canvas/Btn_Back with a Text child; a tap on it loads "giant".
        T("Text", B("Btn_Back", U("Canvas", null), () => Application.LoadLevel("giant")), "BACK");
    }

    static void MainScene()
    {
        Bindings.Clear();
        C<UserInformation>(O("UserInformation"));
        C<GameInformation>(O("GameInformation"));
        GM gm = C<GM>(O("GM"));
        GameObject smo = O("StageManager");
        StageMaker sm = C<StageMaker>(smo);
        C<ChangeMode>(smo);
        C<ChangeMode2>(smo);
        Option option = C<Option>(smo);
        option.hps = 0.2f;
        option.camLerpSpeed = 0.1f;
        option.gameTempo = 1f;
        O("Directional Light");
        GameObject ocean = O("ocean");
        C<LPWWaterChunk>(ocean);

        // Templates sit under an inactive Prefabs root, so they are inactive in the hierarchy and
        // Find skips them, while each keeps activeSelf true; a clone is made at the root and so
        // comes out active.
        GameObject prefabs = O("Prefabs", null, false);
        GameObject firework = O("firework", prefabs);
        C<Animator>(firework);
        ParticleMaker pm = C<ParticleMaker>(O("ParticleMaker"));
        pm.MovePrefab = O("MoveParticle", prefabs);
        pm.ObstaclePrefab = O("ObstacleParticle", prefabs);
        pm.LadderPrefab = O("LadderParticle", prefabs);
        // Each particle template gets a ParticleSystem, which Program's ahead list uses to leave
        // particle clones out.
        foreach (GameObject p in new[] { pm.MovePrefab, pm.ObstaclePrefab, pm.LadderPrefab }) C<ParticleSystem>(p);

        GameObject camo = O("Main Camera");
        camo.transform.position = new Vector3(-3, 3, -3);
        Camera cam = C<Camera>(camo);
        followPlayer fp = C<followPlayer>(camo);
        fp.option = option;
        fp.mySM = sm;
        fp.myGM = gm;
        fp.Distance = 10;
        fp.Sight = 2;
        GameObject preo = O("PreviewCamera");
        Camera preview = C<Camera>(preo);
        C<FollowCamera>(preo).MainCamera = cam;
        C<Camera>(O("realRenderCamera")).targetTexture = new RenderTexture(64, 64, 24);
        // This wheel starts with its table inactive; the AD banner gets the table and the
        // StageMaker gets the whole wheel through the table's parent.
        GameObject wheelTable = Wheel(false);
        GameObject logo = O("logo_2");
        GameObject loading = O("loading");

        // The in-game layer: keys, score, start panel, pause, end panels and popups.
        GameObject ui = U("UI", null);
        // The key layer starts hidden; GM and StageMaker both hold this same object.
        GameObject keys = U("Keys", ui, false);
        GameObject left = U("left", keys), right = U("right", keys);
        GameObject slidero = U("StarSlider", keys);
        starSlider ss = C<starSlider>(slidero);
        ss.mySM = sm;
        ss.slider = I("slider", slidero).gameObject;
        ss.star1 = U("star1", slidero);
        ss.star2 = U("star2", slidero);
        ss.star3 = U("star3", slidero);
        ss.cover1 = U("cover1", slidero);
        ss.cover2 = U("cover2", slidero);
        ss.cover3 = U("cover3", slidero);
        Text score = T("Score", ui, "0");
        Text best = T("Best", ui, "");
        GameObject gamePanel = U("Panel_Game", ui, false);
        GameObject start = U("Btn_Start", gamePanel);
        C<GameStartBtn>(start).mainPanel = gamePanel;
        // Start carries a GameStartBtn that holds the game panel and also a binding to ShowWarp,
        // so one tap reaches both.
        B(start, sm.ShowWarp);
        GameObject info = U("btn", U("info", gamePanel));
        I("Image (1)", U("Slider", info));
        T("Text_level", info, "");
        T("Text_name", info, "");
        // worldinfo goes on info, reached as the parent of btn.
        C<worldinfo>(info.transform.parent.gameObject);
        GameObject back = U("Btn_Back", gamePanel);

        GameObject pause = U("Panel_Pause", ui, false);
        T("Text", pause, "PAUSE");
        UIButtonScript pb = C<UIButtonScript>(U("Btn_Pause", ui));
        pb.GameObject = pause;
        // Pause and Restart get no binding, so a tap on them acts only through Host.Tap and their
        // components: Pause targets the panel with ActivateObject, and Restart, inside it, with
        // DeactivateObject.
        pb.thisButton = UIButtonScript.ButtonUse.ActivateObject;
        C<Btn_Pause>(pb.gameObject);
        UIButtonScript rb = C<UIButtonScript>(U("Btn_Restart", pause));
        rb.GameObject = pause;
        rb.thisButton = UIButtonScript.ButtonUse.DeactivateObject;
        C<Btn_Restart>(rb.gameObject);

        GameObject end = U("Panel_GameOver", ui, false);
        T("Text", end, "GAME OVER");
        GameObject retry = U("Btn_Retry", end);
        C<replayBtn>(retry).moveDirection = new Vector2(0, 4);
        GameObject home = U("Btn_Home", end);
        // Home on the game-over panel calls loaddd; Retry is bound further down to load "game".
        B(home, sm.loaddd);

        GameObject banners = U("Panel_banner", ui, false);
        BannerManager bm = C<BannerManager>(O("BannerManager"));
        bm.Panel_banner = banners;
        // Each banner is an inactive child of Panel_banner with BannerMotion plus the banner
        // script Tb, whose btn, image1 and DIA are new children and whose myBM is this
        // BannerManager.
        GameObject Banner<Tb>(string name) where Tb : UIBannerMovement
        {
            GameObject b = U(name, banners, false);
            C<BannerMotion>(b);
            Tb m = C<Tb>(b);
            m.btn = U("btn", b);
            m.image1 = I("image", b);
            m.DIA = I("DIA", b);
            m.myBM = bm;
            return b;
        }
        bm.banner_AD = Banner<ADBtn>("banner_AD");
        bm.banner_AD.GetComponent<ADBtn>().turnTable = wheelTable;
        bm.banner_LOTTO = Banner<UIBannerMovement>("banner_LOTTO");
        bm.banner_INAPP_CHAR = Banner<InappCharBtn>("banner_INAPP_CHAR");
        bm.banner_INAPP_GOLD = Banner<InappGoldBtn>("banner_INAPP_GOLD");
        bm.banner_REVIEW = Banner<ReviewBtn>("banner_REVIEW");
        // The AD and LOTTO banners get a second script on the same object, each with a hidden
        // cover and a Text child.
        GiftBanner gift = C<GiftBanner>(bm.banner_AD);
        gift.cover = U("cover", bm.banner_AD, false);
        gift.text = T("Text", bm.banner_AD, "AD");
        buyBanner buy = C<buyBanner>(bm.banner_LOTTO);
        buy.cover = U("cover", bm.banner_LOTTO, false);
        buy.text = T("Text", bm.banner_LOTTO, "LOTTO");
        bm.banner_line = U("banner_line", banners, false);
        C<bannerLineMotion>(bm.banner_line).myBM = bm;
        C<GameEndScript>(end).BannerPanel = banners;

        GameObject cgp = U("CGP", ui, false);
        GameObject star = U("Popup_Star", cgp);
        GameObject stars = U("stars", star);
        // Three stars, star0 to star2, each with back, medal and a missing-star Text.
        for (int i = 0; i < 3; i++)
        {
            GameObject s = U("star" + i, stars);
            U("back", s);
            U("medal", s);
            T("missing", s, "☆");
        }
        T("RecordText", star, "");
        T("StageText", star, "");
        GameObject next = U("Btn_Next", cgp), again = U("Btn_Again", cgp), photo = U("Btn_Photo", cgp);
        GameObject share = U("Btn_Share", cgp);
        GameObject polaroid = U("Polaroid", ui, false);
        GameObject closePic = U("ClosePic", ui, false);
        GameObject shot = O("ScreenShotManager");
        SaveScreenshot sshot = C<SaveScreenshot>(shot);
        sshot.Screenshot = polaroid;
        sshot.closePicBtn = closePic;
        sshot.PolaroidSprite = I("Picture", polaroid).gameObject;
        B(photo, sshot.SaveCertificate);
        C<SaveScreenshotBtn>(share).ScreenShotManager = shot;

        // Index 0 is the right-key tutorial and index 1 the left one; each is a popup that a tap
        // closes.
        sm.tutoPanel = new[] { Popup("Tuto_Right", ui, "Tap right to climb"), Popup("Tuto_Left", ui, "Tap left to turn or act") };
        sm.warpPopup = U("Popup_Warp", ui, false);
        sm.warpText = T("Text", sm.warpPopup, "");
        B("Btn_Warp", sm.warpPopup, sm.warp);
        // The warp popup's No button is bound further down.
        B("Btn_AdWarp", sm.warpPopup, sm.DelayedWarping);
        sm.characterGetPopup = Popup("Popup_Character", ui, "New character");
        sm.worldGetPopup = Popup("Popup_World", ui, "New world");
        sm.world2Popup = Popup("Popup_World2", ui, "World 2 open");
        sm.world3Popup = Popup("Popup_World3", ui, "World 3 open");
        sm.arcadePopup = Popup("Popup_Arcade", ui, "Score mode open");
        sm.ADpanel = U("Panel_AD", ui, false);
        T("Text", sm.ADpanel, "AD");
        GameObject adBtn = U("Btn_Ad", sm.ADpanel);

        // The menus: main, story (worlds), arcade, the three stage lists, shop and settings.
        GameObject canvas = U("Canvas", null);
        Image fade = I("Panel_Logo", canvas);
        C<UILogoPanel1>(fade.gameObject);
        GameObject bgPanel = I("BGPanel", canvas, false).gameObject;
        // BGPanel starts hidden and fully transparent.
        bgPanel.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        GameObject mainPanel = U("Panel_Main", canvas);
        GameObject story = U("Panel_Story", canvas), arcade = U("Panel_Arcade", canvas);
        GameObject shop = U("Panel_Shop", canvas, false), settings = U("Panel_Settings", canvas, false);
        GameObject title = U("Title", mainPanel);
        C<localizedText>(title);
        // Sixteen inactive Text children under Title, one per language name; Korean gets its own
        // title, the rest "Stair Climb".
        foreach (string l in "English Dutch French Portuguese Indonesian Italian Korean Japanese Chinese ChineseSimplified ChineseTraditional Arabic Turkish Russian German Spanish".Split(' '))
            T(l, title, l == "Korean" ? "계단 오르기" : "Stair Climb", false);
        GameObject muteBtn = I("mute", mainPanel).gameObject;
        GameObject muteIcon = I("icon", muteBtn).gameObject;
        heartManager hm = C<heartManager>(O("heartManager"));
        hm.maxHearts_ = 10;
        hm.refillByAd_ = 5;
        hm.refillByStage_ = 1;
        hm.heartText = T("Hearts", mainPanel, "");
        C<heartPlus>(T("HeartPlus", mainPanel, "").gameObject);
        B("Btn_HeartAd", mainPanel, hm.Fillheart5);
        C<fillHeartFull>(B("Btn_HeartFull", mainPanel, hm.FillheartFull));
        B("Btn_Shop", mainPanel, () => shop.SetActive(true));
        B("Btn_Settings", mainPanel, () => settings.SetActive(true));

        menuManager mm = C<menuManager>(O("menuManager"));
        infoManager im = C<infoManager>(O("infoManager"));
        ButtonManager btm = C<ButtonManager>(O("ButtonManager"));
        B("Btn_Story", mainPanel, () => btm.ChangeMenu(1));
        B("Btn_Score", mainPanel, () => btm.ChangeMenu(2));
        B(muteBtn, btm.Mute);
        var worldBtns = new GameObject[3];
        var locks = new GameObject[3];
        var sliders = new GameObject[3];
        var levels = new GameObject[3];
        var worldPanels = new GameObject[3];
        // Builds the three worlds, each a button in the story panel and a stage panel on the
        // canvas, at the same index w in every array.
        for (int w = 0; w < 3; w++)
        {
            // The lambda below captures k, a fresh copy per pass; capturing w would read 3 once
            // the loop ends and index past the end of locks.
            int k = w;
            worldBtns[w] = U("world" + (w + 1), story);
            locks[w] = U("lock", worldBtns[w], false);
            GameObject inner = U("btn", U("btn", worldBtns[w]));
            sliders[w] = I("Image (1)", U("Slider", inner)).gameObject;
            levels[w] = T("Text_level", inner, "").gameObject;
            // A tap does nothing while this world's lock is active; otherwise it passes the world
            // index 0, 1 or 2 to ZButoon and then shows the world.
            B(worldBtns[w], () => { if (!locks[k].activeSelf) { sm.ZButoon(k); mm.ShowWorld(); } });

            GameObject panel = worldPanels[w] = U("Stages" + (w + 1), canvas, false);
            C<stageSelectPanel>(panel);
            pageScript ps = C<pageScript>(panel);
            ps.world = w;
            ps.scorllview = U("ScrollView", U("ScrollView_Complete", panel));
            // 11 pages of 9 buttons give 99 stages per world, named from 0 and labelled from 1:
            // page p=1, slot j=3 is object "12" with text "13".
            ps.pages = new GameObject[11];
            for (int p = 0; p < 11; p++)
            {
                ps.pages[p] = U("Page_" + (p + 1), ps.scorllview);
                for (int j = 0; j < 9; j++)
                {
                    GameObject b = U((p * 9 + j).ToString(), ps.pages[p]);
                    T("Text", b, (p * 9 + j + 1).ToString());
                    for (int m = 1; m <= 3; m++) U("cover" + m, b);
                    I("Image", b);
                    U("shadow", b);
                    C<UIButtonMovement2>(b).stageButton = true;
                    // The binding is the new StageButton's own ZSTButton, so each stage button
                    // runs that method on itself.
                    B(b, C<StageButton>(b).ZSTButton);
                }
            }
            ps.rightArrow = B("Right", panel, ps.ClickRightArrow);
            ps.leftArrow = B("Left", panel, ps.ClickLeftArrow);
        }
        GameObject arcadeBtn = U("arcade", arcade);
        GameObject scoreLock = U("lock", arcadeBtn);
        Text bestText = T("BestScore", arcade, "");
        // Score mode passes 100 to ZButoon, outside the world indices 0 to 2, before loading
        // "game"; an active lock blocks it.
        B(arcadeBtn, () => { if (!scoreLock.activeSelf) { sm.ZButoon(100); btm.LoadScene("game"); } });

        BuyCharPopup charPopup = C<BuyCharPopup>(U("Popup_BuyChar", canvas, false));
        GameObject charGo = charPopup.gameObject;
        // name here is the popup's Text field, not the object's name string.
        charPopup.name = T("Name", charGo, "");
        charPopup.amount = T("Amount", charGo, "");
        B("Btn_Yes", charGo, btm.BuyCharNew);
        B("Btn_No", charGo, () => charGo.SetActive(false));
        BuyPopup worldPopup = C<BuyPopup>(U("Popup_BuyWorld", canvas, false));
        GameObject worldGo = worldPopup.gameObject;
        worldPopup.name = T("Name", worldGo, "");
        worldPopup.amount = T("Amount", worldGo, "");
        // The world popup's Yes buys and then hides the popup; the character popup's Yes only
        // calls BuyCharNew.
        B("Btn_Yes", worldGo, () => { btm.BuyWorldNew(); worldGo.SetActive(false); });
        B("Btn_No", worldGo, () => worldGo.SetActive(false));
        foreach (string name in new[] { "frog", "banana", "ghost", "1", "2" })
        {
            GameObject item = U(name, shop), buyBtn = U("buy", item), select = U("select", item);
            // A name starting with a digit is a world: "2" gets buyWorld at 300 and SelectWorld,
            // "frog" gets buyChar at 100 and SelectChar.
            bool world = char.IsDigit(name[0]);
            if (world) { C<buyWorld>(buyBtn).amount = 300; C<SelectWorld>(select); }
            else { C<buyChar>(buyBtn).amount = 100; C<SelectChar>(select); }
            // world is a per-item local, so each lambda opens the popup matching its own item.
            B(buyBtn, () => (world ? worldGo : charGo).SetActive(true));
        }
        B("Btn_Close", shop, () => shop.SetActive(false));

        GameObject btnMute = U("Btn_Mute", settings);
        C<Btn_Mute>(btnMute);
        UIButtonMovement mute = C<UIButtonMovement>(btnMute);
        mute.onNoff = true;
        mute.inner = I("btn", btnMute).gameObject;
        mute.onSprite = S("sound_off");
        mute.offSprite = S("sound_on");
        foreach (string l in new[] { "English", "Korean" })
        {
            GameObject go = U("Btn_" + l, settings);
            U("btn", go);
            Btn_language bl = C<Btn_language>(go);
            bl.language = l;
            bl.myBM = btm;
        }
        surveyManager sv = C<surveyManager>(O("surveyManager"));
        sv.mySM = sm;
        B("Btn_Export", settings, () => sv.exportstring(0));
        B("Btn_Export2", settings, () => sv.exportstring(1));
        C<Btn_Exit>(B("Btn_Exit", settings, btm.ExitGame));
        // Btn_Menu lives on the pause panel and reloads "giant".
        B("Btn_Menu", pause, () => btm.FastReload("giant"));
        B("Btn_Close", settings, () => settings.SetActive(false));

        logoManager lm = C<logoManager>(O("LogoManager"));
        lm.logo = logo;
        lm.BGPanel = bgPanel;
        lm.loading = loading;

        gm.cam = cam;
        gm.cams = new List<Camera> { cam };
        gm.keys = keys;
        gm.mySM = sm;
        gm.endPanel = end;

        sm.themename = "chicken";
        sm.option = option;
        sm.myCamS = fp;
        sm.myGM = gm;
        sm.myHM = hm;
        sm.myIM = im;
        sm.water = ocean;
        sm.keys = keys;
        sm.CGP = cgp;
        sm.firework = firework;
        // Wheel returned the turntable, so its parent is the Wheel root.
        sm.turntable = wheelTable.transform.parent.gameObject;
        sm.FrameLimit = 2;
        sm.diffWaterSystem = true;
        sm.maxLife = 2;
        sm.earnedLife = 0.2f;
        sm.worldcharacter1 = new List<string> { "frog", "banana", "ghost", "mole", "robot", "rock", "octo" };
        sm.WorldScroll = worldPanels;
        // Tapping left or right runs these bindings; Program's left and right commands press arrow
        // keys instead.
        B(left, sm.Spacekey);
        B(right, sm.Jkey);
        // Next hides the result layer before showing the keys again.
        B(next, () => { cgp.SetActive(false); sm.ZZZShowKeys(); });
        B(again, () => { sm.ZZRetryButton(); btm.LoadScene("game"); });
        B(retry, () => btm.LoadScene("game"));
        // No hides the warp popup and brings back the key layer.
        B("Btn_No", sm.warpPopup, () => { sm.warpPopup.SetActive(false); keys.SetActive(true); });
        B(adBtn, () => { btm.watchAd(); sm.ADpanel.SetActive(false); });
        Panel_EndGame pe = C<Panel_EndGame>(cgp);
        pe.myIM = im;
        pe.mySM = sm;

        UIManager uim = C<UIManager>(O("UIManager"));
        uim.scoreText = score;
        uim.bestscoreText = best;
        uim.endPanel = end;
        uim.myBM = bm;

        btm.polaroid = polaroid;
        btm.closePicBtn = closePic;
        B(closePic, btm.closePolaroid);
        btm.storyMode = story;
        btm.scoreMode = arcade;
        btm.myLM = lm;
        btm.myGm = gm;
        btm.UI = ui;
        btm.mutebtn = muteBtn;
        btm.muteSprite = muteIcon;
        btm.mute = S("mute");
        btm.muted = S("muted");
        B(bm.banner_LOTTO, () => { btm.buyChar(); btm.lottoScene(); });

        B(back, mm.ShowWorld);
        mm.storyPanel = story;
        mm.ArcadePanel = arcade;
        mm.mainPanel = mainPanel;
        mm.gamePanel = gamePanel;
        mm.MainCam = cam;
        mm.PreviewCam = preview;
        mm.world1 = worldPanels[0];
        mm.world2 = worldPanels[1];
        mm.world3 = worldPanels[2];
        mm.UI = ui;
        mm.bestScoreText = bestText;
        mm.scoreLock = scoreLock;

        // These arrays come from the world loop, so index w in each is world w+1.
        im.worldBtn = worldBtns;
        im.worldBtnslider = sliders;
        im.worldBtnlock = locks;
        im.text = levels;
        im.BestScoreText = bestText;
        im.scoreLock = scoreLock;
        im.worldPanel = worldPanels;
    }
}
