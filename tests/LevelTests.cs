/*
 * Plays whole level scenarios through simulated input: each test builds a level with Level,
 * sometimes adding objects first through LevelScene.Setup, then taps or drags on screen points,
 * lets time pass with Player.Run and checks positions, menu flags, PlayerPrefs and the loaded
 * level. Positions are checked in world y against the values LevelScene gave the objects, so a
 * change of place shows up as a swap of those numbers. After any level load the test reads
 * LevelScene.Current again, because each load builds a new scene.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Gives the device object at index i, not its event or icon.
    /// </summary>
    static Transform G(LevelScene s, int i) { return s.List.Gadget[i].Gadget; }

    [Fact]
    public void L1_Dragging_orbits_the_camera_within_its_limits()
    {
        LevelScene s = Level();
        // Drags up and right across the screen; three seconds let the camera finish moving before
        // the angles are read.
        Drag(new Vector2(100, 100), new Vector2(700, 600));
        Player.Run(3);
        // Euler angles come back in 0 to 360, so a pitch of -20 reads as 340; yaw ends at MinY 45,
        // within half a degree.
        Near(new Vector3(340, 45, 0), s.Main.transform.eulerAngles, 0.5f);
        Assert.False(Errors());
    }

    [Fact]
    public void Orbit_snaps_yaw_to_MaxY_and_pitch_to_30_on_the_other_side()
    {
        LevelScene s = Level();
        Drag(new Vector2(700, 600), new Vector2(100, 100));
        Player.Run(3);
        // The opposite drag ends with yaw at MaxY 315 and pitch 30.
        Near(new Vector3(30, 315, 0), s.Main.transform.eulerAngles, 0.5f);
    }

    [Fact]
    public void L2_Tapping_a_scale_plane_zooms_there_and_back_returns()
    {
        LevelScene s = Level();
        Zoom(s, 0);
        // The camera must land within 0.1 of the plane's own position, not in front of it.
        Near(s.List.Gadget[0].ScaleCameraPlane.position, s.Main.transform.position, 0.1f);
        Assert.True(s.Menu.Scaling);
        Assert.True(s.Menu.BackButton.gameObject.activeSelf);
        Assert.False(s.Menu.HintButton.activeSelf);
        Tap(s, "BackButton");
        Player.Run(3);
        // The camera returns to (10000, 0, -10), the room's starting view.
        Near(new Vector3(10000, 0, -10), s.Main.transform.position, 0.2f);
        Assert.False(s.Menu.Scaling);
        Assert.True(s.Menu.HintButton.activeSelf);
        Assert.False(s.Menu.BackButton.gameObject.activeSelf);
    }

    [Fact]
    public void L3_Picking_up_a_device_shows_it_then_puts_it_in_the_inventory()
    {
        LevelScene s = Level();
        s.List.Gadget[0].Gadget_Name = "Old key";
        Zoom(s, 0);
        Tap(s, G(s, 0));
        Assert.True(s.Menu.Showing);
        // Picking up lifts device 0 from y 0 to 100, beside its shown copy at y 100.
        Assert.Equal(100, Y(G(s, 0)), 3);
        Assert.Equal("Old key", s.List.GadgetName.text);
        Assert.True(s.List.GadgetName.gameObject.activeSelf);
        Assert.True(s.List.Gadget[0].ShowGadet.animation.isPlaying);
        Tap(s, s.List.Gadget[0].Event_Gadget);
        // The icon is expected at Menu_Plane's position with z reduced by 5.
        Near(s.Menu.Menu_Plane.position - new Vector3(0, 0, 5), s.List.Gadget[0].Menu_Gadget.position);
        Assert.True(s.Menu.FirstGadgetTaken);
        Assert.False(s.List.GadgetName.gameObject.activeSelf);
        Assert.True(s.List.TakeGadgetAudio.isPlaying);
        Player.Run(3);
        Assert.False(s.Menu.Scaling);
    }

    [Fact]
    public void A_device_waits_while_the_previous_ones_animation_plays_and_the_wait_ends_with_it()
    {
        LevelScene s = Level();
        GadgetType key = s.List.Gadget[0];
        key.HasAnimation = true;
        key.GadgetAnimation = LevelScene.Anim(key.Event_Gadget.gameObject);
        // Twenty seconds is longer than this test runs, so the animation is still playing at every
        // later tap.
        key.GadgetAnimation.clip.length = 20;
        key.GadgetAnimation.Play();
        // Makes device 1 appear so it can be tapped while device 0's animation still plays.
        s.List.GadgetAppear(1);
        Zoom(s, 1);
        Tap(s, G(s, 1));
        // The tap on device 1 must not show it while the previous animation plays.
        Assert.False(s.Menu.Showing);
        Tap(s, "BackButton");
        Player.Run(3);
        Zoom(s, 0);
        Tap(s, G(s, 0)); // device 0 has no previous one to wait for
        Assert.True(s.Menu.Showing);
    }

    [Fact]
    public void L4_Dropping_a_device_on_its_event_uses_it_and_shows_the_next()
    {
        LevelScene s = Level();
        // Puts device 0 straight into the inventory without picking it up in the room.
        s.List.MenuGadgetAppear(0);
        Drag(At(s, s.List.Gadget[0].Menu_Gadget), At(s, s.List.Gadget[0].Event_Gadget));
        // The event and after-event objects swap heights: the event goes from -2 to 98 and the
        // after object from 98 to -2.
        Assert.Equal(98, Y(s.List.Gadget[0].Event_Gadget), 3);
        Assert.Equal(-2, Y(s.List.Gadget[0].Gadget_After_Event), 3);
        // Using device 0 brings device 1 down from 100 to 0.
        Assert.Equal(0, Y(G(s, 1)), 3);
        // The used icon leaves the inventory, going above 500, out of the UI view.
        Assert.True(s.List.Gadget[0].Menu_Gadget.position.y > 500);
        Assert.True(s.List.Gadget[0].ScaleCameraPlane.gameObject.activeSelf);
        Assert.False(s.Menu.MenuDragging);
    }

    [Fact]
    public void A_device_dropped_elsewhere_goes_back_to_the_inventory()
    {
        LevelScene s = Level();
        s.List.MenuGadgetAppear(0);
        Vector3 start = s.List.Gadget[0].Menu_Gadget.position;
        // (480, 600) hits no object, so the icon is expected back where the drag began.
        Drag(At(s, s.List.Gadget[0].Menu_Gadget), new Vector2(480, 600));
        Near(start, s.List.Gadget[0].Menu_Gadget.position);
        // Nothing was used, so device 1 stays at y 100.
        Assert.Equal(100, Y(G(s, 1)), 3);
    }

    [Fact]
    public void L5_The_right_code_opens_the_code_lock()
    {
        // Device 0 is named "Code", so its event is tagged "Code" and a tap on it opens the lock
        // without zooming.
        LevelScene s = Level("Level_04", "Code", "Box");
        Tap(s, s.List.Gadget[0].Event_Gadget);
        Assert.True(s.Menu.Coding);
        Assert.Equal(0, s.List.CodePlane.position.y, 3);
        int[] taps = { 1, 2, 2 };
        for (int i = 0; i < 3; i++)
            for (int n = 0; n < taps[i]; n++) Tap(s, "CodeText" + (i + 1));
        Assert.Equal("122", s.List.CodeText[0].text + s.List.CodeText[1].text + s.List.CodeText[2].text);
        Assert.Equal(0, s.List.CodePlane.position.y, 3); // a wrong code does not open
        // A third tap on the last digit gives "123", the CodeNumber, and the plane moves back to y
        // 1000.
        Tap(s, "CodeText3");
        Assert.Equal(1000, s.List.CodePlane.position.y, 3);
        Assert.False(s.Menu.Coding);
        Assert.Equal(0, Y(G(s, 1)), 3);
        Assert.True(s.Menu.PauseButton.activeSelf);
    }

    [Fact]
    public void Code_digits_wrap_from_9_to_0()
    {
        LevelScene s = Level("Level_04", "Code", "Box");
        s.List.CodeText[0].text = "9";
        // Calling Coding directly skips the tap; index 0 is the first digit, going from 9 to 0.
        s.List.Coding(0);
        Assert.Equal("0", s.List.CodeText[0].text);
    }

    [Fact]
    public void L6_Switches_swap_their_event_objects_and_self_opening_objects_open()
    {
        LevelScene.Setup = sc =>
        {
            Transform room = GameObject.Find("Room").transform;
            // The lever stands at x 9995 with the "Switch" tag; its event starts at y 1 and its
            // after object at 101.
            Animation anim = LevelScene.Box("Lever", room, 9995, 0, 10, 1, "Switch").AddComponent<Animation>();
            sc.List.Switches = new[] { new SwitchesType {
                Switch = anim.transform, SwitchOnAnim = new AnimationClip(), SwitchOffAnim = new AnimationClip(),
                HasAudio = true, SwitchSound = room.gameObject.AddComponent<AudioSource>(), HasEvent = true,
                SwitchEvent = Example.MainMenu.Make("LeverEvent", room, 9995, 1, 10).transform,
                SwitchAfterEvent = Example.MainMenu.Make("LeverAfter", room, 9995, 101, 10).transform } };
            // "SelfOpen" is expected to open device 0's event with a tap alone, no device dragged
            // onto it.
            sc.List.Gadget[0].Event_Gadget.tag = "SelfOpen";
        };
        LevelScene s = Level();
        SwitchesType lever = s.List.Switches[0];
        Zoom(s, 0);
        Tap(s, lever.Switch);
        Assert.True(lever.SwitchOnOF);
        Assert.True(lever.Switch.animation.isPlaying);
        // Switching on swaps the two heights, event 1 to 101 and after object 101 to 1.
        Assert.Equal(101, Y(lever.SwitchEvent), 3);
        Assert.Equal(1, Y(lever.SwitchAfterEvent), 3);
        Assert.True(lever.SwitchSound.isPlaying);
        Tap(s, lever.Switch); // still moving: ignored
        Assert.True(lever.SwitchOnOF);
        // After a second the lever takes taps again, and the next tap switches it off and moves
        // the event back to y 1.
        Player.Run(1);
        Tap(s, lever.Switch);
        Assert.False(lever.SwitchOnOF);
        Assert.Equal(1, Y(lever.SwitchEvent), 3);

        Tap(s, s.List.Gadget[0].Event_Gadget);
        // The self-opening event moves to y 98 like a used one, loses its tag so it cannot open
        // again, and device 1 appears.
        Assert.Equal(98, Y(s.List.Gadget[0].Event_Gadget), 3);
        Assert.Equal("Untagged", s.List.Gadget[0].Event_Gadget.tag);
        Assert.Equal(0, Y(G(s, 1)), 3);
    }

    [Fact]
    public void L7_The_second_vantage_point_is_reached_and_left()
    {
        // A "CameraChangePosition" object at (10000, 3, 10) sends the camera to the second vantage
        // point and back.
        LevelScene.Setup = sc => LevelScene.Box("Window", GameObject.Find("Room").transform, 10000, 3, 10, 1, "CameraChangePosition");
        LevelScene s = Level();
        Tap(s, "Window");
        Player.Run(3);
        Near(new Vector3(10000, 0, 20), s.Main.transform.position, 0.1f);
        // Yaw must match SecondPosAngle's 180 to the whole degree.
        Assert.Equal(180, s.Main.transform.eulerAngles.y, 0);
        Tap(s, "Window");
        Player.Run(3);
        Near(new Vector3(10000, 0, -10), s.Main.transform.position, 0.1f);
    }

    [Fact]
    public void L8_Secret_level_change_goes_to_Level_A3_and_on_to_Level_A2_with_device_3()
    {
        LevelScene.Setup = sc =>
        {
            LevelScene.Box("Hatch", GameObject.Find("Room").transform, 10000, 3, 10, 1, "LevelChanging");
            Transform alt = sc.List.Gadget[0].Altenative_Event_Gadget;
            // The alternative event object gets a place and a collider, so the drag can end on it.
            alt.position = new Vector3(10000, -3, 10);
            alt.gameObject.AddComponent<BoxCollider>();
            sc.List.Gadget[0].HasAltenativeEvent = true;
        };
        LevelScene s = Level("Level_04");
        s.List.MenuGadgetAppear(0);
        Drag(At(s, s.List.Gadget[0].Menu_Gadget), At(s, s.List.Gadget[0].Altenative_Event_Gadget));
        // The titanium loading panel shows at once; the next level loads after about a second.
        Assert.True(s.List.TitaniumLoad.activeSelf);
        Player.Run(1.1f);
        Assert.Equal("Level_A3", Application.loadedLevelName);

        // Setup is still set, so Level_A3 gets its own Hatch as well.
        s = LevelScene.Current;
        Tap(s, "Hatch");
        // The hatch is expected to store 1 under "BL" right away and load Level_A2 about two
        // seconds later.
        Assert.Equal(1, PlayerPrefs.GetInt("BL"));
        Player.Run(2.1f);
        Assert.Equal("Level_A2", Application.loadedLevelName);
        s = LevelScene.Current;
        // Level_A2 starts with device 3 already in the inventory, and device 0 stays at y 100.
        Assert.Equal(3, s.Menu.Gadget_Number);
        Near(s.Menu.Menu_Plane.position - new Vector3(0, 0, 5), s.List.Gadget[3].Menu_Gadget.position);
        Assert.Equal(100, Y(G(s, 0)), 3);
    }

    static LevelScene OpenPad()
    {
        // Device 0 is named "TitaniumKey", so picking it up opens the pad; 0.3 seconds let it
        // appear.
        LevelScene s = Level("Level_04", "TitaniumKey", "Box");
        Zoom(s, 0);
        Tap(s, G(s, 0));
        Player.Run(0.3f);
        return s;
    }

    [Fact]
    public void L9_The_titanium_pad_takes_the_code_and_opens_bonus_levels()
    {
        LevelScene s = OpenPad();
        Assert.True(s.Menu.SetTitan);
        Assert.True(s.List.TitaniumMenu.activeSelf);
        Tap(s, "1"); Tap(s, "2");
        // Digits are appended in tap order, and "C" clears them all.
        Assert.Equal("12", s.List.Titaniumtext.text);
        Tap(s, "C");
        Assert.Equal("", s.List.Titaniumtext.text);
        foreach (string d in new[] { "1", "2", "3", "4" }) Tap(s, d);
        // The fourth digit completes "1234", shows "Right !" and brings device 1 down; 0.6 seconds
        // later the pad closes.
        Assert.Equal("Right !", s.List.Titaniumtext.text);
        Assert.Equal(0, Y(G(s, 1)), 3);
        Player.Run(0.6f);
        Assert.False(s.List.TitaniumMenu.activeSelf);
        Assert.False(s.Menu.SetTitan);

        // Every OpenPad call loads Level_04 again, so each part starts from a fresh pad.
        s = OpenPad();
        Tap(s, "Off");
        Assert.False(s.List.TitaniumMenu.activeSelf);

        s = OpenPad();
        Tap(s, "Level5");
        // "Level5" is expected to store 16 under "OpenedLevel" and load Level_A5 about a second
        // later.
        Assert.Equal(16, PlayerPrefs.GetInt("OpenedLevel"));
        Assert.True(PlayerPrefs.HasKey("BreackLevels")); // the key StartGame reads
        Player.Run(1.1f);
        Assert.Equal("Level_A5", Application.loadedLevelName);
    }

    static void UseLast(LevelScene s)
    {
        // With a single name, as these tests use, the last device is device 0.
        int last = s.List.Gadget.Length - 1;
        s.List.MenuGadgetAppear(last);
        Drag(At(s, s.List.Gadget[last].Menu_Gadget), At(s, s.List.Gadget[last].Event_Gadget));
    }

    [Fact]
    public void L10_The_last_device_saves_progress_opens_the_door_and_loads_the_next_level()
    {
        LevelScene s = Level("Level_04", "Key");
        UseLast(s);
        // Finishing Level_04 stores 6 under "Level" at once, pauses the menu and plays the door.
        Assert.Equal(6, PlayerPrefs.GetInt("Level"));
        Assert.True(s.Menu.SetPause);
        Assert.True(s.List.DoorAnimation.isPlaying);
        Player.Run(3.5f);
        Assert.True(s.List.LoadingText.gameObject.activeSelf);
        // After 3.5 seconds the loading text shows and the camera is within 10 units of
        // EndCameraPosition, (10000, 0, 8).
        Assert.True(Vector3.Distance(s.Main.transform.position, s.List.EndCameraPosition) < 10);
        Player.Run(0.6f);
        // Another 0.6 seconds loads level index 6.
        Assert.Equal(6, Application.loadedLevel);
    }

    [Fact]
    public void Level_end_keys_of_levels_19_15_and_A8()
    {
        PlayerPrefs.SetInt("Level", 18);
        UseLast(Level("Level_18", "Key"));
        // From a saved level 18, finishing Level_18 sets "FirsPL" to 1 and "Level" to 20.
        Assert.Equal(1, PlayerPrefs.GetInt("FirsPL"));
        Assert.Equal(20, PlayerPrefs.GetInt("Level"));

        // Clears the keys the first part wrote, so the second part starts from only the two it
        // sets.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Level", 17);
        PlayerPrefs.SetInt("BreackLevels", 1);
        UseLast(Level("Level_14", "Key"));
        // Finishing Level_14 removes "BreackLevels" and leaves "Level" at 17.
        Assert.False(PlayerPrefs.HasKey("BreackLevels"));
        Assert.Equal(17, PlayerPrefs.GetInt("Level"));

        LevelScene a8 = Level("Level_A8", "Key");
        UseLast(a8);
        // Finishing Level_A8 stores 1 under "Prison"; the main menu loads about a second after the
        // door sequence.
        Assert.Equal(1, PlayerPrefs.GetInt("Prison"));
        Player.Run(3.1f);
        Assert.True(a8.List.TitaniumMenu.activeSelf); // the door sequence runs before the main menu
        Player.Run(1);
        Assert.Equal("main", Application.loadedLevelName);
    }

    [Fact]
    public void L11_Pause_menu_resume_sound_restart_main_menu_and_highlights()
    {
        LevelScene s = Level();
        Press(At(s, s.Menu.PauseButton.transform));
        Assert.True(s.Menu.PauseActiveButton.activeSelf);
        // The highlight is expected at the button's position with z 0.5 less.
        Near(s.Menu.PauseButton.transform.position - new Vector3(0, 0, 0.5f), s.Menu.PauseActiveButton.transform.position);
        Release();
        Assert.False(s.Menu.PauseActiveButton.activeSelf);
        Assert.True(s.Menu.SetPause);
        // Resumes directly so the next press starts from an unpaused menu.
        s.Menu.ResumeButtonEvent();
        Press(At(s, s.Menu.HintButton.transform));
        Near(s.Menu.HintButton.transform.position - new Vector3(0, 0, 0.5f), s.Menu.PauseActiveButton.transform.position);
        Assert.True(s.Menu.PauseActiveButton.activeSelf);
        Player.MousePosition += new Vector3(0, -50, 0); // no tap: it would ask for a hint
        Player.Frame();
        Release();
        Tap(s, "PauseButton");
        // Pausing shows the pause panel, hides the pause and hint buttons and, with sound on,
        // shows the sound-on icon.
        Assert.True(s.Menu.PauseObject.activeSelf);
        Assert.False(s.Menu.PauseButton.activeSelf);
        Assert.False(s.Menu.HintButton.activeSelf);
        Assert.True(s.Menu.SoundOnButton.gameObject.activeSelf);
        Press(At(s, s.Menu.ResumeButton));
        // Pressing a pause panel button shows ActiveButton, and releasing resumes.
        Assert.True(s.Menu.ActiveButton.activeSelf);
        Release();
        Assert.False(s.Menu.PauseObject.activeSelf);
        Assert.True(s.Menu.HintButton.activeSelf);
        Assert.False(s.Menu.SetPause);

        Tap(s, "PauseButton");
        Tap(s, "SoundOffButton");
        Assert.Equal(0, AudioListener.volume); // the first press mutes
        Tap(s, "SoundOffButton");
        Assert.Equal(1, AudioListener.volume);
        Tap(s, "SoundOffButton");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(s.Menu.SounOffButton.gameObject.activeSelf);
        Assert.False(s.Menu.SoundOnButton.gameObject.activeSelf);
        Tap(s, "RestartButton");
        // Restart builds a new scene for the same level, so Current is a different object.
        Assert.NotSame(s, LevelScene.Current);
        Assert.Equal("Level_04", Application.loadedLevelName);

        s = LevelScene.Current;
        Player.Run(0.1f);
        Tap(s, "PauseButton");
        Assert.True(s.Menu.SounOffButton.gameObject.activeSelf); // the volume stayed 0
        Tap(s, "PauseToMainMenuButton");
        Assert.Equal("main", Application.loadedLevelName);
    }

    [Fact]
    public void L12_A_hint_zooms_to_the_next_plane_and_puts_the_arrow_over_the_target()
    {
        LevelScene s = Level();
        Hints hints = Find<Hints>("Hints");
        hints.addHints(2);
        Tap(s, "HintButton");
        Assert.True(Logged("Ads: video played"));
        // Two hints were added and "h" must read 2 once the hint is used.
        Assert.Equal(2, PlayerPrefs.GetInt("h"));
        Assert.True(s.Cam.ScalingCamera);
        // Three seconds let the zoom finish before the arrow is checked.
        Player.Run(3);
        Assert.True(s.Menu.HintArrow.activeSelf);
        Assert.Same(s.Menu.HA.transform, s.Menu.HintArrow.transform.parent);
        Near(Vector3.zero, s.Menu.HintArrow.transform.localPosition);
        Vector3 vp = s.Main.WorldToViewportPoint(G(s, 0).position + new Vector3(0, 0.2f, 0));
        // The viewport point maps onto a 960 by 640 UI centred at 0: viewport (0.5, 0.5) gives (0,
        // 0), and z stays 1.
        Near(new Vector3(vp.x * 960 - 480, vp.y * 640 - 320, 1), s.Menu.HA.transform.localPosition, 1);
        Assert.False(Errors());
    }

    [Fact]
    public void L12_Pleyer_MenuCopy_shows_the_fan_panel_from_Level_A8_and_centres_the_arrow()
    {
        tsFacebook fans = null;
        Pleyer_MenuCopy copy = null;
        LevelScene.Setup = sc =>
        {
            fans = Example.MainMenu.Make("tsFacebook").AddComponent<tsFacebook>();
            // The fan panel starts at y -5000, well below the view.
            fans.fanPanel = Example.MainMenu.Make("Panel-Fan", null, 0, -5000);
            copy = Example.MainMenu.Make("_GUICopy").AddComponent<Pleyer_MenuCopy>();
            Pleyer_Menu m = sc.Menu;
            copy.Cam = m.Cam; copy.GList = m.GList; copy.Menu_Plane = m.Menu_Plane; copy.PauseButton = m.PauseButton;
            copy.PauseObject = m.PauseObject; copy.PauseActiveButton = m.PauseActiveButton; copy.ActiveButton = m.ActiveButton;
            copy.HintButton = m.HintButton; copy.BackButton = m.BackButton; copy.HintArrow = m.HintArrow; copy.HA = m.HA;
        };
        LevelScene s = Level("Level_A8");
        copy.OnTap(new TapGesture { Selection = s.Menu.PauseButton });
        Assert.True(copy.SetPause);
        copy.OnTap(new TapGesture { Selection = s.Menu.MainMenuButton.gameObject });
        // Leaving from Level_A8 is expected to bring the fan panel to y 0 and, a frame later,
        // still not load another level.
        Assert.Equal(0, fans.fanPanel.transform.localPosition.y);
        Player.Frame();
        Assert.Equal("Level_A8", Application.loadedLevelName);

        // Moves the arrow away first, so the check shows ShowHint itself puts it back at zero.
        s.Menu.HintArrow.transform.localPosition = new Vector3(5, 5, 5);
        copy.ShowHint();
        Near(Vector3.zero, s.Menu.HintArrow.transform.localPosition);
    }
}
