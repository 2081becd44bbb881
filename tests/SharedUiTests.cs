/*
 * Checks the shared UI that gameController builds for each scene. This covers the UIRoot with one
 * persistent Hints object, the hint requester and purchase panels, the loading and prison-intro
 * panels, the game-over screen, GameFunctions, and the sizing done for the UI camera and
 * UI_Element anchors. A panel counts as hidden when its y is -5000 and shown when it is 0, so most
 * checks read Y after a click or a message. Menu and Level boot a scene, and an optional setup
 * action runs first so that saved prefs are in place when Hints starts.
 */
using Example;
using UnityEngine;
using Xunit;

public class SharedUiTests : GameTest
{
    /// <summary>
    /// Every button whose OnClick should go to Hints; a slash picks a button under a given parent.
    /// </summary>
    static readonly string[] HintButtons = { "Button-2Hints", "Button-5Hints", "Panel-Purchase/Button-Close", "Button-Hints",
        "HintRequester-Offset/Button-Yes", "HintRequester-Offset/Button-No", "Free-Hint/Button-HintsFB", "Free-Hint/Button-HintsTW" };

    /// <summary>
    /// Sends OnClick by message, the way the buttons would, so handlers are reached through each
    /// button's UIButtonMessage target.
    /// </summary>
    static void Click(string button) { Find(button).SendMessage("OnClick"); }

    [Fact]
    public void U1_gameController_creates_UIRoot_and_Hints_once_and_points_the_hint_buttons_at_Hints()
    {
        // Stores 3 hints before the scene starts, so Hints has to load them at start-up.
        Menu(() => PlayerPrefs.SetInt("h", 3));
        GameObject hints = Find("Hints");
        Assert.NotNull(Find("UIRoot"));
        Assert.Equal(-5000, Y("Panel-loading"));
        foreach (string b in HintButtons) Assert.Same(hints, Find<UIButtonMessage>(b).target);
        Assert.Equal(3, hints.GetComponent<Hints>().hints);
        // After a level load, the same Hints object must remain and no clone may appear, so the UI
        // is built only once across scenes.
        Find<gameController>("gameController").loadLevel(5);
        Player.Run(0.1f);
        Assert.Equal(5, Application.loadedLevel);
        Assert.Same(hints, Find("Hints"));
        Assert.Null(Find("Hints(Clone)"));
        Assert.False(Errors());
    }

    [Fact]
    public void U2_Hint_count_loads_on_start_and_on_showHideHelper_addHints_saves_updateHints_does_not()
    {
        Menu(() => PlayerPrefs.SetInt("h", 4));
        Hints h = Find<Hints>("Hints");
        Assert.Equal(4, h.hints);
        // addHints saves the new total (4 + 2 = 6) under "h", while updateHints(9) only changes
        // the in-memory count; showHideHelper then reloads 6 from prefs.
        h.addHints(2);
        Assert.Equal(6, PlayerPrefs.GetInt("h"));
        h.updateHints(9);
        Assert.Equal(6, PlayerPrefs.GetInt("h"));
        h.SendMessage("showHideHelper", true);
        Assert.Equal(6, h.hints);
    }

    [Fact]
    public void U3_Asking_for_a_hint_plays_a_video_then_shows_the_hint_and_waits_for_the_cooldown()
    {
        LevelScene s = Level();
        Hints h = Find<Hints>("Hints");
        h.addHints(3);
        // With 3 hints, a request plays a video, zooms the camera and starts the cooldown; the
        // video pays back the hint used, so both counts stay 3.
        h.helperClicked("old");
        Assert.True(s.Cam.ScalingCamera);
        Assert.Equal(3, h.hints); // the video earned the hint it used
        Assert.Equal(3, PlayerPrefs.GetInt("h"));
        Assert.False(CytarenSdk.IsCoolingDownOver());
        s.Cam.ScalingCamera = false;
        // During the cooldown a second request neither zooms nor plays a video, and the single
        // "Ads: video played" line confirms this.
        h.helperClicked("old");
        Assert.False(s.Cam.ScalingCamera);
        Assert.Single(Player.Log.FindAll(l => l.Contains("Ads: video played")));

        // The cooldown is cleared and the next video made skipped, showing that a skipped video
        // gives neither zoom nor hint.
        CytarenSdk.SetLastWatchTime(-1);
        Player.AdResult = UnityEngine.Advertisements.ShowResult.Skipped;
        h.helperClicked("new");
        Assert.False(s.Cam.ScalingCamera);
        Assert.Equal(3, h.hints); // a skipped video gives no hint
    }

