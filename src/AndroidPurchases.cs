using System;
using UnityEngine;

/// <summary>
/// The game side of the store. It calls the store plug-in through the Android bridge; the plug-in
/// answers through CytarenSdk's callbacks (OnIabSetupFinished, OnPurchaseResponse,
/// OnConsumeFinished and their errors), which call back in here.
/// </summary>
public static class AndroidPurchases
{
	public static event Action<string> OnPaySuccess;

	public static bool started;
	public static bool iabsetup;
	public static bool isConsumeFinished;
	public static string test_consume = string.Empty;

	static AndroidJavaClass Store()
	{
		return new AndroidJavaClass("com.example.sochounitysdk.CytarenUnityActivity");
	}

	/// <summary>
	/// Starts the store setup once; OnIabSetupFinished then loads what is owned.
	/// </summary>
	public static void StartInAppBilling(string key)
	{
		if (started)
			return;
		started = true;
		Store().CallStatic("startSetup", key);
	}

	public static void Load()
	{
		Store().CallStatic("queryInventory");
	}

	public static void PurchaseItem(string id)
	{
		Store().CallStatic("purchase", id);
	}

	/// <summary>
	/// Consumes the bought item; OnConsumeFinished then provisions it.
	/// </summary>
	public static void UpdatePurchase(PurchaseInfo purchase)
	{
		isConsumeFinished = false;
		Store().CallStatic("consume", purchase.purchaseToken);
	}

	public static void ProvisionPurchase(PurchaseInfo purchase)
	{
		if (OnPaySuccess != null) OnPaySuccess(purchase.productId);
	}

	public static void StopInAppBilling()
	{
		if (started)
			Store().CallStatic("dispose");
		started = false;
		iabsetup = false;
	}
}
