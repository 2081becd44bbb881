/*
 * Builds the menu scene in code. Build always makes the UI camera, the main camera and the shared
 * objects. Shared registers the persistent UIRoot and Hints objects as gameController prefabs and,
 * unless GameFunctions already exists, adds the SDK and GameFunctions objects. Only for build
 * index 0 does Build go on to add StartGame, a gesture object whose tap, finger-down and finger-up
 * recognizers raycast through the UI camera and report to StartGame, and the menus with their
 * buttons. It then switches off the theme menu, both level-select menus and the loading plane.
 * Button and LevelButtons give clickable objects 60 x 60 box colliders, and Levels lists the scene
 * names in build order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Builds the main menu scene ("main", build index 0) from the game's classes, as the scene file
    /// would: cameras, the gesture object, StartGame with its menus and level buttons, the
    /// gameController with its UIRoot and Hints prefabs, CytarenSdk and GameFunctions.
    /// </summary>
    public static class MainMenu
    {
        /// <summary>
        /// Computed once, when the class is first used, and the array index is the build index.
        /// main is at 0 and Tutorial at 1, Level_01 to Level_19 are at 2 to 20, and Prison is at
        /// 21. Level_A1 to Level_A5 follow at 22 to 26 and Level_A8 at 27, 28 names in all.
        /// </summary>
        public static readonly string[] Levels = BuildList();

        static string[] BuildList()
        {
            List<string> names = new List<string> { "main", "Tutorial" };
            // The name carries i - 1 in two digits, so i = 2 adds Level_01 and i = 20 adds
            // Level_19, one below each level's build index.
            for (int i = 2; i <= 20; i++) names.Add("Level_" + (i - 1).ToString("00"));
            names.AddRange(new[] { "Prison", "Level_A1", "Level_A2", "Level_A3", "Level_A4", "Level_A5", "Level_A8" });
            return names.ToArray();
        }

        /// <summary>
        /// Creates a named object at local position (x, y, z); with no parent that position is in
        /// world space. Every other builder here goes through it.
        /// </summary>
        public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            GameObject g = new GameObject(name);
            // The parent is set before the position because Unity keeps the world position when
            // transform.parent changes. Setting localPosition afterwards is what makes the
            // coordinates relative to the parent.
            if (parent != null) g.transform.parent = parent;
            g.transform.localPosition = new Vector3(x, y, z);
            return g;
        }

        /// <summary>A button the finger can hit: a 60 x 60 box collider.</summary>
        public static GameObject Button(string name, Transform parent, float x, float y, string tag = "MainButton")
        {
            GameObject g = Make(name, parent, x, y);
            g.tag = tag;
            // The box is centred on the object and scaled by its transform. At scale 1, a ray from
            // the UI camera hits it within 30 units of the object's position on x and y.
            g.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
            return g;
        }

        public static Camera UICamera()
        {
            // Placed at z -10 with default rotation, so it looks along +z at the menu objects
            // built near z 0. Program turns click targets into screen points through this camera.
            GameObject g = Make("UICamera", null, 0, 0, -10);
            Camera cam = g.AddComponent<Camera>();
            cam.orthographic = true;
            g.AddComponent<CameraScale>().UICam = cam;
            return cam;
        }

        public static Camera MainCamera()
        {
            // At x 10000 this camera's view lies away from the menu objects near the origin, which
            // are reached through the UI camera instead.
            GameObject g = Make("Main Camera", null, 10000, 0, -10);
            // Camera.main looks for this tag, and GestureRecognizer.Pick falls back to Camera.main
            // when a recognizer has no RaycastCamera.
            g.tag = "MainCamera";
            return g.AddComponent<Camera>();
        }

        /// <summary>
        /// A null message keeps the name set by the recognizer's constructor (OnTap, OnFingerDown
        /// or OnFingerUp). With no targets, Send delivers to the gesture object itself.
        /// </summary>
        public static T Recognizer<T>(GameObject gestures, Camera cam, string message, params GameObject[] targets) where T : GestureRecognizer, new()
        {
            T r = gestures.AddComponent<T>();
            r.RaycastCamera = cam;
            if (message != null) r.Message = message;
            r.Targets = targets;
            return r;
        }

        /// <summary>The objects every scene holds: the gameController with its prefabs, the SDK and GameFunctions.</summary>
        public static void Shared()
        {
            GameObject uiRoot = Make("UIRoot");
            uiRoot.AddComponent<DontDestroy>();
            uiRoot.AddComponent<HintsAndPurchaseHandler>();
            Make("Panel-loading", uiRoot.transform);
            // Panels that start at y -5000 sit at the off-screen position that
            // tsFacebook.showHideFan also uses; they are moved there, not deactivated.
            GameObject purchase = Make("Panel-Purchase", uiRoot.transform, 0, -5000);
            // Builds Button-2Hints/Price/Label-Price, with the label two levels below the button;
            // the next line does the same for the five-hint button.
            Make("Label-Price", Make("Price", HintButton("Button-2Hints", purchase.transform, "hints2", uiRoot).transform).transform).AddComponent<UILabel>();
            Make("Label-Price", Make("Price", HintButton("Button-5Hints", purchase.transform, "hints5", uiRoot).transform).transform).AddComponent<UILabel>();
            HintButton("Button-Close", purchase.transform, "hintsClose", uiRoot);
            GameObject requester = Make("Panel-HintsRequester", uiRoot.transform, 0, -5000);
            Make("Label-HintsRequester", requester.transform).AddComponent<UILabel>();
            GameObject offset = Make("HintRequester-Offset", requester.transform);
            HintButton("Button-Yes", offset.transform, "hintsRequesterYes", uiRoot);
            HintButton("Button-No", offset.transform, "hintsRequesterNo", uiRoot);
            GameObject free = Make("Free-Hint", purchase.transform);
            HintButton("Button-HintsFB", free.transform, "fbButton", uiRoot);
            HintButton("Button-HintsTW", free.transform, "twButton", uiRoot);
            HintButton("Button-Hints", Make("Panel-Hints", uiRoot.transform).transform, "showHintsRequester", uiRoot);
            Make("Panel-PrisonIntro", uiRoot.transform, 0, -5000).AddComponent<Prisonintro>();
            GameObject hints = Make("Hints");
            hints.AddComponent<Hints>();
            hints.AddComponent<DontDestroy>();
            gameController controller = Make("gameController").AddComponent<gameController>();
            controller.prefab_UIRoot = Player.MakePrefab(uiRoot);
            controller.prefab_Hints = Player.MakePrefab(hints);
            // If an active GameFunctions already exists, the SDK and GameFunctions are not built
            // again. UIRoot, Hints and gameController above are still made on every call.
            if (GameObject.Find("GameFunctions") != null) return;
            CytarenSdk sdk = Make("CytarenSdk").AddComponent<CytarenSdk>();
            sdk.iapItemIntegrateId = new List<string> { "2hints", "5hints" };
            sdk.iapItemOriginId = new List<string> { "2hints", "5hints" };
            sdk.intouchIapItemOriginId = new List<string>();
            GameFunctions functions = Make("GameFunctions").AddComponent<GameFunctions>();
            functions.bundleIdentifier = "com.escape.rooms";
        }

        static GameObject HintButton(string name, Transform parent, string function, GameObject target)
        {
            // On click, UIButtonMessage sends the function name to uiRoot with the button object
            // as argument. Any component on uiRoot with a method of that name receives it.
            UIButtonMessage message = Make(name, parent).AddComponent<UIButtonMessage>();
            message.functionName = function;
            message.target = target;
            return message.gameObject;
        }

        static Transform[] LevelButtons(Transform parent, int count)
        {
            Transform[] buttons = new Transform[count];
            for (int i = 0; i < count; i++)
            {
                // The button goes in column i % 6 and row i / 6, so i = 7 lands at x -300 + 120 =
                // -180, y 100 - 120 = -20. Twelve buttons fill two rows and six fill one.
                GameObject b = Button("Button" + i, parent, -300 + 120 * (i % 6), 100 - 120 * (i / 6), "Button");
                b.AddComponent<UIButton>();
                Make("Num", b.transform).AddComponent<UISprite>();
                // The UI camera is at z -10. The lock's box, at z -1, is 8.5 units from it against
                // 9.5 for the button's box, so the raycast picks Locklevel while it is active.
                Make("Locklevel", b.transform, 0, 0, -1).AddComponent<BoxCollider>().size = new Vector3(60, 60, 1); // covers the button
                buttons[i] = b.transform;
            }
            return buttons;
        }

        static GameObject Highlight(string name)
        {
            GameObject g = Make(name);
            // With the renderer off, the marker draws nothing while its object stays active and
            // findable.
            g.AddComponent<Renderer>().enabled = false;
            return g;
        }

        /// <summary>Builds the main menu; other scenes only get the shared objects.</summary>
        public static void Build(int level, string name)
        {
            // Both cameras and the shared objects are made for every level; only build index 0
            // gets past the return below.
            Camera ui = UICamera();
            MainCamera();
            Shared();
            if (level != 0) return;
            GameObject root = Make("StartGame");
            StartGame game = root.AddComponent<StartGame>();
            GameObject gestures = Make("_FingerGestureObj");
            gestures.AddComponent<MouseInputProvider>();
            // The three recognizers share the gesture object and its mouse provider. They raycast
            // through the UI camera and send OnTap, OnFingerDown and OnFingerUp to StartGame's
            // object.
            Recognizer<TapRecognizer>(gestures, ui, null, root);
            Recognizer<FingerDownDetector>(gestures, ui, null, root);
            Recognizer<FingerUpDetector>(gestures, ui, null, root);

            game.MainMenu = Make("MainMenu", root.transform);
            Button("PlayButton", game.MainMenu.transform, 0, 100);
            Button("SelectLevelButton", game.MainMenu.transform, 0, 0);
            Button("Tutorial", game.MainMenu.transform, 0, -100);
            game.ExitButton = Button("ExitButton", game.MainMenu.transform, 0, -200);
            game.ThemeSelectMenu = Make("ThemeSelectMenu", root.transform);
            Button("MensionButton", game.ThemeSelectMenu.transform, -200, 0);
            game.HorrorActiveButton = Button("HorrorButton", game.ThemeSelectMenu.transform, 200, 0);
            // HorrorLocked sits on the same spot as HorrorButton but has no collider, so raycasts
            // can only hit the button.
            game.HorrorUnActiveButton = Make("HorrorLocked", game.ThemeSelectMenu.transform, 200, 0);
            game.LevelSelectFon = Make("LevelSelectFon", root.transform);
            game.Buttons = LevelButtons(game.LevelSelectFon.transform, 12);
            Button("Back", game.LevelSelectFon.transform, 0, -250);
            game.LevelSelectHorr = Make("LevelSelectHorr", root.transform);
            game.ButtonsHorr = LevelButtons(game.LevelSelectHorr.transform, 6);
            Button("Back", game.LevelSelectHorr.transform, 0, -250);
            // Menus are switched off only after their children are built. Inactive objects are
            // skipped by GameObject.Find and by Physics.Raycast, so the two Back buttons do not
            // compete while only one level menu is shown.
            game.ThemeSelectMenu.SetActive(false);
            game.LevelSelectFon.SetActive(false);
            game.LevelSelectHorr.SetActive(false);
            game.ActiveButton = Highlight("ActiveButton").transform;
            game.ActiveMenuButton = Highlight("ActiveMenuButton").transform;
            game.Loadingplane = Make("Loadingplane").transform;
            game.Loadingplane.gameObject.SetActive(false);
        }
    }
}
