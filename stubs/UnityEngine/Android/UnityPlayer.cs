// Stand-in for the Java side of the Unity player on Android (com.unity3d.player.UnityPlayer and the
// activity): runOnUiThread runs the runnable; UnitySendMessage delivers the message to the GameObject
// at the next frame, as the device does.
using UnityEngine;

namespace android.app
{
    public class Activity
    {
        public void runOnUiThread(AndroidJavaRunnable runnable) { runnable(); }
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();

        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            Player.Post(() =>
            {
                GameObject target = GameObject.Find(gameObjectName);
                if (target == null) Debug.LogWarning("UnitySendMessage: object " + gameObjectName + " not found");
                else target.SendMessage(methodName, message);
            });
        }
    }
}

namespace android.widget
{
    /// <summary>Stand-in for Android's toast: show writes "Toast: text".</summary>
    public class Toast
    {
        string text;
        public static Toast makeText(object context, string text, int duration) { return new Toast { text = text }; }
        public void show() { Debug.Log("Toast: " + text); }
    }
}

namespace com
{
    /// <summary>Stand-in for the ad SDK: it writes what it was asked to show.</summary>
    public class Guider
    {
        static Guider instance;
        public static Guider Instance() { return instance ?? (instance = new Guider()); }
        public void onCreate(object activity) { Debug.Log("Guider: created"); }
        public void ShowInterstitial(object activity) { Debug.Log("Guider: interstitial shown"); }
    }
}
