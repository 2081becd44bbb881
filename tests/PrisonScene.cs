/*
 * Adds the prison's objects on top of the generic level scene when the scene is "Prison", and
 * wires the camera mover, player menu, device list and game-over panel to each other. World
 * objects sit under "Room" around x = 10000, and GUI objects sit under "!!initGUI" near the
 * origin. Tests rely on that split to pick a camera from an object's x coordinate. Build reads
 * Names for the device objects and stores its result in Current, so a test sets Names before the
 * build and reads Current after it. Many objects start switched off through LevelScene.Off and are
 * left for the game code to show.
 */
using Example;
using UnityEngine;

/// <summary>
/// Builds the prison scene ("Prison") as its scene file would: GadgetsList_Prison with 17 devices and
/// 44 switches, Pleyer_Menu_Prison on "!!initGUI" with its pause menu, map, arrows and monitor,
/// Camera_Move_Prison on the main camera and the gesture object "!!FingerGestureObj".
/// </summary>
public class PrisonScene
{
    /// <summary>
    /// Optional names for the 17 device objects; a null entry falls back to "Gadget" plus the
    /// index.
    /// </summary>
    public static string[] Names = new string[17];
    /// <summary>
    /// Set only by a Build for "Prison"; other scenes leave it unchanged.
    /// </summary>
    public static PrisonScene Current;

    public Camera Main, UI;
    public GameObject Gui, Gestures;
    public Pleyer_Menu_Prison Menu;
    public GadgetsList_Prison List;
    public Camera_Move_Prison Cam;
    public GameOver GameOver;

    static GameObject Box(string name, Transform parent, float x, float y, float z, float size = 1, string tag = "Untagged")
    {
        return LevelScene.Box(name, parent, x, y, z, size, tag);
    }

