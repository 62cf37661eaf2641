using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 8-13 through the example's scenes: banners, the lucky wheel, shop and hearts, settings, screenshot, statistics.
public class ExtrasTests
{
    static GameObject Go(string path) { return GameObject.Find(path); }
    static T Get<T>(string path) { return Go(path).GetComponent<T>(); }
    static bool On(string path) { return Go(path) != null; }
    static string Txt(string path) { return Get<Text>(path).text; }
    static void Until(Func<bool> done, int frames = 200) { for (int i = 0; i < frames && !done(); i++) Host.Step(); }
    static string Restart(Action<string> save) { string d = Game.Start(); save(d); Game.Start(d); return d; }

    // A wrong key, then frames until the game-over panel shows.
    static StageMaker Lose(StageMaker sm)
    {
        Game.Key(sm.BoolSheet[0] ? KeyCode.RightArrow : KeyCode.LeftArrow);
        Until(() => On("UI/Panel_GameOver"));
        Assert.Equal("end", MainMenuVariables.MenuState);
        return sm;
    }

    [Fact]
    public void Job8_GameOverSlidesTheAdBannerInAndItsReleaseOpensTheWheel()
    {
        Game.Start();
        Lose(Game.EnterStage(1, 0));
        BannerManager bm = Get<BannerManager>("BannerManager");
        Assert.Equal(1, bm.BannerState);
        Assert.True(On("UI/Panel_banner/banner_AD") && On("UI/Panel_banner/banner_line"));
        Assert.False(bm.banner_LOTTO.activeSelf || bm.banner_REVIEW.activeSelf || bm.banner_INAPP_CHAR.activeSelf);
        Assert.False(On("UI/Panel_banner/banner_AD/cover"));
        RectTransform ad = bm.banner_AD.GetComponent<RectTransform>(), line = bm.banner_line.GetComponent<RectTransform>();
        Assert.Equal(-600f, ad.anchoredPosition.x);
        Host.Wait(1.5f);
        Assert.InRange(ad.anchoredPosition.x, -60f, -0.001f);
        Assert.InRange(line.sizeDelta.y, 90f, 99.999f);

        ADBtn btn = bm.banner_AD.GetComponent<ADBtn>();
        btn.OnPointerDown(null);
        Assert.Equal(new Vector2(15, -15), (Vector2)btn.btn.GetComponent<RectTransform>().anchoredPosition);
        Assert.True(Scenes.Tap("banner_AD"));
        Assert.Equal(Vector2.zero, (Vector2)btn.btn.GetComponent<RectTransform>().anchoredPosition);
        Assert.False(bm.Panel_banner.activeSelf || bm.banner_AD.activeSelf || bm.banner_line.activeSelf);
        Rigidbody table = Get<Rigidbody>("Wheel/turntable");
        Assert.True(table.angularVelocity.y < 0);
        Host.Wait(1);
        Assert.False(On("Wheel"));
        Assert.True(UserInformation.money > 0);
        Assert.Equal(UserInformation.money, (int)PPSerialization.Load("money"));
        Game.NoExceptions();
    }

    [Fact]
    public void Job9_TheLottoBannerBuysASpinAndTheWheelPaysItsSegmentsPrize()
    {
        Restart(d => PPSerialization.Save("money", 150));
        Lose(Game.EnterStage(1, 0));
        BannerManager bm = Get<BannerManager>("BannerManager");
        Assert.Equal(3, bm.BannerState);
        Assert.True(bm.banner_AD.activeSelf && bm.banner_LOTTO.activeSelf);
        Assert.False(On("UI/Panel_banner/banner_LOTTO/cover"));
        Host.Wait(3);
        Assert.InRange(bm.banner_AD.GetComponent<RectTransform>().anchoredPosition.x, -178f, -173.001f);
        Assert.InRange(bm.banner_LOTTO.GetComponent<RectTransform>().anchoredPosition.x, 172f, 176.999f);
        Game.Tap("banner_LOTTO");
        Assert.Equal(50, (int)PPSerialization.Load("money"));
        Until(() => Host.Scene == "giant 1", 120);
        Assert.Equal("giant 1", Host.Scene);
        Animator needle = Get<Animator>("Wheel/needle");
        Host.Wait(1);
        Assert.False(On("Wheel"));
        Assert.Contains("action", needle.triggers);
        string item = Host.Log.Single(l => l.StartsWith("ITEM NUMBER "));
        int prize = new[] { 80, 10, 70, 20, 60, 30, 50, 40 }[int.Parse(item.Substring(12))];
        Assert.Equal(50 + prize, UserInformation.money);
        Assert.Equal(50 + prize, (int)PPSerialization.Load("money"));
        Assert.Equal("play", MainMenuVariables.MenuState);
        Game.Tap("Canvas/Btn_Back");
        Assert.Equal("giant", Host.Scene);
        Game.NoExceptions();
    }