    [Fact]
    public void U4_Buying_hints_goes_to_the_store_unpaid_adds_nothing_paid_adds_2_or_5()
    {
        Menu();
        Hints h = Find<Hints>("Hints");
        h.showHidePurchase(true);
        // A buy click hides the purchase panel at once; with the store unpaid, the SDK logs an
        // error and the count stays 0.
        Click("Button-2Hints");
        Assert.Equal(-5000, Y("Panel-Purchase"));
        Player.Run(0.1f);
        Assert.Contains("OnPurchaseError", Find<CytarenSdk>("CytarenSdk").logInfo);
        Assert.Equal(0, h.hints);

        // Once paid, 5Hints adds 5, saves it and opens the requester; a further 2Hints purchase
        // raises the saved total to 7.
        com.example.sochounitysdk.CytarenUnityActivity.Paid = true;
        Click("Button-5Hints");
        Player.Run(0.1f);
        Assert.Equal(5, h.hints);
        Assert.Equal(5, PlayerPrefs.GetInt("h"));
        Assert.Equal(0, Y("Panel-HintsRequester"));
        Click("Button-2Hints");
        Player.Run(0.1f);
        Assert.Equal(7, PlayerPrefs.GetInt("h"));
    }

    [Fact]
    public void U5_Requester_and_purchase_panels_show_hide_and_switch_gestures()
    {
        LevelScene s = Level();
        Hints h = Find<Hints>("Hints");
        // Three hints give the plural wording, and gestures are off while the requester is shown.
        h.updateHints(3);
        h.showHintsRequester();
        Assert.Equal(0, Y("Panel-HintsRequester"));
        Assert.Equal("You have 3 hints\nDo you\nwant to use one now?", Find<UILabel>("Label-HintsRequester").text);
        Assert.False(s.Gestures.activeSelf);
        Click("HintRequester-Offset/Button-No");
        Assert.Equal(-5000, Y("Panel-HintsRequester"));
        Assert.True(s.Gestures.activeSelf);

        // One hint gives the singular wording; Yes spends it (1 to 0 in prefs), zooms, hides the
        // panel and turns gestures back on.
        h.updateHints(1);
        h.showHintsRequester();
        Assert.Equal("You have one hint\nDo you\nwant to use it now?", Find<UILabel>("Label-HintsRequester").text);
        Click("HintRequester-Offset/Button-Yes");
        Assert.Equal(0, PlayerPrefs.GetInt("h"));
        Assert.True(s.Cam.ScalingCamera);
        Assert.Equal(-5000, Y("Panel-HintsRequester"));
        Assert.True(s.Gestures.activeSelf);

        // Each free-hint button and the close button must hide the purchase panel and restore
        // gestures.
        foreach (string close in new[] { "Free-Hint/Button-HintsFB", "Free-Hint/Button-HintsTW", "Panel-Purchase/Button-Close" })
        {
            h.showHidePurchase(true);
            Assert.Equal(0, Y("Panel-Purchase"));
            Assert.False(s.Gestures.activeSelf);
            Click(close);
            Assert.Equal(-5000, Y("Panel-Purchase"));
            Assert.True(s.Gestures.activeSelf);
        }
        h.showHintsRequester();
        h.hintsClose();
        Assert.Equal(-5000, Y("Panel-HintsRequester"));
    }

    [Fact]
    public void U6_Prison_intro_gives_one_free_hint_once_and_grows_then_goes_away()
    {
        Menu();
        Hints h = Find<Hints>("Hints");
        Transform panel = Find("Panel-PrisonIntro").transform;
        // The first intro grants one hint and sets "ghf". The panel appears at y 0 scaled to 0.1
        // and reaches full size within about a second.
        h.SendMessage("prisonIntro");
        Assert.Equal(1, PlayerPrefs.GetInt("h"));
        Assert.True(PlayerPrefs.HasKey("ghf"));
        Assert.Equal(0, panel.localPosition.y);
        Near(new Vector3(0.1f, 0.1f, 1), panel.localScale);
        Player.Run(1.1f);
        Near(Vector3.one, panel.localScale);
        // With "ghf" set, a second intro leaves the count at 1. The panel can be dismissed through
        // Hints or through its own Prisonintro component.
        h.prisonIntro();
        Assert.Equal(1, h.hints);
        h.SendMessage("exitPrisonIntro");
        Assert.Equal(-5000, panel.localPosition.y);
        h.prisonIntro();
        panel.GetComponent<Prisonintro>().exitPrisonIntro();
        Assert.Equal(-5000, panel.localPosition.y);
    }

