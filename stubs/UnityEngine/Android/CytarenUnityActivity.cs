// Stand-in for the ad and store plug-in (com.example.sochounitysdk.CytarenUnityActivity). Ads are
// written to the log. The store answers through UnitySendMessage to "CytarenSdk": setup finishes,
// and a purchase answers unpaid (OnPurchaseError). Only a test may set Paid: a purchase then answers
// with the purchase JSON (OnPurchaseResponse) and its consume with OnConsumeFinished.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using com.unity3d.player;

namespace com.example.sochounitysdk
{
    public class CytarenUnityActivity
    {
        internal static bool Paid; // visible to the tests project alone
        static readonly Dictionary<string, string> owned = new Dictionary<string, string>();
        static int orders;

        internal static void Reset() { Paid = false; owned.Clear(); }

        static void Answer(string method, string message) { UnityPlayer.UnitySendMessage("CytarenSdk", method, message); }

        public static void OnCreate(object activity) { Debug.Log("Cytaren: created"); }
        public static void OnInit(string interstitialId, string bannerId) { Debug.Log("Cytaren: ads set up"); }
        public static void ShowBanner(int pos, int type) { Debug.Log("Cytaren: banner shown at " + pos + ", type " + type); }
        public static void CloseBanner() { Debug.Log("Cytaren: banner closed"); }
        public static void ShowInterstitial() { Debug.Log("Cytaren: interstitial shown"); }
        public static void OnQuit() { Debug.Log("Cytaren: quit"); }
        public static void ToastText(string text) { Debug.Log("Toast: " + text); }
        public static string getSkuInfo(string productId) { return string.Empty; }
        public static void deleteOrderId(string orderId) { Debug.Log("Cytaren: order " + orderId + " deleted"); }

        public static void startSetup(string key) { Answer("OnIabSetupFinished", string.Empty); }

        public static void queryInventory()
        {
            foreach (string json in owned.Values) Answer("OnPurchaseResponse", json);
        }

        public static void purchase(string productId)
        {
            if (!Paid) { Answer("OnPurchaseError", "Purchase of " + productId + " was not paid"); return; }
            orders++;
            string token = "token-" + orders;
            owned[token] = JsonSerializer.Serialize(new { orderId = "order-" + orders, productId = productId, purchaseToken = token });
            Answer("OnPurchaseResponse", owned[token]);
        }

        public static void consume(string purchaseToken)
        {
            string json;
            if (!owned.TryGetValue(purchaseToken, out json)) { Answer("OnConsumeError", "Item not owned: " + purchaseToken); return; }
            owned.Remove(purchaseToken);
            Answer("OnConsumeFinished", json);
        }

        public static void dispose() { Debug.Log("Cytaren: billing stopped"); }
    }
}
