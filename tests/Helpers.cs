/*
 * Gives every game test a shared base: the constructor clears the player and the game's static
 * state, and helpers boot the menu or a level through Player, feed mouse input one frame at a time
 * and turn objects into screen points. A test drives the game only through Player: it sets
 * MousePosition and MouseDown, then Frame or Run advances time, and LevelScene.Current or
 * FindObjectOfType hands back the objects that were built. Player, PlayerPrefs and the game's
 * events are static and shared, so the assembly attribute turns off parallel test runs.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty player, as a fresh start of the game.</summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Player.Reset();
        // The game's static events outlive the objects of earlier tests.
        typeof(CytarenSdk).GetField("PaySuccess", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        // GetField gives null if either field is renamed, and SetValue then throws, so a rename
        // makes every test fail in this constructor.
        typeof(AndroidPurchases).GetField("OnPaySuccess", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        // Purchase setup flags go back to false, so each test sees the purchase code start up
        // again.
        AndroidPurchases.started = AndroidPurchases.iabsetup = false;
        CytarenSdk.SetLastWatchTime(-1);
        // A Setup left by an earlier test would otherwise change every level this test builds.
        LevelScene.Setup = null;
    }

    /// <summary>Starts at the main menu and loads the level, as the game does.</summary>
    protected static LevelScene Level(string name = "Level_04", params string[] devices)
    {
        // With no names the four default devices are built; Level("Level_04", "Code", "Box")
        // builds two, so Gadget has length 2.
        LevelScene.Names = devices.Length > 0 ? devices : new[] { "Key", "Box", "Card", "Door" };
        Player.Levels = MainMenu.Levels;
        Player.SceneBuilder = LevelScene.Build;
        Player.Boot();
        Player.Frame();
        // LevelScene.Build runs during this load and sets Current; for a level below 2 or "Prison"
        // it returns early and Current is not replaced.
        Application.LoadLevel(name);
        Player.Run(0.1f);
        return LevelScene.Current;
    }

    /// <summary>
    /// LevelScene puts the room at x 10000, so anything tagged "Scale" or beyond x 5000 is aimed at
    /// through the main camera and everything else through the UI camera: Event0 at x 9994 uses
    /// Main, Menu0 at x 0 uses UI.
    /// </summary>
    protected static Vector2 At(LevelScene s, Transform t) { return ScreenOf(t.gameObject.tag == "Scale" || t.position.x > 5000 ? s.Main : s.UI, t); }
    protected static void Tap(LevelScene s, Transform t) { Tap(At(s, t)); }
    protected static void Tap(LevelScene s, string name) { Tap(s, Find(name).transform); }

    /// <summary>Zooms the camera onto a plane and waits until it arrived.</summary>
    protected static void Zoom(LevelScene s, int device) { Tap(s, s.List.Gadget[device].ScaleCameraPlane); Player.Run(2); }

    public void Dispose() { Player.Reset(); }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
    /// <summary>
    /// Matches any log line that contains the text anywhere, not only whole lines.
    /// </summary>
    protected static bool Logged(string text) { return Player.Log.Any(l => l.Contains(text)); }
    protected static bool Errors() { return Player.Log.Any(l => l.StartsWith("Error")); }

    /// <summary>Boots the main menu, optionally with saved prefs, and lets every Start run.</summary>
    protected static StartGame Menu(Action prefs = null)
    {
        Player.Reset();
        // The prefs callback runs after Reset, so whatever it writes survives and is what the menu
        // reads when it boots.
        if (prefs != null) prefs();
        Player.Levels = MainMenu.Levels;
        Player.SceneBuilder = MainMenu.Build;
        Player.Boot();
        Player.Run(0.1f);
        // Returns null when the built menu has no StartGame, since the cast of a null result gives
        // null.
        return (StartGame)UnityEngine.Object.FindObjectOfType(typeof(StartGame));
    }

    protected static Camera UI { get { return Find<Camera>("UICamera"); } }

    protected static Vector2 ScreenOf(Camera cam, Transform t)
    {
        BoxCollider box = t.GetComponent<BoxCollider>();
        // Aims at the collider's centre rather than the pivot; the offset is added unrotated and
        // unscaled, so scale planes with centre (0, 0, -1) are hit one unit lower in z.
        Vector3 v = cam.WorldToViewportPoint(box == null ? t.position : t.position + box.center);
        // Viewport coordinates run 0 to 1, so multiplying by the screen size gives pixels, e.g.
        // 0.5 on a 960 wide screen is 480.
        return new Vector2(v.x * Screen.width, v.y * Screen.height);
    }

    protected static void Press(Vector2 p) { Player.MousePosition = p; Player.MouseDown = true; Player.Frame(); }
    protected static void Release() { Player.MouseDown = false; Player.Frame(); }
    /// <summary>
    /// Press and Release each advance one frame, so a tap spans two frames with the same position.
    /// </summary>
    protected static void Tap(Vector2 p) { Press(p); Release(); }
    protected static void Tap(Camera cam, string name) { Tap(ScreenOf(cam, Find(name).transform)); }

    protected static void Drag(Vector2 from, Vector2 to)
    {
        Press(from);
        // Four evenly spaced frames reach the end point: from (100, 100) to (700, 600) the pointer
        // visits (250, 225), (400, 350), (550, 475) and (700, 600), making six frames in all with
        // the press and release.
        for (int i = 1; i <= 4; i++) { Player.MousePosition = from + new Vector2((to.x - from.x) * i / 4, (to.y - from.y) * i / 4); Player.Frame(); }
        Release();
    }

    /// <summary>
    /// The string form reads the local y, while the Transform form below reads the world y; with
    /// parents at the origin both agree.
    /// </summary>
    protected static float Y(string name) { return Find(name).transform.localPosition.y; }
    protected static float Y(Transform t) { return t.position.y; }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
    {
        // The distance must be strictly below the tolerance, so an error equal to it fails.
        Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + " but was " + actual);
    }
}
