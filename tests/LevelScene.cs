/*
 * Build is handed to Player as its scene builder, so it runs on every level load: MainMenu.Build
 * lays out the shared menu scene first, then, for level scenes only, the game's components are
 * created and their fields wired to each other and to new objects. Each such call publishes a new
 * LevelScene in Current and ends by running the Setup hook, so tests can add or retag objects once
 * every reference is in place. Box, Off, Anim and Text return what they make so calls can nest.
 */
using System;
using Example;
using UnityEngine;

/// <summary>
/// Builds a level scene as its scene file would: Pleyer_Menu on "_GUI" with its buttons, GadgetsList
/// with one device per name (device, zoom plane, event object, after-event object, shown copy and
/// inventory icon), the code lock, the titanium pad, Camera_Move on the main camera and the gesture
/// object. The room stands at x 10000, out of the UI camera's sight.
/// </summary>
public class LevelScene
{
    /// <summary>
    /// The order sets each device's index: index 0 starts in view at y 0, every later one waits at
    /// y 100.
    /// </summary>
    public static string[] Names = { "Key", "Box", "Card", "Door" };
    /// <summary>
    /// Replaced on each level load, so a test holding an older LevelScene must read this again
    /// after a load or restart.
    /// </summary>
    public static LevelScene Current;
    /// <summary>
    /// Runs again on every level built while it is set, including levels the game loads itself,
    /// until the next GameTest constructor clears it.
    /// </summary>
    public static Action<LevelScene> Setup;

    public Camera Main, UI;
    public GameObject Gui, Gestures;
    public Pleyer_Menu Menu;
    public GadgetsList List;
    public Camera_Move Cam;

    public static GameObject Box(string name, Transform parent, float x, float y, float z, float size = 1, string tag = "Untagged")
    {
        GameObject g = MainMenu.Make(name, parent, x, y, z);
        g.tag = tag;
        // A square of the given size but only 0.1 deep; UI buttons use size 40, room objects size
        // 1.
        g.AddComponent<BoxCollider>().size = new Vector3(size, size, 0.1f);
        return g;
    }

    /// <summary>
    /// Returns the object it was given so it can wrap a Box or Make call.
    /// </summary>
    public static GameObject Off(GameObject g) { g.SetActive(false); return g; }

    public static Animation Anim(GameObject g)
    {
        Animation a = g.AddComponent<Animation>();
        // The clip is named after its object, e.g. "Show0Anim" for device 0's shown copy.
        a.clip = new AnimationClip { name = g.name + "Anim" };
        return a;
    }

    public static TextMesh Text(string name, Transform parent, float x, float y, string text, string tag = "Untagged")
    {
        // The text box is a size 40 collider at z 0, so taps on the text land on it.
        TextMesh t = Box(name, parent, x, y, 0, 40, tag).AddComponent<TextMesh>();
        t.text = text;
        t.gameObject.AddComponent<Renderer>();
        return t;
    }