    [Fact]
    public void Job10_ShopPopupsBuyAWorldAndACharacterAndHeartsRefill()
    {
        string data = Restart(d => { PPSerialization.Save("money", 500); PPSerialization.Save("hearts", 3f); });
        Assert.Equal("3/10", Txt("Hearts"));
        Assert.Equal("+5", Txt("HeartPlus"));
        Game.Tap("Btn_HeartAd");
        Assert.Equal("8/10", Txt("Hearts"));
        Assert.Equal(8f, (float)PPSerialization.Load("hearts"));
        Game.Tap("Btn_Shop");
        Game.Tap("Canvas/Panel_Shop/1/buy");
        Assert.Equal("1", Txt("Canvas/Popup_BuyWorld/Name"));
        Assert.Equal("300", Txt("Canvas/Popup_BuyWorld/Amount"));
        Game.Tap("Canvas/Popup_BuyWorld/Btn_Yes");
        Assert.False(On("Canvas/Popup_BuyWorld"));
        Assert.Equal(200, (int)PPSerialization.Load("money"));
        Assert.Equal(1, (int)PPSerialization.Load("worldProgress"));
        Until(() => Host.Scene == "giant" && !On("Canvas/Panel_Shop"), 120);
        Game.Start(data);
        Game.Tap("Btn_Shop");
        Game.Tap("Canvas/Panel_Shop/2/select");
        Assert.Equal(2, (int)PPSerialization.Load("nowWorld"));
        Game.Tap("Canvas/Panel_Shop/frog/buy");
        Assert.Equal("frog", Txt("Canvas/Popup_BuyChar/Name"));
        Assert.Equal("100", Txt("Canvas/Popup_BuyChar/Amount"));
        Game.Tap("Canvas/Popup_BuyChar/Btn_Yes");
        Assert.Equal(100, (int)PPSerialization.Load("money"));
        Assert.Equal("frog", (string)PPSerialization.Load("nowCharacter"));
        Assert.Equal(new[] { "GIRAFFE", "frog" }, (System.Collections.Generic.List<string>)PPSerialization.Load("character"));
        Until(() => Host.Scene == "giant" && !On("Canvas/Panel_Shop"), 120);
        Assert.Equal(100, UserInformation.money);
        Assert.Equal("frog", UserInformation.nowCharacter);
        Game.Tap("Btn_HeartFull");
        Assert.Equal("10/10", Txt("Hearts"));
        Game.Start(data);
        Game.Tap("Btn_Story");
        Assert.True(On("Canvas/Panel_Story/world2") && !On("Canvas/Panel_Story/world2/lock"));
        Assert.True(On("Canvas/Panel_Story/world3/lock"));
        Game.NoExceptions();
    }