    [Fact]
    public void U7_Loading_puts_the_panel_on_screen_and_slides_it_away()
    {
        Menu();
        // The loading panel starts at 0, is below -500 after one second, and rests at -1000 after
        // about two.
        Find("Hints").SendMessage("loading", 3);
        Assert.Equal(0, Y("Panel-loading"));
        Player.Run(1);
        Assert.True(Y("Panel-loading") < -500);
        Player.Run(1.1f);
        Assert.Equal(-1000, Y("Panel-loading"), 2);
    }

    [Fact]
    public void U8_HintsAndPurchaseHandler_forwards_actions_to_Hints_while_it_exists()
    {
        Menu();
        Find<Hints>("Hints").showHintsRequester();
        GameObject root = Find("UIRoot");
        // The handler on UIRoot forwards messages to Hints; once Hints is destroyed, hintsClose
        // must do nothing and log no error, so the requester stays at 0.
        root.SendMessage("hintsRequesterNo");
        Assert.Equal(-5000, Y("Panel-HintsRequester"));
        Find<Hints>("Hints").showHintsRequester();
        Object.Destroy(Find("Hints"));
        Player.Frame();
        root.GetComponent<HintsAndPurchaseHandler>().hintsClose();
        Assert.Equal(0, Y("Panel-HintsRequester"));
        Assert.False(Errors());
    }

    [Fact]
    public void U9_GameOver_screen_main_menu_rate_and_other_games()
    {
        Level();
        // Builds a game-over panel by hand, with a hidden screen and two other-game ids; the rate
        // and game buttons open store pages built from these ids.
        GameOver over = MainMenu.Make("Panel-GameOver").AddComponent<GameOver>();
        over.gameOverScreen = LevelScene.Off(MainMenu.Make("Screen", over.transform));
        over.otherGamesAndroid_Id = new[] { "com.other.one", "com.other.two" };
        Find("Panel-GameOver").SendMessage("showGameOverScreen");
        Assert.True(over.gameOverScreen.activeSelf);
        over.rateButtonPressed();
        Assert.Equal("market://details?id=com.escape.rooms", Player.LastUrl);
        over.game1ButtonPressed();
        Assert.Equal("market://details?id=com.other.one", Player.LastUrl);
        over.game2ButtonPressed();
        Assert.Equal("market://details?id=com.other.two", Player.LastUrl);
        // The main-menu button hides the screen, and the level named "main" is loaded by the next
        // frame.
        over.mainMenuButtonPressed();
        Assert.False(over.gameOverScreen.activeSelf);
        Player.Frame();
        Assert.Equal("main", Application.loadedLevelName);
    }

    [Fact]
    public void U10_GameFunctions_keeps_itself_rates_resets_prefs_and_fills_prices()
    {
        Menu();
        GameFunctions f = Find<GameFunctions>("GameFunctions");
        // GameFunctions must survive loading level 4 as the same object.
        Assert.Equal("com.escape.rooms", f.androidID);
        Application.LoadLevel(4);
        Player.Frame();
        Assert.Same(f, Find<GameFunctions>("GameFunctions"));
        f.rateButtonPressed();
        Assert.Equal("market://details?id=com.escape.rooms", Player.LastUrl);

        // resetPlayerPrefs keeps the hint count, "boot" and "NotifyGift", but removes "Level" and
        // "socialPostCount".
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("h", 5); PlayerPrefs.SetInt("boot", 1); PlayerPrefs.SetInt("NotifyGift", 0);
        PlayerPrefs.SetInt("Level", 9); PlayerPrefs.SetInt("socialPostCount", -3);
        f.resetPlayerPrefs();
        Assert.Equal(5, PlayerPrefs.GetInt("h"));
        Assert.Equal(1, PlayerPrefs.GetInt("boot"));
        Assert.True(PlayerPrefs.HasKey("NotifyGift"));
        Assert.False(PlayerPrefs.HasKey("Level"));
        Assert.False(PlayerPrefs.HasKey("socialPostCount"));

        // Each non-breaking space in the prices is expected to become one plain space; the finally
        // block restores both static prices for later tests.
        GameFunctions.price2Hints = "0,99\u00a0€";
        GameFunctions.price5Hints = "1,99\u00a0\u00a0€";
        try
        {
            f.setPriceLabels();
            Assert.Equal("0,99 €", Find<UILabel>("Panel-Purchase/Button-2Hints/Price/Label-Price").text);
            Assert.Equal("1,99  €", Find<UILabel>("Panel-Purchase/Button-5Hints/Price/Label-Price").text);
            // With the 5Hints button destroyed, setPriceLabels must skip its label instead of
            // throwing.
            Object.Destroy(Find("Button-5Hints"));
            Player.Frame();
            f.setPriceLabels(); // a missing label is skipped
        }
        finally { GameFunctions.price2Hints = GameFunctions.price5Hints = "GET IT"; }
    }