    public static void Build(int level, string name)
    {
        MainMenu.Build(level, name);
        // Levels 0 and 1 and the "Prison" scene get only the menu scene, and Current keeps its
        // previous value.
        if (level < 2 || name == "Prison") return;
        LevelScene s = Current = new LevelScene();
        s.UI = GameObject.Find("UICamera").GetComponent<Camera>();
        s.Main = Camera.main;
        s.Gui = MainMenu.Make("_GUI");
        Transform gui = s.Gui.transform;
        Pleyer_Menu m = s.Menu = s.Gui.AddComponent<Pleyer_Menu>();
        GadgetsList l = s.List = MainMenu.Make("GadgetsList").AddComponent<GadgetsList>();
        Camera_Move c = s.Cam = s.Main.gameObject.AddComponent<Camera_Move>();
        // The orbit tests expect yaw to end at these limits: 45 after one drag direction, 315
        // after the other.
        c.P_Menu = m; c.MinY = 45; c.MaxY = 315;
        // L7 expects the camera at exactly this point, turned to yaw 180, once it reaches the
        // second vantage point.
        c.SecondPosition = new Vector3(10000, 0, 20); c.SecondPosAngle = new Vector3(0, 180, 0);
        // The references run both ways, so menu, list and camera can reach each other whichever
        // one starts an action.
        m.Cam = c; m.GList = l; l.Menu = m; l.CameraMove = c;

        m.Menu_Plane = MainMenu.Make("Menu_Plane", gui, 0, -280).transform;
        m.PauseButton = Box("PauseButton", gui, 440, 280, 0, 40);
        m.HintButton = Box("HintButton", gui, -440, 280, 0, 40);
        // Starts hidden; zooming onto a plane is expected to show it and returning to hide it.
        m.BackButton = Off(Box("BackButton", gui, 440, -280, 0, 40)).transform;
        m.PauseObject = Off(MainMenu.Make("PauseObject", gui));
        // The pause buttons are children of PauseObject, so they are hidden and shown together
        // with it.
        m.ResumeButton = Box("ResumeButton", m.PauseObject.transform, 0, 100, 0, 40, "PauseButtons").transform;
        m.MainMenuButton = Box("PauseToMainMenuButton", m.PauseObject.transform, 0, 0, 0, 40, "PauseButtons").transform;
        m.RestartButton = Box("RestartButton", m.PauseObject.transform, 0, -100, 0, 40, "PauseButtons").transform;
        Transform sound = Box("SoundOffButton", m.PauseObject.transform, 0, -200, 0, 40, "PauseButtons").transform;
        m.SoundOnButton = MainMenu.Make("SoundOn", sound).transform;
        m.SounOffButton = MainMenu.Make("SoundOff", sound).transform;
        m.PauseActiveButton = Off(MainMenu.Make("PauseActiveButton", gui));
        m.ActiveButton = Off(MainMenu.Make("ActiveButton", gui));
        m.HA = MainMenu.Make("HA", gui);
        m.HintArrow = Off(MainMenu.Make("HintArrow", gui));

        Transform room = MainMenu.Make("Room").transform;
        l.Gadget = new GadgetType[Names.Length];
        for (int i = 0; i < Names.Length; i++)
        {
            // Devices sit 4 units apart: with four names x is 9994, 9998, 10002 and 10006.
            float x = 10000 + 4 * i - 6;
            // Only a device named "Code" gets a "Code" tagged event object, which L5 uses to open
            // the code lock.
            GameObject ev = Box("Event" + i, room, x, -2, 10, 1, Names[i] == "Code" ? "Code" : "Untagged");
            // Device 0 starts at y 0 and the rest at y 100; the after-event object waits at y 98
            // and the inventory icon at y 1000 on the GUI, above the UI camera's view.
            l.Gadget[i] = new GadgetType
            {
                Gadget = Box(Names[i], room, x, i == 0 ? 0 : 100, 10).transform,
                ScaleCameraPlane = Box("Plane" + i, room, x, 0, 5, 1, "Scale").transform,
                Event_Gadget = ev.transform,
                Gadget_After_Event = Box("After" + i, room, x, 98, 10).transform,
                ShowGadet = MainMenu.Make("Show" + i, room, x, 100, 12).transform,
                Menu_Gadget = Box("Menu" + i, gui, 0, 1000, 0, 40).transform,
                Altenative_Event_Gadget = MainMenu.Make("Alternative" + i, room).transform,
            };
            Anim(l.Gadget[i].ShowGadet.gameObject);
            l.Gadget[i].ScaleCameraPlane.GetComponent<BoxCollider>().center = new Vector3(0, 0, -1); // behind the zoomed camera
        }
        l.Switches = new SwitchesType[0];
        // Every special plane is the same object as device 0's plane, so each of them zooms to
        // device 0.
        l.FirstGadgetPlane = l.AlternativeScalePlane = l.MoreScalePlane = l.OneMoreScalePlane = l.SecondMoreScalePlane = l.Gadget[0].ScaleCameraPlane;
        l.TakeGadgetAudio = room.gameObject.AddComponent<AudioSource>();
        l.TakeGadgetParticle = room.gameObject.AddComponent<ParticleSystem>();
        l.CodePlane = MainMenu.Make("CodePlane", gui, 0, 1000).transform;
        l.CodeText = new TextMesh[3];
        // Digits sit at x -100, 0 and 100 and are named CodeText1 to CodeText3, the names the
        // tests tap.
        for (int i = 0; i < 3; i++) l.CodeText[i] = Text("CodeText" + (i + 1), l.CodePlane, -100 + 100 * i, 200, "0", "Code");
        // L5 reaches this by tapping the three digits once, twice and three times.
        l.CodeNumber = "123";
        l.CodeClickAudio = l.CodePlane.gameObject.AddComponent<AudioSource>();
        l.GadgetName = Off(MainMenu.Make("GadgetName", gui)).AddComponent<TextMesh>();
        l.LoadingText = Off(MainMenu.Make("LoadingText", gui)).transform;
        l.PauseButton = m.PauseButton.transform;
        l.EndCameraPosition = new Vector3(10000, 0, 8);
        l.DoorAudio = MainMenu.Make("Door", room).AddComponent<AudioSource>();
        l.DoorAnimation = Anim(l.DoorAudio.gameObject);
        l.HasHitanium = l.HasTitaniumActive = true;
        l.TitaniumMenu = Off(MainMenu.Make("TitaniumMenu", gui));
        string[] keys = { "1", "2", "3", "4", "C", "Off", "Level1", "Level2", "Level3", "Level4", "Level5" };
        // Keys run from x -300 in steps of 60, so "1" is at -300 and "Level5" at 300; the first
        // six, digits 1 to 4, "C" and "Off", are tagged "Numbers".
        for (int i = 0; i < keys.Length; i++) Box(keys[i], l.TitaniumMenu.transform, -300 + 60 * i, 200, 0, 40, i < 6 ? "Numbers" : "Untagged");
        l.Titaniumtext = MainMenu.Make("Titaniumtext", l.TitaniumMenu.transform).AddComponent<TextMesh>();
        l.TitaniumLoad = Off(MainMenu.Make("TitaniumLoad", gui));
        l.TitaniumActive = Off(MainMenu.Make("TitaniumActive", gui));
        // The only accepted pad code; L9 enters 1, 2, 3, 4.
        l.TitaniumCode = new[] { "1234" };

        // Built after the GUI so its recognizers can be pointed at the GUI object.
        s.Gestures = GestureObject("_FingerGestureObj", s.UI, s.Main, s.Gui);
        // Runs last, so the hook sees the whole wired scene and can replace any part of it.
        if (Setup != null) Setup(s);
    }

    /// <summary>
    /// The gesture object of a level: taps, drags and finger down/up on the UI go to the menu object,
    /// taps on the room to it as OnTapMain, drags on the room to the main camera as OnDragMain.
    /// </summary>
    public static GameObject GestureObject(string name, Camera ui, Camera main, GameObject gui)
    {
        GameObject g = MainMenu.Make(name);
        g.AddComponent<MouseInputProvider>();
        MainMenu.Recognizer<TapRecognizer>(g, ui, "OnTap", gui);
        MainMenu.Recognizer<TapRecognizer>(g, main, "OnTapMain", gui);
        MainMenu.Recognizer<DragRecognizer>(g, ui, "OnDrag", gui);
        // Only room drags go to the main camera's object, where Camera_Move is attached; every
        // other gesture goes to the GUI object.
        MainMenu.Recognizer<DragRecognizer>(g, main, "OnDragMain", main.gameObject);
        MainMenu.Recognizer<FingerDownDetector>(g, ui, null, gui);
        MainMenu.Recognizer<FingerUpDetector>(g, ui, null, gui);
        return g;
    }
}
