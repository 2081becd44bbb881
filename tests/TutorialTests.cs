/*
 * Plays the tutorial level through taps and drags at screen positions. One path zooms to the
 * access card, drags its icon onto the card reader, enters the lock code and reaches level 2; the
 * other covers camera orbit, back, pause, sound and main-menu controls. Build is the scene builder
 * the player calls for every level, but only level 1 gets hand-made tutorial objects, wired into
 * PMenuTutorial, GadgetsListTutorial and Camera_MoveTutorial, which refer to one another. Start
 * boots the player, runs the tutorial loader and lets the level settle, so Build's fields are set
 * before a test acts.
 */
using Example;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    PMenuTutorial menu;
    GadgetsListTutorial list;
    Camera_MoveTutorial cam;
    Camera ui, main;

    /// <summary>The tutorial scene: the access card and its card reader, then the code lock.</summary>
    void Build(int level, string name)
    {
        MainMenu.Build(level, name);
        // Other levels keep the plain scene and leave the tutorial fields untouched.
        if (level != 1) return;
        ui = GameObject.Find("UICamera").GetComponent<Camera>();
        main = Camera.main;
        GameObject gui = MainMenu.Make("_GUI");
        menu = gui.AddComponent<PMenuTutorial>();
        list = MainMenu.Make("GadgetsList").AddComponent<GadgetsListTutorial>();
        cam = main.gameObject.AddComponent<Camera_MoveTutorial>();
        // T2 checks the camera's y angle against 45 after a drag.
        cam.P_Menu = menu; cam.MinY = 45; cam.MaxY = 315;
        menu.Cam = cam; menu.GList = list; list.Menu = menu;
        Transform g = gui.transform, room = MainMenu.Make("Room").transform;
        menu.Menu_Plane = MainMenu.Make("Menu_Plane", g, 0, -280).transform;
        menu.PauseButton = LevelScene.Box("PauseButton", g, 440, 280, 0, 40);
        menu.BackButton = LevelScene.Off(LevelScene.Box("BackButton", g, 440, -280, 0, 40)).transform;
        menu.PauseObject = LevelScene.Off(MainMenu.Make("PauseObject", g));
        menu.ResumeButton = LevelScene.Box("ResumeButton", menu.PauseObject.transform, 0, 100, 0, 40, "PauseButtons").transform;
        menu.MainMenuButton = LevelScene.Box("PauseToMainMenuButton", menu.PauseObject.transform, 0, 0, 0, 40, "PauseButtons").transform;
        Transform sound = LevelScene.Box("SoundOffButton", menu.PauseObject.transform, 0, -100, 0, 40, "PauseButtons").transform;
        menu.SoundOnButton = MainMenu.Make("SoundOn", sound).transform;
        menu.SounOffButton = MainMenu.Make("SoundOff", sound).transform;
        menu.PauseActiveButton = LevelScene.Off(MainMenu.Make("PauseActiveButton", g));
        menu.ActiveButton = LevelScene.Off(MainMenu.Make("ActiveButton", g));
        menu.TutorialText = MainMenu.Make("TutorialText", g).AddComponent<TextMesh>();
        menu.TutorialArrow = MainMenu.Make("TutorialArrow", g).transform;
        LevelScene.Anim(menu.TutorialArrow.gameObject);
        menu.AccessCardObj = MainMenu.Make("AccessCardMark", room).transform;
        menu.CardReaderObj = MainMenu.Make("CardReaderMark", room).transform;
        string[] names = { "AccessCard", "Code" };
        list.Gadget = new GadgetTypeTutorial[2];
        for (int i = 0; i < 2; i++)
        {
            // Gives the access card x 9998 and the code lock x 10002, both past 5000, so At
            // projects them through the main camera.
            float x = 9998 + 4 * i;
            list.Gadget[i] = new GadgetTypeTutorial
            {
                Gadget = LevelScene.Box(names[i], room, x, i == 0 ? 0 : 100, 10).transform,
                ScaleCameraPlane = LevelScene.Box("Plane" + i, room, x, 0, 5, 1, "Scale").transform,
                Event_Gadget = LevelScene.Box(i == 0 ? "CardReader" : "CodeLock", room, x, -2, 10, 1, i == 0 ? "Untagged" : "Code").transform,
                Gadget_After_Event = MainMenu.Make("After" + i, room, x, 98, 10).transform,
                ShowGadet = MainMenu.Make("Show" + i, room, x, 100, 12).transform,
                Menu_Gadget = LevelScene.Box("Menu" + i, g, 0, 1000, 0, 40).transform,
            };
            list.Gadget[i].ScaleCameraPlane.GetComponent<BoxCollider>().center = new Vector3(0, 0, -1);
            LevelScene.Anim(list.Gadget[i].ShowGadet.gameObject);
        }
        menu.CardReader = list.Gadget[0].Event_Gadget;
        LevelScene.Anim(menu.CardReader.gameObject);
        // The code lock's zoom plane starts inactive; T1 expects it to turn on only after the card
        // has been used.
        list.Gadget[1].ScaleCameraPlane.gameObject.SetActive(false);
        list.ExitScalePlane = LevelScene.Off(MainMenu.Make("ExitPlane", room)).transform;
        list.KeyCard_Reader_green = MainMenu.Make("ReaderGreen", room).transform;
        list.TakeGadgetAudio = room.gameObject.AddComponent<AudioSource>();
        list.CodePlane = MainMenu.Make("CodePlane", g, 0, 1000).transform;
        list.CodeText = new TextMesh[3];
        // The three digits start at "0", 100 apart; against CodeNumber "100", one tap on the first
        // digit is what T1 uses to finish the level.
        for (int i = 0; i < 3; i++) list.CodeText[i] = LevelScene.Text("CodeText" + (i + 1), list.CodePlane, -100 + 100 * i, 200, "0", "Code");
        list.CodeNumber = "100";
        list.CodeClickAudio = room.gameObject.AddComponent<AudioSource>();
        list.GadgetName = LevelScene.Off(MainMenu.Make("GadgetName", g)).AddComponent<TextMesh>();
        list.LoadingText = LevelScene.Off(MainMenu.Make("LoadingText", g)).transform;
        list.PauseButton = menu.PauseButton.transform;
        list.EndCameraPosition = new Vector3(10000, 0, 8);
        list.DoorAudio = room.gameObject.AddComponent<AudioSource>();
        list.DoorAnimation = LevelScene.Anim(MainMenu.Make("Door", room));
        LevelScene.GestureObject("_FingerGestureObj", ui, main, gui);
    }

    void Start()
    {
        Player.Levels = MainMenu.Levels;
        Player.SceneBuilder = Build;
        Player.Boot();
        Player.Frame();
        Find<StartGame>("StartGame").loadGameLevelTutorial();
        Player.Run(0.1f);
    }

    /// <summary>
    /// Anything with world x past 5000 is a room object seen by the main camera, and everything
    /// else is UI; the point is then converted to screen coordinates.
    /// </summary>
    Vector2 At(Transform t) { return ScreenOf(t.position.x > 5000 ? main : ui, t); }

    [Fact]
    public void T1_Tutorial_play_card_on_reader_then_code_lock_then_next_level()
    {
        Start();
        Assert.Same(menu.AccessCardObj, menu.TutorialArrow.parent);
        // Tapping the card's zoom plane and waiting two seconds zooms in; tapping the card then
        // shows it and moves the arrow to the card reader with the drag instruction.
        Tap(At(list.Gadget[0].ScaleCameraPlane));
        Player.Run(2);
        Assert.True(menu.Scaling);
        Tap(At(list.Gadget[0].Gadget));
        Assert.True(menu.Showing);
        Assert.Same(menu.CardReaderObj, menu.TutorialArrow.parent);
        Assert.Equal("Drag Access card icon on cardreader", menu.TutorialText.text);
        Assert.True(menu.CardReader.animation.isPlaying);
        // Tapping the reader alone keeps the instruction up. Dragging the menu icon onto it hides
        // the arrow and text, brings the code lock to y 0 and enables its zoom plane.
        Tap(At(menu.CardReader));
        Assert.True(menu.TutorialText.gameObject.activeSelf);
        Player.Run(3);
        Drag(At(list.Gadget[0].Menu_Gadget), At(menu.CardReader));
        Assert.False(menu.TutorialArrow.gameObject.activeSelf);
        Assert.False(menu.TutorialText.gameObject.activeSelf);
        Assert.Equal(0, list.Gadget[1].Gadget.position.y, 3);
        Assert.True(list.Gadget[1].ScaleCameraPlane.gameObject.activeSelf);

        // Tapping the lock opens the code plane at y 0. A correct code saves Level 2 and pauses,
        // the green reader light toggles within half a second, and level 2 loads about four
        // seconds later.
        Tap(At(list.Gadget[1].Event_Gadget));
        Assert.True(menu.Coding);
        Assert.Equal(0, list.CodePlane.position.y, 3);
        Tap(At(list.CodeText[0].transform));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.True(menu.SetPause);
        bool green = list.KeyCard_Reader_green.gameObject.activeSelf;
        Player.Run(0.5f);
        Assert.NotEqual(green, list.KeyCard_Reader_green.gameObject.activeSelf);
        Player.Run(3.6f);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void Tutorial_end_keeps_a_higher_saved_level()
    {
        // A saved Level of 9 must not be lowered when the last gadget disappears.
        PlayerPrefs.SetInt("Level", 9);
        Start();
        list.MenuGadgetDisappear(1);
        Assert.Equal(9, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void T2_Tutorial_camera_orbit_zoom_back_and_pause_menu()
    {
        Start();
        // A horizontal drag orbits the camera, which settles at a y angle of 45.
        Drag(new Vector2(100, 320), new Vector2(700, 320));
        Player.Run(3);
        Assert.Equal(45, main.transform.eulerAngles.y, 0);
        Tap(At(list.Gadget[0].ScaleCameraPlane));
        Player.Run(2);
        Assert.True(menu.BackButton.gameObject.activeSelf);
        Tap(At(menu.BackButton));
        Player.Run(3);
        Assert.False(menu.Scaling);

        // Pausing shows the pause object and an interstitial. While Resume is held, the active
        // marker sits half a unit in front of it, and releasing resumes the game.
        Tap(At(menu.PauseButton.transform));
        Assert.True(menu.PauseObject.activeSelf);
        Assert.True(Logged("Cytaren: interstitial shown"));
        Press(At(menu.ResumeButton));
        Near(menu.ResumeButton.position - new Vector3(0, 0, 0.5f), menu.ActiveButton.transform.position);
        Release();
        Assert.False(menu.PauseObject.activeSelf);
        Assert.True(menu.PauseButton.activeSelf);
        Tap(At(menu.PauseButton.transform));
        // Each press of the sound button toggles the listener volume between 0 and 1 and shows the
        // matching icon.
        Tap(At(menu.SoundOnButton.parent));
        Assert.Equal(0, AudioListener.volume); // the first press mutes
        Assert.True(menu.SounOffButton.gameObject.activeSelf);
        Tap(At(menu.SoundOnButton.parent));
        Assert.Equal(1, AudioListener.volume);
        Tap(At(menu.MainMenuButton));
        Assert.Equal("main", Application.loadedLevelName);
    }
}