    [Fact]
    public void U11_CameraScale_sizes_the_UI_and_UI_Element_anchors_with_padding()
    {
        // Each row holds screen width, screen height, expected orthographic size, and expected
        // MyScreen width and height. MyScreen keeps the screen's aspect ratio, and its height is
        // twice the size: 2048x1536 gives 384 and 1024x768, and 800x480 gives 300 and 1000x600.
        int[,] screens = { { 960, 640, 320, 960, 640 }, { 2048, 1536, 384, 1024, 768 }, { 800, 480, 300, 1000, 600 } };
        for (int i = 0; i < 3; i++)
        {
            Player.Reset();
            Player.ScreenWidth = screens[i, 0];
            Player.ScreenHeight = screens[i, 1];
            Camera cam = MainMenu.UICamera();
            Player.Frame();
            Assert.Equal(screens[i, 2], cam.orthographicSize);
            Assert.Equal(screens[i, 2], GUISettings.OrfoSize);
            Near(new Vector2(screens[i, 3], screens[i, 4]), GUISettings.MyScreen, 0.01f);
        }
        Player.Reset();
        MainMenu.UICamera();
        // Each element starts at (7, 7), and an anchored axis moves to an edge while the other
        // axis keeps 7. The left and right insets differ by 2 (padding 4 vs 2), as do the bottom
        // and top insets (padding 3 vs 1).
        var expected = new System.Collections.Generic.Dictionary<UI_Element._Anchor, Vector2> {
            { UI_Element._Anchor._Top, new Vector2(7, 309) }, { UI_Element._Anchor._Top_Right, new Vector2(458, 309) },
            { UI_Element._Anchor._Right, new Vector2(458, 7) }, { UI_Element._Anchor._Bottom_Right, new Vector2(458, -307) },
            { UI_Element._Anchor._Bottom, new Vector2(7, -307) }, { UI_Element._Anchor._Bottom_Left, new Vector2(-456, -307) },
            { UI_Element._Anchor._Left, new Vector2(-456, 7) }, { UI_Element._Anchor._Top_Left, new Vector2(-456, 309) },
            { UI_Element._Anchor._Center, new Vector2(7, 7) } };
        var elements = new System.Collections.Generic.Dictionary<UI_Element._Anchor, UI_Element>();
        foreach (var anchor in expected.Keys)
        {
            UI_Element e = MainMenu.Make("Element", null, 7, 7).AddComponent<UI_Element>();
            e.transform.localScale = new Vector3(4, 1, 2);
            e.Anchor = anchor;
            e.Padding = new UI_Element._Padding { Top = 1, Right = 2, Bottom = 3, Left = 4 };
            elements[anchor] = e;
        }
        // An OnFBX element is offset by half its Size: (-426, 294) is -480 + 4 + 50 and 320 - 1 -
        // 25 on the 960 by 640 default screen.
        UI_Element fbx = MainMenu.Make("Fbx").AddComponent<UI_Element>();
        fbx.OnFBX = true;
        fbx.Size = new Vector2(100, 50);
        fbx.Anchor = UI_Element._Anchor._Top_Left;
        fbx.Padding = new UI_Element._Padding { Top = 1, Left = 4 };
        Player.Frame();
        foreach (var pair in expected) Near(pair.Value, elements[pair.Key].transform.localPosition);
        Near(new Vector3(-426, 294, 0), fbx.transform.localPosition);
    }
}
