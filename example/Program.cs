using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Does the host's part: sets the build list, keeps PlayerPrefs in a file, builds the main menu,
    /// runs frames and clicks, in order, the objects named on the command line (default: PlayButton),
    /// printing what changed after each click.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0) args = new[] { "PlayButton" };
            Player.Levels = MainMenu.Levels;
            Player.SceneBuilder = MainMenu.Build;
            Player.PrefsFile = Path.Combine(Path.GetTempPath(), "escape-rooms-prefs.txt");
            Player.Boot();
            Player.Run(0.5f);
            foreach (string name in args)
            {
                int logged = Player.Log.Count;
                GameObject target = GameObject.Find(name);
                Console.WriteLine("== click " + name);
                if (target == null) { Console.WriteLine("   (no active object named " + name + ")"); continue; }
                Vector3 vp = GameObject.Find("UICamera").GetComponent<Camera>().WorldToViewportPoint(target.transform.position);
                Player.MousePosition = new Vector3(vp.x * Screen.width, vp.y * Screen.height, 0);
                Player.MouseDown = true;
                Player.Frame();
                Player.MouseDown = false;
                Player.Run(0.5f);
                Report(logged);
            }
            PlayerPrefs.Save();
            return 0;
        }

        static void Report(int logged)
        {
            string[] menus = { "MainMenu", "ThemeSelectMenu", "LevelSelectFon", "LevelSelectHorr", "Loadingplane" };
            Console.WriteLine("   menus shown: " + string.Join(", ", menus.Where(m => GameObject.Find(m) != null)));
            Console.WriteLine("   level: " + Application.loadedLevel + " (" + Application.loadedLevelName + ")");
            Console.WriteLine("   the Android side and the log wrote " + (Player.Log.Count - logged) + " lines, printed above");
        }
    }
}