    [Fact]
    public void Job11_SettingsMuteLanguagePauseReloadHomeAndExit()
    {
        string data = Game.Start();
        Game.Tap("mute");
        Assert.True((bool)PPSerialization.Load("mute"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("muted", Get<Image>("Canvas/Panel_Main/mute/icon").sprite.name);
        Game.Start(data);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0.7f, Get<Image>("Canvas/Panel_Main/mute").color.r, 3);
        Game.Tap("Btn_Settings");
        Assert.Equal("sound_off", Get<Image>("Canvas/Panel_Settings/Btn_Mute/btn").sprite.name);
        Game.Tap("Btn_Mute");
        Assert.False((bool)PPSerialization.Load("mute"));
        Assert.Equal("sound_on", Get<Image>("Canvas/Panel_Settings/Btn_Mute/btn").sprite.name);
        Game.Tap("Btn_Korean");
        Assert.Equal("Korean", (string)PPSerialization.Load("language"));
        Until(() => On("Canvas/Panel_Main/Title/Korean"), 120);
        Assert.Equal("계단 오르기", Txt("Canvas/Panel_Main/Title/Korean"));
        Assert.False(On("Canvas/Panel_Main/Title/English"));
        Assert.Equal(1f, AudioListener.volume);

        StageMaker sm = Game.EnterStage(1, 0);
        Game.Step(sm);
        Game.Tap("Btn_Pause");
        Host.Wait(0.1f);
        Assert.True(On("UI/Panel_Pause"));
        float played = surveyManager.playTime;
        Host.Wait(2);
        Assert.InRange(surveyManager.playTime - played, 0f, 1e-5f);
        Game.Tap("UI/Panel_Pause/Btn_Restart");
        Host.Wait(0.5f);
        Assert.False(On("UI/Panel_Pause"));
        Assert.InRange(surveyManager.playTime - played, 0.4f, 0.6f);
        Lose(sm);
        Game.Tap("UI/Panel_GameOver/Btn_Home");
        Assert.Equal("menu", MainMenuVariables.MenuState);
        Assert.False(On("UI/Panel_GameOver"));
        Host.Step();

        Game.Tap("Btn_Pause");
        Host.Wait(0.1f);
        Assert.True(Time.timeScale < 1e-6f);
        Game.Tap("UI/Panel_Pause/Btn_Menu");
        Host.Step();
        Assert.False(On("UI/Panel_Pause"));
        Assert.Equal(1f, Time.timeScale);
        Game.Tap("Btn_Settings");
        Game.Tap("Btn_Exit");
        Assert.True(Host.QuitRequested);
        Assert.Contains("exit game", Host.Log);
        Game.NoExceptions();
    }

    [Fact]
    public void Job12_ThePhotoIsSavedAsAPngSharedAndClosed()
    {
        string data = Game.Start();
        StageMaker sm = Game.EnterStage(1, 0);
        for (int i = 0; i < 200 && !On("UI/CGP"); i++) if (MainMenuVariables.MenuState == "play") Game.Step(sm); else Host.Step();
        Game.Tap("Btn_Photo");
        Host.Step();
        SaveScreenshot shot = Get<SaveScreenshot>("ScreenShotManager");
        Assert.Same(shot.newTexture, shot.PolaroidSprite.GetComponent<Image>().sprite.texture);
        Assert.Equal(64, shot.newTexture.width);
        Game.Tap("Btn_Share");
        Assert.True(On("UI/Polaroid") && On("UI/ClosePic"));
        byte[] png = File.ReadAllBytes(Path.Combine(data, "screenshot.png"));
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8).ToArray());
        Assert.Equal(new byte[] { 0, 0, 0, 64, 0, 0, 0, 64 }, png.Skip(16).Take(8).ToArray());
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("startActivity"));
        Host.Wait(1.1f);
        string share = Host.Log.Single(l => l.StartsWith("startActivity"));
        Assert.Contains("type=image/png", share);
        Assert.Contains("file://" + data + "/screenshot.png", share);
        Game.Tap("ClosePic");
        Assert.False(On("UI/Polaroid") || On("UI/ClosePic"));
        Game.NoExceptions();
    }

    [Fact]
    public void SmashingAnObstaclePlaysItsSpeakersActionSound()
    {
        Game.Start();
        StageMaker sm = Game.EnterStage(1, 0);
        GameObject obstacle = sm.obstacleList[0];
        AudioSource speaker = obstacle.transform.GetChild(0).GetComponent<AudioSource>();
        while (!sm.BoolSheet[0]) Game.Step(sm);
        Assert.Empty(speaker.played);
        Game.Step(sm);
        Assert.Equal(new[] { "action" }, speaker.played.Select(p => p.Key.name));
        Game.NoExceptions();
    }

    [Fact]
    public void Job13_PlayTimeAdTimerPauseAndReturnAndTheExports()
    {
        Restart(d => { PPSerialization.Save("AdTimer", 139.5f); PPSerialization.Save("scoreModeOpened", true); });
        Assert.Equal(2, surveyManager.TimesOpened);
        StageMaker sm = Game.EnterStage(1, 0);
        Host.Wait(1);
        Assert.InRange(surveyManager.playTime, 0.9f, 1.1f);
        Assert.InRange(surveyManager.AdTimer, 140.4f, 140.6f);
        Game.Key(sm.BoolSheet[0] ? KeyCode.RightArrow : KeyCode.LeftArrow);
        Until(() => On("UI/Panel_AD"), 30);
        Assert.Equal(0f, surveyManager.AdTimer);
        Assert.Equal(0f, (float)PPSerialization.Load("AdTimer"));
        Assert.Equal(1, PPSerialization.intLoad("AdCount2"));
        Assert.Equal("AD", (string)PPSerialization.Load("LastState2"));
        Game.Tap("Btn_Ad");
        Assert.False(On("UI/Panel_AD"));
        Assert.True(MainMenuVariables.AdWatched);
        Assert.Equal(100, (int)PPSerialization.Load("money"));
        Host.Wait(1);
        float played = surveyManager.playTime;
        Assert.Equal(played, (float)PPSerialization.Load("playTime2"));
        Assert.Equal(1, PPSerialization.intLoad("playone0"));

        Host.SendToAll("OnApplicationPause", true);
        Assert.True((bool)PPSerialization.Load("isPaused"));
        DateTime now = DateTime.Now;
        Assert.InRange((float)PPSerialization.Load("exitTime"), (float)now.TimeOfDay.TotalSeconds - 2, (float)now.TimeOfDay.TotalSeconds + 1);
        Host.SendToAll("OnApplicationFocus", true);
        Assert.False((bool)PPSerialization.Load("isPaused"));
        Assert.Equal(2, surveyManager.TimesOpened);

        Game.Tap("UI/Panel_GameOver/Btn_Home");
        Game.Tap("Btn_Settings");
        Game.Tap("Btn_Export2");
        string[] stats = UniPasteBoard.Clipboard.Split(',');
        Assert.Equal(new[] { "*", "playTime", "0", "0", Mathf.RoundToInt(played).ToString() }, stats.Take(5));
        Assert.Equal(PPSerialization.intLoad("TimesOpened") + 2, Array.IndexOf(stats, "LastState") - Array.IndexOf(stats, "AdCount"));
        Game.Tap("Btn_Export");
        string[] stages = UniPasteBoard.Clipboard.Split(',');
        Assert.Equal(new[] { "*", "star", "0" }, stages.Take(3));
        Assert.Equal("1", stages[Array.IndexOf(stages, "playone") + 1]);
        Assert.Equal(1 + 6 * 301 + 5, stages.Length);

        Game.Tap("Btn_Close");                                // an endless game after that export, then again
        Game.Tap("Btn_Score");
        Game.Tap("arcade");
        Host.Wait(3);
        sm = Game.Stage;
        Game.Tap("Btn_Start");
        for (int i = 0; i < 3; i++) Game.Step(sm);
        Lose(sm);
        Assert.Equal(3, PPSerialization.intLoad("InfScore0"));
        Game.Tap("UI/Panel_GameOver/Btn_Home");
        Game.Tap("Btn_Settings");
        Game.Tap("Btn_Export");
        stages = UniPasteBoard.Clipboard.Split(',');
        Assert.Equal(new[] { "3", "0" }, stages.Skip(Array.IndexOf(stages, "InfScore") + 1).Take(2));
        Game.NoExceptions();
    }

    // Rules: BannerManager's states. CheckBanners over money (the 100-coin line), the ad record, NoAds, bought and
    // goldChance, where an ad record makes the state a coin toss; then ReplaceBanners over the states it revisits.
    [Fact]
    public void BannerStatesFollowMoneyTheAdRecordNoAdsAndPurchases()
    {
        Game.Start();
        BannerManager bm = Get<BannerManager>("BannerManager");
        bm.Panel_banner.SetActive(true);
        GameObject[] all = { bm.banner_AD, bm.banner_LOTTO, bm.banner_INAPP_CHAR, bm.banner_INAPP_GOLD, bm.banner_REVIEW };
        string[] shown = { "", "0", "1", "01", "2", "3", "4", "04", "41" };
        void Check(int money, bool ad, bool noAds, bool bought, bool chance, int state = -1)
        {
            bm.disableAll();
            UserInformation.money = money;
            MainMenuVariables.AdWatched = ad;
            bm.NoAds = noAds; bm.bought = bought; bm.goldChance = chance; bm.buybuybuy = false;
            if (state < 0) bm.CheckBanners(); else { bm.BannerState = state; bm.ReplaceBanners(); }
            for (int i = 0; i < all.Length; i++) Assert.Equal(shown[bm.BannerState].Contains(i.ToString()), all[i].activeSelf);
            Assert.Equal(bm.BannerState > 0, bm.banner_line.activeSelf);
        }
        var rules = new (int money, bool ad, bool noAds, bool bought, bool chance, int[] states)[]
        {
            (99, false, false, false, false, new[] { 1 }), (99, true, false, false, false, new[] { 0, 4 }),
            (99, false, true, false, false, new[] { 4 }), (99, false, true, false, true, new[] { 5 }),
            (99, true, false, false, true, new[] { 0, 5 }), (100, false, false, false, false, new[] { 3 }),
            (100, true, false, false, false, new[] { 2, 4 }), (100, false, true, false, false, new[] { 2 }),
            (99, false, true, true, false, new[] { 6 }), (99, false, false, true, false, new[] { 7 }),
            (99, true, false, true, false, new[] { 6 }), (100, true, true, true, false, new[] { 8 }),
            (100, false, false, true, false, new[] { 8 }),
        };
        foreach (var r in rules)
        {
            var seen = new System.Collections.Generic.SortedSet<int>();
            for (int k = 0; k < 12; k++)
            {
                Check(r.money, r.ad, r.noAds, r.bought, r.chance);
                seen.Add(bm.BannerState);
            }
            Assert.True(seen.SequenceEqual(r.states), r + " gave " + string.Join(",", seen));
        }
        var replaced = new (int state, int money, bool noAds, int after)[]
        {
            (1, 150, false, 3), (3, 0, false, 1), (5, 100, false, 3), (5, 100, true, 2), (5, 99, false, 5),
            (7, 100, false, 8), (7, 99, false, 7), (6, 150, false, 6), (2, 73, false, 2),
        };
        foreach (var r in replaced)
        {
            bm.Panel_banner.SetActive(false);
            Check(r.money, true, r.noAds, false, false, r.state);
            Assert.True(bm.Panel_banner.activeSelf);
            Assert.Equal(r.after, bm.BannerState);
        }
        Assert.Equal("27 coins", Txt("UI/Panel_banner/banner_LOTTO/Text"));
        Assert.True(On("UI/Panel_banner/banner_LOTTO/cover"));
        Check(0, true, false, false, false, 1);
        Assert.Equal("AD Watched", Txt("UI/Panel_banner/banner_AD/Text"));
        Assert.True(On("UI/Panel_banner/banner_AD/cover"));
        Game.NoExceptions();
    }

    [Fact]
    public void HeartsAreCappedAtTheMaximumOnLoadAndOnAnAdRefillAndAStageClearAddsOne()
    {
        foreach (var (saved, shown, refilled) in new[] { (12f, "10/10", 10f), (8f, "8/10", 10f), (5f, "5/10", 10f) })
        {
            Restart(d => PPSerialization.Save("hearts", saved));
            Assert.Equal(shown, Txt("Hearts"));
            Game.Tap("Btn_HeartAd");
            Assert.Equal(refilled, (float)PPSerialization.Load("hearts"));
            Assert.Equal(refilled + "/10", Txt("Hearts"));
        }
        foreach (var (saved, cleared) in new[] { (0f, 1f), (9.5f, 10f) })
        {
            Restart(d => PPSerialization.Save("hearts", saved));
            StageMaker sm = Game.EnterStage(1, 0);
            Game.Clear(sm);
            Assert.Equal(cleared, (float)PPSerialization.Load("hearts"));
        }
        Game.NoExceptions();
    }

    [Fact]
    public void TheAdPanelWaitsForMoreThan140SecondsOfPlayAndOnlyALongAbsenceCountsAnOpening()
    {
        Restart(d => PPSerialization.Save("AdTimer", 138f));
        StageMaker sm = Game.EnterStage(1, 0);
        Host.Wait(1.5f);
        Lose(sm);
        Host.Wait(1.5f);
        Assert.False(On("UI/Panel_AD"));
        Assert.Equal(0, PPSerialization.intLoad("AdCount2"));
        Assert.Equal("Fail0-0", (string)PPSerialization.Load("LastState2"));
        float timer = surveyManager.AdTimer;
        Assert.InRange(timer, 139.5f, 139.99f);
        Host.Wait(2);
        Assert.Equal(timer, surveyManager.AdTimer);
        Assert.Equal(timer, (float)PPSerialization.Load("AdTimer"));

        int opened = surveyManager.TimesOpened;
        Host.SendToAll("OnApplicationPause", true);
        surveyManager.exitTime -= 600; // ten minutes away: the clock can't be moved, so the leaving time is moved back
        Host.SendToAll("OnApplicationPause", false);          // a device resumes before it gives the focus back
        Host.SendToAll("OnApplicationFocus", true);
        Assert.Equal(opened + 1, surveyManager.TimesOpened);
        Assert.Equal(opened + 1, PPSerialization.intLoad("TimesOpened"));
        Assert.Equal(0f, surveyManager.playTime);              // the new opening's play time starts afresh
        Host.SendToAll("OnApplicationFocus", true);
        Assert.Equal(opened + 1, surveyManager.TimesOpened);
        Game.NoExceptions();
    }
}