    public static void Build(int level, string name)
    {
        // The shared level contents are built for every scene first, and the prison objects are
        // added on top of them.
        LevelScene.Build(level, name);
        if (name != "Prison") return;
        PrisonScene s = Current = new PrisonScene();
        s.UI = GameObject.Find("UICamera").GetComponent<Camera>();
        s.Main = Camera.main;
        GadgetsList_Prison l = s.List = MainMenu.Make("GadgetsList").AddComponent<GadgetsList_Prison>();
        s.Gui = MainMenu.Make("!!initGUI");
        Transform gui = s.Gui.transform, room = MainMenu.Make("Room").transform;
        Pleyer_Menu_Prison m = s.Menu = s.Gui.AddComponent<Pleyer_Menu_Prison>();
        Camera_Move_Prison c = s.Cam = s.Main.gameObject.AddComponent<Camera_Move_Prison>();
        c.P_Menu = m; c.MinY = 45; c.MaxY = 315;
        // The menu, list and camera hold references to each other in both directions, so each can
        // reach the others after Build returns.
        m.Cam = c; m.GList = l; l.Menu = m; l.CameraMove = c;

        m.Menu_Plane = MainMenu.Make("Menu_Plane", gui, 0, -280).transform;
        m.PauseButton = Box("PauseButton", gui, 440, 280, 0, 40);
        m.HintButton = Box("HintButton", gui, -440, 280, 0, 40);
        m.BackButton = LevelScene.Off(Box("BackButton", gui, 440, -280, 0, 40)).transform;
        m.PauseObject = LevelScene.Off(MainMenu.Make("PauseObject", gui));
        // The pause buttons are children of the hidden PauseObject and carry the "PauseButtons"
        // tag.
        m.ResumeButton = Box("ResumeButton", m.PauseObject.transform, 0, 100, 0, 40, "PauseButtons").transform;
        m.MainMenuButton = Box("PauseToMainMenuButton", m.PauseObject.transform, 0, 0, 0, 40, "PauseButtons").transform;
        m.RestartButton = Box("RestartButton", m.PauseObject.transform, 0, -100, 0, 40, "PauseButtons").transform;
        m.SounOffButton = Box("SoundOffButton", m.PauseObject.transform, 0, -200, 0, 40, "PauseButtons").transform;
        m.SoundText = m.SounOffButton.gameObject.AddComponent<TextMesh>();
        m.SoundText.text = "sound:on";
        m.PauseActiveButton = LevelScene.Off(MainMenu.Make("PauseActiveButton", gui));
        m.ActiveButton = LevelScene.Off(MainMenu.Make("ActiveButton", gui));
        m.stringToEdit = "";
        m.PasswordTexts = new TextMesh[8];
        // Eight letter slots, one per character of "escape3d", the password typed in the monitor
        // test.
        for (int i = 0; i < 8; i++)
        {
            // Letters sit at x 10000 to 10007 in the room, and each gets a Renderer so the game
            // can set its material.
            m.PasswordTexts[i] = MainMenu.Make("Letter" + i, room, 10000 + i, 20, 10).AddComponent<TextMesh>();
            m.PasswordTexts[i].gameObject.AddComponent<Renderer>();
        }
        // Index 0 is "Wrong", 1 "Elsewhere" and 2 "Right"; the monitor test reads these names back
        // from each letter's material.
        m.ArrMaterial = new[] { new Material { name = "Wrong" }, new Material { name = "Elsewhere" }, new Material { name = "Right" } };
        m.Map = LevelScene.Off(MainMenu.Make("Map", gui));
        Box("MapResumeButton", m.Map.transform, -100, 200, 0, 40);
        Box("GoThereButton", m.Map.transform, 100, 200, 0, 40);
        m.MapGadgets = new GameObject[17];
        m.MapEvents = new GameObject[17];
        for (int i = 0; i < 17; i++)
        {
            m.MapGadgets[i] = LevelScene.Off(MainMenu.Make("MapGadget" + i, m.Map.transform));
            m.MapEvents[i] = LevelScene.Off(MainMenu.Make("MapEvent" + i, m.Map.transform));
        }
        m.MapCodeBar = LevelScene.Off(MainMenu.Make("MapCodeBar", m.Map.transform));
        m.MapPassword = LevelScene.Off(MainMenu.Make("MapPassword", m.Map.transform));
        m.MapArrow = MainMenu.Make("MapArrow", m.Map.transform);
        m.MapNeedToFind = LevelScene.Off(MainMenu.Make("MapNeedToFind", m.Map.transform)).AddComponent<TextMesh>();
        m.ArrOfArrows = new GameObject[23];
        m.ArrPointofChangaPosition = new Vector3[23];
        m.MapPlayerPositions = new GameObject[23];
        // Arrow k sits at x = 10000 + 2k - 22, from 9978 at k = 0 to 10022 at k = 22, and its
        // camera point sits at x = 10000 + k, z = -5.
        for (int k = 0; k < 23; k++)
        {
            m.ArrOfArrows[k] = Box("Arrow" + k, room, 10000 + 2 * k - 22, -4, 10, 1, "CameraChangePosition");
            m.ArrPointofChangaPosition[k] = new Vector3(10000 + k, 0, -5);
            m.MapPlayerPositions[k] = MainMenu.Make("MapPosition" + k, m.Map.transform, k, 0);
        }

        l.Gadget = new GadgetType1[17];
        for (int i = 0; i < 17; i++)
        {
            // Devices are 2 apart, from x = 9984 (i = 0) to 10016 (i = 16).
            float x = 10000 + 2 * i - 16;
            // Device 0 starts at y 0 while the rest wait at y 100, and each menu icon waits at y
            // 1000 in the GUI; the tests expect the next device at y 0 once the previous one is
            // used.
            l.Gadget[i] = new GadgetType1
            {
                Gadget = Box(Names[i] ?? "Gadget" + i, room, x, i == 0 ? 0 : 100, 10).transform,
                ScaleCameraPlane = Box("Plane" + i, room, x, 0, 5, 1, "Scale").transform,
                Event_Gadget = Box("Event" + i, room, x, -2, 10).transform,
                Gadget_After_Event = MainMenu.Make("After" + i, room, x, 98, 10).transform,
                ShowGadet = MainMenu.Make("Show" + i, room, x, 100, 12).transform,
                Menu_Gadget = Box("Menu" + i, gui, 0, 1000, 0, 40).transform,
            };
            // Moves the zoom plane's collider centre 1 unit along -z from its object at z 5.
            l.Gadget[i].ScaleCameraPlane.GetComponent<BoxCollider>().center = new Vector3(0, 0, -1);
            LevelScene.Anim(l.Gadget[i].ShowGadet.gameObject);
        }
        l.Switches = new SwitchesType1[44];
        for (int j = 0; j < 44; j++)
        {
            // Switches run from x = 9957 (j = 0) to 10043 (j = 43); each event starts at y 4 and
            // its after-event at y 104, and the tests expect these positions to swap when a switch
            // turns on.
            float x = 10000 + 2 * j - 43;
            l.Switches[j] = new SwitchesType1
            {
                Switch = Box("Switch" + j, room, x, 3, 10, 1, "Switch").transform,
                SwitchOnAnim = new AnimationClip(), SwitchOffAnim = new AnimationClip(), HasEvent = true,
                SwitchEvent = MainMenu.Make("SwitchEvent" + j, room, x, 4, 10).transform,
                SwitchAfterEvent = MainMenu.Make("SwitchAfter" + j, room, x, 104, 10).transform,
            };
            // The Animation component lets the switch tests check isPlaying after a toggle.
            l.Switches[j].Switch.gameObject.AddComponent<Animation>();
        }
        l.FirstGadgetPlane = l.Gadget[0].ScaleCameraPlane;
        l.TakeGadgetAudio = room.gameObject.AddComponent<AudioSource>();
        l.TakeGadgetParticle = room.gameObject.AddComponent<ParticleSystem>();
        l.GadgetName = LevelScene.Off(MainMenu.Make("GadgetName", gui)).AddComponent<TextMesh>();
        l.LoadingText = LevelScene.Off(MainMenu.Make("LoadingText", gui)).transform;
        l.PauseButton = m.PauseButton.transform;
        l.EndAngle = new Vector3(20, 90, 0);
        l.DoorAudio = room.gameObject.AddComponent<AudioSource>();
        l.DoorAnimation = LevelScene.Anim(MainMenu.Make("Door", room));
        l.HasHitanium = l.HasTitaniumActive = true;
        l.TitaniumMenu = LevelScene.Off(MainMenu.Make("TitaniumMenu", gui));
        // Six pad keys tagged "Numbers" run 60 apart from x -300; "4321" is the only configured
        // code.
        string[] keys = { "1", "2", "3", "4", "C", "Off" };
        for (int i = 0; i < keys.Length; i++) Box(keys[i], l.TitaniumMenu.transform, -300 + 60 * i, 200, 0, 40, "Numbers");
        l.Titaniumtext = MainMenu.Make("Titaniumtext", l.TitaniumMenu.transform).AddComponent<TextMesh>();
        l.TitaniumLoad = LevelScene.Off(MainMenu.Make("TitaniumLoad", gui));
        l.TitaniumActive = LevelScene.Off(MainMenu.Make("TitaniumActive", gui));
        l.TitaniumCode = new[] { "4321" };
        l.ScalePlanesPilows = MainMenu.Make("PillowPlanes", room);
        // Only the pillow gets a Renderer, which the cutting test expects to be disabled; the
        // duvet is expected to be removed instead.
        Box("Pillow", room, 10010, -6, 10, 1, "Pillow").AddComponent<Renderer>();
        Box("Duvet", room, 10012, -6, 10, 1, "Duvet");
        // The cut pieces are prefabs, so the copies the game makes are named "CutPillow(Clone)"
        // and "CutDuvet(Clone)".
        l.PilowPrefab = Player.MakePrefab(MainMenu.Make("CutPillow")).transform;
        l.DuvetPrefab = Player.MakePrefab(MainMenu.Make("CutDuvet")).transform;
        l.CodeBars = new Transform[5];
        l.CodeBarText = new TextMesh[5];
        // Five code bars sit 2 apart from x 9996 to 10004; each starts at "0", is scaled to 1/40
        // and is tagged "CodeBars", and its transform is the tap target.
        for (int b = 0; b < 5; b++)
        {
            l.CodeBarText[b] = LevelScene.Text("CodeBar" + b, room, 10000 + 2 * b - 4, 5, "0", "CodeBars");
            l.CodeBarText[b].transform.localScale = Vector3.one / 40;
            l.CodeBars[b] = l.CodeBarText[b].transform;
        }
        l.CodeDoorAnimation = LevelScene.Anim(MainMenu.Make("CodeDoor", room));
        l.CodeDoorAudio = room.gameObject.AddComponent<AudioSource>();
        Box("MonitorInsertCode", room, 10000, -5, 10);
        l.MonitorPasswording = MainMenu.Make("MonitorPasswording", room);
        l.MonitorWithExitCode = LevelScene.Off(MainMenu.Make("MonitorWithExitCode", room));
        l.CodingExitPlane = MainMenu.Make("CodingExitPlane", room, 10000, 100, 10).transform;
        l.PillowCutAudio = room.gameObject.AddComponent<AudioSource>();
        l.CongratulationScreen = LevelScene.Off(MainMenu.Make("Congratulation", gui));
        s.GameOver = MainMenu.Make("Panel-GameOver").AddComponent<GameOver>();
        s.GameOver.gameOverScreen = LevelScene.Off(MainMenu.Make("GameOverScreen", s.GameOver.transform));

        // The gesture object is made last, after both cameras and the GUI root it receives exist.
        s.Gestures = LevelScene.GestureObject("!!FingerGestureObj", s.UI, s.Main, s.Gui);
    }
}
