/*
 * Plays through the prison by booting the main menu with PlayerPrefs set, pressing Play, and then
 * tapping, dragging and typing against the objects PrisonScene built. Each tap is turned into a
 * screen point through the camera that sees the object. A device is used by making its menu icon
 * appear and dragging the icon onto a target. The tests assert positions, component states and the
 * PlayerPrefs keys the game writes, so saved progress both drives resumed starts and is checked
 * after each action.
 */
using System;
using UnityEngine;
using Xunit;

public class PrisonTests : GameTest
{
    static PrisonScene Prison(Action prefs = null, params string[] names)
    {
        // Names is replaced on every call so names from an earlier test never carry over; CopyTo
        // fills the first slots and throws if more than 17 names are passed.
        PrisonScene.Names = new string[17];
        names.CopyTo(PrisonScene.Names, 0);
        // The level list and the prison builder are installed before Boot, so both the boot and
        // the later Play load use them.
        Player.Levels = Example.MainMenu.Levels;
        Player.SceneBuilder = PrisonScene.Build;
        Player.Boot();
        Player.Frame();
        // Prefs are written after the menu's first frame and before Play, so the prison reads them
        // when it loads.
        if (prefs != null) prefs();
        PlayerPrefs.SetInt("Prison", 1); // saved at the end of Level_A8
        Tap(UI, "PlayButton");
        Player.Run(0.1f);
        return PrisonScene.Current;
    }

    /// <summary>
    /// Room objects lie near x = 10000, so anything past 5000 is projected through the main camera
    /// and everything else through the UI camera.
    /// </summary>
    static Vector2 At(PrisonScene s, Transform t) { return ScreenOf(t.position.x > 5000 ? s.Main : s.UI, t); }
    static void Tap(PrisonScene s, Transform t) { Tap(At(s, t)); }
    static void Tap(PrisonScene s, string name) { Tap(s, Find(name).transform); }
    static void Use(PrisonScene s, int device, Transform on)
    {
        // The device is put into the inventory first, so the drag can start on its menu icon.
        s.List.MenuGadgetAppear(device);
        Drag(At(s, s.List.Gadget[device].Menu_Gadget), At(s, on));
    }

    [Fact]
    public void P1_First_start_shows_the_intro_and_a_resumed_start_restores_progress()
    {
        PrisonScene s = Prison();
        Assert.Equal("Prison", Application.loadedLevelName);
        // A first start sets "h" to 1 and puts the intro panel at y 0.
        Assert.Equal(1, PlayerPrefs.GetInt("h"));
        Assert.Equal(0, Y("Panel-PrisonIntro"));
        Assert.True(PlayerPrefs.HasKey("PrisonIsNotNew"));
        Assert.False(s.Menu.FirstGadgetTaken);
        Find<Hints>("Hints").hintsRequesterYes();
        Player.Run(0.2f);
        Assert.True(s.Menu.Map.activeSelf); // the hint went to "!!initGUI"

        Player.Reset();
        // Each key restores one part of the progress: switch 5 from the string, devices up to
        // number 4 with the last one used, the code door and the broken password.
        s = Prison(() =>
        {
            PlayerPrefs.SetInt("FirstTaken", 1);
            PlayerPrefs.SetString("Switches", "00000100");
            PlayerPrefs.SetInt("Gadget_number", 4);
            PlayerPrefs.SetInt("Used", 1);
            PlayerPrefs.SetInt("CodeBarsOk", 1);
            PlayerPrefs.SetInt("PasswordBrocken", 1);
        });
        GadgetsList_Prison l = s.List;
        Assert.True(s.Menu.FirstGadgetTaken);
        Assert.Equal(0, PlayerPrefs.GetInt("h"));
        Assert.True(l.Switches[5].SwitchOnOF);
        Assert.Equal(104, Y(l.Switches[5].SwitchEvent), 3); // the restored switch's own event objects
        Assert.Equal(4, Y(l.Switches[5].SwitchAfterEvent), 3);
        Assert.Equal(4, Y(l.Switches[0].SwitchEvent), 3);
        Assert.Equal(4, s.Menu.Gadget_Number);
        // The events of devices 1 to 4 sit at y 98, and device 5 is the next one shown, at y 0.
        for (int i = 1; i <= 4; i++) Assert.Equal(98, Y(l.Gadget[i].Event_Gadget), 3);
        Assert.True(l.Gadget[4].GadgetUsed);
        Assert.Equal(0, Y(l.Gadget[5].Gadget), 3);
        Assert.True(s.Menu.CodeBarsOpen);
        // Restored code bars show the door code, whose first digit is 5.
        Assert.Equal("5", l.CodeBarText[0].text);
        Assert.True(s.Menu.PassworBrocken);
        Assert.True(l.MonitorWithExitCode.activeSelf);
        Assert.False(Errors());
    }

