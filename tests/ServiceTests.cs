/*
 * Exercises the CytarenSdk component against the test player. It covers the single-instance rule,
 * the start-up of billing and ads, the rewarded-video callbacks, the watch cooldown kept in
 * PlayerPrefs, and purchases that reach PaySuccess only once the store activity reports payment.
 * Each test builds its own SDK through Sdk. Frames are then advanced with Player.Frame or
 * Player.Run, because start-up and store replies only take effect as the game loop ticks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ServiceTests : GameTest
{
    /// <summary>
    /// Gives both item lists the same order, so index 0 is "2hints" and index 1 is "5hints"; the
    /// purchase test relies on this when it calls PayFor by index and GetItemIdx.
    /// </summary>
    static CytarenSdk Sdk(string name = "Sdk")
    {
        CytarenSdk sdk = new GameObject(name).AddComponent<CytarenSdk>();
        sdk.iapItemIntegrateId = new List<string> { "2hints", "5hints" };
        sdk.iapItemOriginId = new List<string> { "2hints", "5hints" };
        return sdk;
    }

    [Fact]
    public void S1_CytarenSdk_keeps_one_instance_and_starts_billing_video_ads_and_the_ad_sdk()
    {
        CytarenSdk sdk = Sdk();
        CytarenSdk other = Sdk("Other");
        // The first frame runs start-up: the duplicate is expected to be gone, and the survivor
        // renamed and registered as Instance.
        Player.Frame();
        Assert.Equal("CytarenSdk", sdk.name);
        Assert.True(other == null);
        Assert.Same(sdk, CytarenSdk.Instance);
        Assert.True(AndroidPurchases.started);
        Assert.True(Advertisement.isInitialized);
        Assert.True(Logged("Cytaren: created"));
        // The billing setup flag is only checked after a second frame, so it is expected one frame
        // after billing starts.
        Player.Frame();
        Assert.True(AndroidPurchases.iabsetup);
        sdk.ShowInterstitial();
        Assert.True(Logged("Cytaren: interstitial shown"));
        sdk.ShowBanner(CytarenSdk.POS_TOP, CytarenSdk.TYPE_SMALL);
        // POS_TOP and TYPE_SMALL are expected to appear in the log as 0 and 1.
        Assert.True(Logged("banner shown at 0, type 1"));
        sdk.CloseBanner();
        Assert.True(Logged("banner closed"));
        sdk.OnQuit();
        Assert.True(Logged("Cytaren: quit"));
        sdk.ToastTextTest("hello");
        CytarenSdk.showToast("from the bridge");
        Assert.True(Logged("Toast: hello"));
        Assert.True(Logged("Toast: from the bridge"));
    }

    [Fact]
    public void S2_Rewarded_video_callbacks_readiness_and_cooldown()
    {
        bool finished = false, skipped = false, continued = false;
        // No SDK exists yet, so the video call must toast a not-ready message without running the
        // callback, and ShowAd logs that it cannot show.
        CytarenSdk.ShowVideoAd(() => finished = true);
        Assert.True(Logged("Toast: Sorry,video is not ready ,please wait !"));
        Assert.False(finished);
        CytarenSdk.ShowAd("rewardedVideo", () => finished = true);
        Assert.True(Logged("Unable to show ad"));

        CytarenSdk sdk = Sdk();
        Player.Frame();
        // With the default ad result, the finish and continue callbacks both fire and the skip
        // callback does not.
        CytarenSdk.ShowAd("rewardedVideo", () => finished = true, () => skipped = true, null, () => continued = true);
        Assert.True(finished && continued && !skipped);
        bool failed = false;
        finished = false;
        // Player.AdResult decides which callback runs: Skipped runs only the skip one, and Failed
        // runs only the fail one; the null skip callback in the Failed call must not throw.
        Player.AdResult = ShowResult.Skipped; // the viewer skips the video
        CytarenSdk.ShowAd("rewardedVideo", () => finished = true, () => skipped = true, () => failed = true);
        Assert.True(skipped && !finished && !failed);
        Player.AdResult = ShowResult.Failed;
        CytarenSdk.ShowAd("rewardedVideo", () => finished = true, null, () => failed = true);
        Assert.True(failed && !finished);

        // A value of 60 stores a time 60 seconds ahead under "watchVideoTime". The hh:mm:ss
        // readout may show 59 or 60 depending on a clock tick between calls. With no argument the
        // wait is an hour, and -1 puts the time in the past.
        CytarenSdk.SetLastWatchTime(60);
        Assert.False(CytarenSdk.IsCoolingDownOver());
        Assert.Contains(CytarenSdk.GetCoolingDownTime(), new[] { "00:00:59", "00:01:00" });
        Assert.InRange((DateTime.Parse(PlayerPrefs.GetString("watchVideoTime")) - DateTime.Now).TotalSeconds, 58, 61);
        CytarenSdk.SetLastWatchTime();
        Assert.Contains(CytarenSdk.GetCoolingDownTime(), new[] { "00:59:59", "01:00:00" });
        CytarenSdk.SetLastWatchTime(-1);
        Assert.True(CytarenSdk.IsCoolingDownOver());
        // A time written straight into prefs 120 seconds ahead must still count as cooling down
        // after InitVideoAd.
        PlayerPrefs.SetString("watchVideoTime", DateTime.Now.AddSeconds(120).ToString());
        sdk.InitVideoAd();
        Assert.False(CytarenSdk.IsCoolingDownOver());
    }

    [Fact]
    public void S3_Billing_purchases_go_through_the_store_unpaid_or_paid_and_end_in_PaySuccess()
    {
        CytarenSdk sdk = Sdk();
        List<string> paid = new List<string>();
        CytarenSdk.PaySuccess += paid.Add;
        // Lets billing start before any purchase is made.
        Player.Run(0.1f);
        // PayFor(0) picks "2hints"; with the store unpaid, logInfo is expected to start with its
        // purchase error and PaySuccess stays empty.
        sdk.PayFor(5);
        sdk.PayFor(0);
        Player.Run(0.1f);
        Assert.StartsWith("OnPurchaseError: Purchase of 2hints", sdk.logInfo);
        Assert.Empty(paid);

        // Once Paid is set, buying by name reaches PaySuccess once, consumes the item and logs the
        // purchase response.
        com.example.sochounitysdk.CytarenUnityActivity.Paid = true;
        sdk.PayFor("5hints");
        Player.Run(0.1f);
        Assert.Equal(new[] { "5hints" }, paid);
        Assert.True(AndroidPurchases.isConsumeFinished);
        Assert.Contains("OnPurchaseResponse", sdk.logInfo);

        // The argument is "item;order": the well-formed one adds 2hints and deletes order7, while
        // one without a semicolon adds nothing.
        sdk.PaySuccessInTouch("2hints;order7");
        sdk.PaySuccessInTouch("no order");
        Assert.Equal(new[] { "5hints", "2hints" }, paid);
        Assert.True(Logged("order order7 deleted"));

        // Unknown items give -1, and an index past the two-item list gives an empty name.
        Assert.Equal(1, sdk.GetItemIdx("5hints"));
        Assert.Equal(-1, sdk.GetItemIdx("10hints"));
        Assert.Equal("2hints", sdk.GetIteamName(0));
        Assert.Equal("", sdk.GetIteamName(2));
        sdk.OnConsumeError("consume failed");
        Assert.Contains("consume failed", AndroidPurchases.test_consume);
        // ReleaseSdk stops billing, and a later setup error clears the setup flag.
        sdk.ReleaseSdk();
        Assert.False(AndroidPurchases.started);
        Assert.True(Logged("billing stopped"));
        sdk.OnIabSetupError("no store");
        Assert.False(AndroidPurchases.iabsetup);
    }

    [Fact]
    public void S4_TestSdk_starts_the_ad_sdk_and_its_buttons_work()
    {
        new GameObject("TestSdk").AddComponent<TestSdk>();
        Player.Frame();
        Assert.True(Logged("Guider: created"));
        Player.GuiClick = new Vector2(20, 20);
        Player.Frame();
        Assert.True(Logged("Toast: 5555"));
        Player.GuiClick = new Vector2(20, 80);
        Player.Frame();
        Assert.True(Logged("Guider: interstitial shown"));
        Player.GuiClick = new Vector2(20, 200);
        Player.Frame();
        Assert.True(Logged("Toast: dddd"));
    }
}
