/*
 * Drives the main menu through taps, sent messages and PlayerPrefs written before the menu starts,
 * then checks which scene loads and which panels, buttons and lock sprites show. Each test
 * rebuilds the menu with Menu, passing an optional action that writes saved progress, so that
 * progress decides what opens. AssertOpen and AssertLocked define an unlocked and a locked grid
 * button, and both the normal and the horror grid tests use them.
 */
using System;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void M1_Play_loads_level_1_on_first_play()
    {
        // The key "h" is written before the menu starts, and the count is then zeroed, so the
        // later assertion only passes if Play reads the count back from PlayerPrefs.
        StartGame game = Menu(() => PlayerPrefs.SetInt("h", 2));
        Hints hints = Find<Hints>("Hints");
        hints.hints = 0;
        Tap(UI, "PlayButton");
        Assert.False(game.MainMenu.activeSelf);
        Assert.True(game.Loadingplane.gameObject.activeSelf);
        // Play on a fresh save loads scene index 1, and the same tap must log the interstitial
        // line.
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Logged("Cytaren: interstitial shown"));
        Assert.Equal(2, hints.hints); // showHideHelper(true) reloaded the count
        Assert.False(Errors());
    }

    [Fact]
    public void Play_resumes_the_saved_level_clamped_or_the_started_prison()
    {
        // Each case rebuilds the menu with its own prefs, presses Play directly and runs one frame
        // so the load happens before the name is read.
        Action<Action, string> play = (prefs, level) => { Menu(prefs).PlayButtonEvent(); Player.Frame(); Assert.Equal(level, Application.loadedLevelName); };
        // Saved level 7 resumes "Level_06", 40 is clamped to "Level_19" and 0 to "Level_01", so
        // these cases keep the resumed level between 1 and 19.
        play(() => PlayerPrefs.SetInt("Level", 7), "Level_06");
        play(() => PlayerPrefs.SetInt("Level", 40), "Level_19");
        play(() => PlayerPrefs.SetInt("Level", 0), "Level_01");
        // Either PrisonIsNotNew or the Prison key sends Play to the prison, even when a normal
        // level is saved.
        play(() => { PlayerPrefs.SetInt("Level", 7); PlayerPrefs.SetInt("PrisonIsNotNew", 1); }, "Prison");
        play(() => PlayerPrefs.SetInt("Prison", 1), "Prison");
    }

    [Fact]
    public void M2_Theme_select_opens_horror_from_level_14()
    {
        // Level 14 is the lowest saved level here that shows the active horror button; 13 shows
        // the inactive one.
        StartGame game = Menu(() => PlayerPrefs.SetInt("Level", 14));
        Tap(UI, "SelectLevelButton");
        Assert.True(game.ThemeSelectMenu.activeSelf);
        Assert.False(game.MainMenu.activeSelf);
        Assert.True(game.HorrorActiveButton.activeSelf);
        Assert.False(game.HorrorUnActiveButton.activeSelf);

        game = Menu(() => PlayerPrefs.SetInt("Level", 13));
        game.ThemeSelect();
        Assert.False(game.HorrorActiveButton.activeSelf);
        Assert.True(game.HorrorUnActiveButton.activeSelf);
    }

    /// <summary>
    /// An open button shows its number as the sprite name of its "Num" child, hides "Locklevel" and
    /// keeps its UIButton enabled; AssertLocked checks the reverse.
    /// </summary>
    static void AssertOpen(Transform button, int number)
    {
        Assert.Equal(number.ToString(), button.FindChild("Num").GetComponent<UISprite>().spriteName);
        Assert.False(button.FindChild("Locklevel").gameObject.activeSelf);
        Assert.True(button.GetComponent<UIButton>().enabled);
    }

    static void AssertLocked(Transform button)
    {
        Assert.False(button.FindChild("Num").gameObject.activeSelf);
        Assert.True(button.FindChild("Locklevel").gameObject.activeSelf);
        Assert.False(button.GetComponent<UIButton>().enabled);
    }

    [Fact]
    public void M3_Level_grid_opens_levels_below_the_saved_one_and_loads_index_plus_2()
    {
        // With Level 4 saved, buttons 0 to 2 (levels 1 to 3) are open and every later one is
        // locked.
        StartGame game = Menu(() => PlayerPrefs.SetInt("Level", 4));
        Tap(UI, "SelectLevelButton");
        Tap(UI, "MensionButton");
        Assert.True(game.LevelSelectFon.activeSelf);
        for (int i = 0; i < 12; i++) Assert.Equal("Level" + (i + 1), game.Buttons[i].name);
        AssertOpen(game.Buttons[0], 1);
        AssertOpen(game.Buttons[2], 3);
        AssertLocked(game.Buttons[3]);
        AssertLocked(game.Buttons[11]);
        Tap(UI, "Level4"); // the lock takes the tap
        Assert.Equal(0, Application.loadedLevel);
        game.SendMessage("OnTap", new TapGesture { Selection = game.Buttons[3].gameObject }); // a tap on the button itself
        Player.Frame();
        Assert.Equal(0, Application.loadedLevel);
        Tap(UI, "Level3");
        // Button index 2 ("Level3") loads scene 4, which is the index plus 2.
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void BreackLevels_locks_button_3_of_the_opened_levels()
    {
        // BreackLevels locks button index 2 while Level 6 keeps its neighbours open.
        StartGame game = Menu(() => { PlayerPrefs.SetInt("Level", 6); PlayerPrefs.SetInt("BreackLevels", 1); });
        game.MensionButtonEvent();
        AssertOpen(game.Buttons[1], 2);
        AssertLocked(game.Buttons[2]);
        AssertOpen(game.Buttons[3], 4);
    }

    [Fact]
    public void M4_Horror_grid_opens_from_level_14_and_the_bonus_level_and_loads_index_plus_14()
    {
        // Level 15 opens horror buttons 0 and 1 and leaves 2 locked; OpenedLevel 17 also shows a
        // number on button 4.
        StartGame game = Menu(() => { PlayerPrefs.SetInt("Level", 15); PlayerPrefs.SetInt("OpenedLevel", 17); });
        Tap(UI, "SelectLevelButton");
        Tap(UI, "HorrorButton");
        Assert.True(game.LevelSelectHorr.activeSelf);
        AssertOpen(game.ButtonsHorr[1], 2);
        AssertLocked(game.ButtonsHorr[2]);
        Assert.True(game.ButtonsHorr[4].FindChild("Num").gameObject.activeSelf); // bonus level 17 - 13
        AssertLocked(game.ButtonsHorr[5]);
        Tap(UI, "Level2");
        // Horror button index 1 loads scene 15, which is the index plus 14.
        Assert.Equal(15, Application.loadedLevel);
    }

    [Fact]
    public void M5_Tutorial_back_exit_and_numbered_loads()
    {
        Menu();
        Tap(UI, "Tutorial");
        Assert.Equal(1, Application.loadedLevel);

        StartGame game = Menu();
        game.MensionButtonEvent();
        Tap(UI, "Back");
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(Errors());

        game = Menu();
        // Exit is reached by a tap message here and by Escape on the next frame below; both must
        // request quit.
        game.SendMessage("OnTap", new TapGesture { Selection = game.ExitButton });
        Assert.True(Player.QuitRequested);
        game = Menu();
        Player.Keys.Add(KeyCode.Escape);
        Player.Frame();
        Assert.True(Player.QuitRequested);

        // loadGameLevel1 to loadGameLevel18 each load scene n + 1.
        for (int n = 1; n <= 18; n++)
        {
            Menu().SendMessage("loadGameLevel" + n);
            Player.Frame();
            Assert.Equal(n + 1, Application.loadedLevel);
        }
    }

    [Fact]
    public void M6_Finger_down_highlights_the_button_under_it_until_finger_up()
    {
        StartGame game = Menu();
        game.MensionButtonEvent();
        Transform level = game.Buttons[0];
        // Pressing over level 1 moves the highlight onto that button, 2 units lower in z.
        Press(ScreenOf(UI, level));
        Assert.True(game.ActiveButton.renderer.enabled);
        Near(level.position - new Vector3(0, 0, 2), game.ActiveButton.position);
        Player.MousePosition += new Vector3(0, 50, 0); // no tap: it would load the level
        Player.Frame();
        Release();
        Assert.False(game.ActiveButton.renderer.enabled);

        game.SendMessage("MMenu");
        Press(ScreenOf(UI, Find("PlayButton").transform));
        Assert.True(game.ActiveMenuButton.renderer.enabled);
        // The finger is lifted without running a frame, so Play is never tapped.
        Player.MouseDown = false;
    }

    [Fact]
    public void M7_GameManager_start_screen_level_select_tutorial_and_play()
    {
        Func<GameManager> build = () =>
        {
            Menu();
            // Both screens are assigned before the first frame runs, so code that runs on that
            // frame finds them set.
            GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
            manager.StartScreen = new GameObject("StartScreen");
            manager.ThemeSelect = new GameObject("ThemeSelect");
            Player.Frame();
            return manager;
        };
        GameManager m = build();
        Assert.True(m.StartScreen.activeSelf);
        Assert.False(m.ThemeSelect.activeSelf);
        m.onLevelSelectClick();
        Assert.False(m.StartScreen.activeSelf);
        Assert.True(m.ThemeSelect.activeSelf);
        m.onTutorialClick();
        Player.Frame();
        Assert.Equal(1, Application.loadedLevel);

        // Play on a fresh manager loads scene 1 and logs the interstitial, as the menu's Play
        // button does on a fresh save.
        build().onPlayClick();
        Player.Frame();
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Logged("Cytaren: interstitial shown"));
    }
}