    [Fact]
    public void Resume_with_an_unused_device_puts_it_back_in_the_inventory()
    {
        PrisonScene s = Prison(() => { PlayerPrefs.SetInt("FirstTaken", 1); PlayerPrefs.SetInt("Gadget_number", 3); PlayerPrefs.SetInt("Used", 0); });
        // An unused saved device's icon is placed 5 units nearer in z than Menu_Plane, which puts
        // it back in the inventory.
        Near(s.Menu.Menu_Plane.position - new Vector3(0, 0, 5), s.List.Gadget[3].Menu_Gadget.position);
        Assert.False(s.List.Gadget[3].GadgetUsed);
    }

    [Fact]
    public void P2_Devices_are_picked_up_and_used_with_progress_saved()
    {
        PrisonScene s = Prison();
        GadgetsList_Prison l = s.List;
        // Tapping device 0's zoom plane moves the camera; two seconds let it arrive before the
        // device is tapped.
        Tap(s, l.Gadget[0].ScaleCameraPlane);
        Player.Run(2);
        Tap(s, l.Gadget[0].Gadget);
        Assert.Equal(0, PlayerPrefs.GetInt("Gadget_number"));
        Assert.True(PlayerPrefs.HasKey("FirstTaken"));
        Assert.True(s.Menu.Showing);
        // Tapping the event while the device is only in the inventory leaves "Used" at 0; the drag
        // after three seconds is what sets it.
        Tap(s, l.Gadget[0].Event_Gadget);
        Assert.Equal(0, PlayerPrefs.GetInt("Used"));
        Player.Run(3);
        Drag(At(s, l.Gadget[0].Menu_Gadget), At(s, l.Gadget[0].Event_Gadget));
        Assert.Equal(1, PlayerPrefs.GetInt("Used"));
        Assert.True(l.Gadget[0].GadgetUsed);
        Assert.Equal(0, Y(l.Gadget[1].Gadget), 3);

        // Device 3 turns switch 4 on and plays its animation; device 4 does the same for switch 9.
        Use(s, 3, l.Gadget[3].Event_Gadget);
        Assert.True(l.Switches[4].SwitchOnOF);
        Assert.True(l.Switches[4].Switch.animation.isPlaying);
        Use(s, 4, l.Gadget[4].Event_Gadget);
        Assert.True(l.Switches[9].SwitchOnOF);

        // Device 10 hides the pillow's renderer and puts a cut copy under it, then replaces the
        // duvet with a cut copy at the same position.
        Use(s, 10, Find("Pillow").transform);
        Transform pillow = Find("Pillow").transform;
        Assert.False(pillow.renderer.enabled);
        Assert.Equal("CutPillow(Clone)", pillow.FindChild("CutPillow(Clone)").name);
        Assert.True(l.ScalePlanesPilows.activeSelf);
        Vector3 duvet = Find("Duvet").transform.position;
        Use(s, 10, Find("Duvet").transform);
        Assert.Null(Find("Duvet"));
        Near(duvet, Find("CutDuvet(Clone)").transform.position);
        Assert.True(l.PillowCutAudio.isPlaying);
        Assert.True(l.Gadget[10].Menu_Gadget.position.y < 0);
    }

    [Fact]
    public void P3_Switches_toggle_with_their_saved_on_off_string()
    {
        PrisonScene s = Prison();
        Tap(s, "Switch2");
        Assert.True(s.List.Switches[2].SwitchOnOF);
        // The saved string holds one character per switch, with "1" for on.
        Assert.Equal(44, PlayerPrefs.GetString("Switches").Length);
        Assert.Equal('1', PlayerPrefs.GetString("Switches")[2]);
        Assert.Equal(104, Y(s.List.Switches[2].SwitchEvent), 3);
        Tap(s, "Switch2"); // while it still moves: nothing changes, nor is saved
        Assert.True(s.List.Switches[2].SwitchOnOF);
        Assert.Equal('1', PlayerPrefs.GetString("Switches")[2]);
        // After 1.1 s the animation has finished, so the next tap turns the switch off and every
        // saved character reads "0".
        Player.Run(1.1f);
        Tap(s, "Switch2");
        Assert.False(s.List.Switches[2].SwitchOnOF);
        Assert.Equal("", PlayerPrefs.GetString("Switches").Trim('0'));
    }

    [Fact]
    public void P4_Code_bars_5_7_2_9_1_open_the_code_door()
    {
        PrisonScene s = Prison();
        // Each bar starts one below its digit of 5 7 2 9 1, and each tap raises it by one; the
        // door opens only when the fifth bar also matches.
        string[] start = { "4", "6", "1", "8", "0" };
        for (int b = 0; b < 5; b++) s.List.CodeBarText[b].text = start[b];
        for (int b = 0; b < 4; b++) Tap(s, s.List.CodeBars[b]);
        Assert.False(s.Menu.CodeBarsOpen);
        Tap(s, s.List.CodeBars[4]);
        Assert.True(s.Menu.CodeBarsOpen);
        Assert.Equal(1, PlayerPrefs.GetInt("CodeBarsOk"));
        Assert.True(s.List.CodeDoorAnimation.isPlaying);
        // A bar at 9 wraps round to 0.
        s.List.CodeBarText[0].text = "9";
        s.List.CodeBarsCoding(0);
        Assert.Equal("0", s.List.CodeBarText[0].text);
    }

    [Fact]
    public void P5_The_monitor_password_colours_letters_and_escape3d_breaks_it()
    {
        PrisonScene s = Prison();
        Tap(s, "MonitorInsertCode");
        Assert.True(s.Menu.GUIStringOn);
        // Against "escape3d", "e" is right in slot 0, "c" belongs elsewhere and "x" is wrong; slot
        // 3 stays empty.
        Player.TypedText = "ecx";
        Player.Frame();
        Assert.Equal("Right", s.Menu.PasswordTexts[0].renderer.material.name);
        Assert.Equal("Elsewhere", s.Menu.PasswordTexts[1].renderer.material.name);
        Assert.Equal("Wrong", s.Menu.PasswordTexts[2].renderer.material.name);
        Assert.Equal("", s.Menu.PasswordTexts[3].text);
        Player.TypedText = "\b\bs";
        Player.Frame();
        Assert.Equal("Right", s.Menu.PasswordTexts[1].renderer.material.name); // the wrong letters deleted, "s" typed
        Assert.Equal("", s.Menu.PasswordTexts[2].text);
        // Completing "escape3d" closes input, saves "PasswordBrocken", hides the password monitor
        // and brings the exit plane to y 0.
        Player.TypedText = "cape3d";
        Player.Frame();
        Assert.False(s.Menu.GUIStringOn);
        Assert.True(s.Menu.PassworBrocken);
        Assert.Equal(1, PlayerPrefs.GetInt("PasswordBrocken"));
        Assert.False(s.List.MonitorPasswording.activeSelf);
        Assert.Equal(0, Y(s.List.CodingExitPlane), 3);
    }

    [Fact]
    public void P6_Arrows_move_the_camera_between_positions()
    {
        PrisonScene s = Prison();
        // Tapping arrow 3 hides it and shows arrow 12, and within three seconds the camera comes
        // within 0.1 of arrow 3's point.
        Tap(s, "Arrow3");
        Assert.False(s.Menu.ArrOfArrows[3].activeSelf);
        Assert.True(s.Menu.ArrOfArrows[12].activeSelf);
        Player.Run(3);
        Near(s.Menu.ArrPointofChangaPosition[3], s.Main.transform.position, 0.1f);
    }

    [Fact]
    public void P7_The_hint_map_shows_what_to_find_and_goes_there()
    {
        PrisonScene s = Prison();
        Hints h = Find<Hints>("Hints");
        Assert.Equal(1, h.hints);
        Tap(s, "HintButton");
        Player.Run(0.2f);
        Assert.True(s.Menu.Map.activeSelf);
        // The map for the first need names the magnet and shows device 0's marker, and the count
        // stays at 1.
        Assert.Equal("Need to find : magnet", s.Menu.MapNeedToFind.text);
        Assert.True(s.Menu.MapGadgets[0].activeSelf);
        Assert.Equal(1, h.hints);
        Tap(s, "MapResumeButton");
        Assert.False(s.Menu.Map.activeSelf);
        Assert.False(s.Menu.SetPause);

        CytarenSdk.SetLastWatchTime(-1);
        Tap(s, "HintButton");
        Player.Run(0.2f);
        Assert.Equal(2, h.hints); // the same hint again costs nothing
        // Go There closes the map and moves the camera to point 12 within half a second.
        Tap(s, "GoThereButton");
        Player.Run(0.5f);
        Assert.False(s.Menu.Map.activeSelf);
        Near(s.Menu.ArrPointofChangaPosition[12], s.Main.transform.position);
        Assert.True(s.Main.gameObject.activeSelf);
    }

    [Fact]
    public void P8_The_titanium_pad_in_the_prison_uses_the_key_on_the_right_code()
    {
        // Naming device 0 "TitaniumKey" makes picking it up open the titanium pad.
        PrisonScene s = Prison(null, "TitaniumKey");
        Tap(s, s.List.Gadget[0].ScaleCameraPlane);
        Player.Run(2);
        Tap(s, s.List.Gadget[0].Gadget);
        Player.Run(0.3f);
        Assert.True(s.Menu.SetTitan);
        // "C" clears the digit typed before it.
        Tap(s, "4"); Tap(s, "C");
        Assert.Equal("", s.List.Titaniumtext.text);
        // Entering the configured code uses device 0 and brings device 1 to y 0, and the pad
        // closes within 0.6 s.
        foreach (string d in new[] { "4", "3", "2", "1" }) Tap(s, d);
        Assert.True(s.List.Gadget[0].GadgetUsed);
        Assert.Equal(0, Y(s.List.Gadget[1].Gadget), 3);
        Player.Run(0.6f);
        Assert.False(s.List.TitaniumMenu.activeSelf);
    }

    [Fact]
    public void P9_Pause_resume_sound_restart_and_main_menu_or_game_over()
    {
        PrisonScene s = Prison();
        Tap(s, "PauseButton");
        Assert.True(s.Menu.PauseObject.activeSelf);
        Assert.True(Logged("Cytaren: interstitial shown"));
        // The sound button mutes the listener and relabels itself, and a second tap restores the
        // label.
        Tap(s, "SoundOffButton");
        Assert.Equal("sound:off", s.Menu.SoundText.text);
        Assert.Equal(0, AudioListener.volume);
        Tap(s, "SoundOffButton");
        Assert.Equal("sound:on", s.Menu.SoundText.text);
        Tap(s, "ResumeButton");
        Assert.False(s.Menu.SetPause);
        Assert.True(s.Menu.HintButton.activeSelf);

        // Restart deletes the saved device number and rebuilds the scene, so Current becomes a new
        // PrisonScene.
        PlayerPrefs.SetInt("Gadget_number", 12);
        Tap(s, "PauseButton");
        Tap(s, "RestartButton");
        Assert.False(PlayerPrefs.HasKey("Gadget_number"));
        Assert.NotSame(s, PrisonScene.Current);

        s = PrisonScene.Current;
        Player.Run(0.1f);
        Tap(s, "PauseButton");
        // With Gadget_Number 12 the main-menu button shows the game-over screen; with 3 it loads
        // "main".
        s.Menu.Gadget_Number = 12;
        Tap(s, "PauseToMainMenuButton");
        Assert.True(s.GameOver.gameOverScreen.activeSelf);
        s.Menu.Gadget_Number = 3;
        Tap(s, "PauseToMainMenuButton");
        Assert.Equal("main", Application.loadedLevelName);
    }

    [Fact]
    public void P10_The_last_device_turns_to_the_door_clears_progress_and_congratulates()
    {
        PrisonScene s = Prison();
        PlayerPrefs.SetInt("Gadget_number", 16);
        // Device 16 is the last one, and using it saves "WasInPrison" and pauses.
        Use(s, 16, s.List.Gadget[16].Event_Gadget);
        Assert.Equal(1, PlayerPrefs.GetInt("WasInPrison"));
        Assert.True(s.Menu.SetPause);
        // After 3.1 s the saved device number is gone and the camera's y angle is near the 90 of
        // EndAngle; three more seconds bring up the congratulation screen.
        Player.Run(3.1f);
        Assert.False(PlayerPrefs.HasKey("Gadget_number"));
        Assert.InRange(s.Main.transform.eulerAngles.y, 80, 95);
        Player.Run(3);
        Assert.True(s.List.CongratulationScreen.activeSelf);

        Player.Reset(); // a later visit resumed at the last device
        // A visit that starts with "WasInPrison" and the last device already used returns to
        // "main" within 6.1 s.
        Prison(() => { PlayerPrefs.SetInt("WasInPrison", 1); PlayerPrefs.SetInt("Gadget_number", 16); PlayerPrefs.SetInt("Used", 1); });
        Player.Run(6.1f);
        Assert.Equal("main", Application.loadedLevelName);
    }
}
