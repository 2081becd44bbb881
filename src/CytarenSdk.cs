/*
 * A single persistent Unity component connects the game to Android in-app billing, a native
 * Android ad helper reached through JNI, and Unity Ads video. Start calls OnInit, which starts
 * billing, then Unity Ads, then the native helper. The helper handle in currentActivity is set
 * only on Android, and every native call checks it for null first. Purchases reach the static
 * PaySuccess event either from AndroidPurchases.OnPaySuccess or from PaySuccessInTouch. Video ads
 * keep their result callbacks in static fields until HandleShowResult consumes them, and a
 * watch-cooldown deadline is kept in memory and in PlayerPrefs.
 */
using System.Collections.Generic;
using System;


using UnityEngine;
using UnityEngine.Advertisements;
using LitJson;
using System.Text;

public class CytarenSdk : MonoBehaviour
{
			public static event Action VideoComplete;
			/// <summary>
			/// Raised with the bought item id: unchanged from OnPaySuccess, or the part before the
			/// first semicolon from PaySuccessInTouch.
			/// </summary>
			public static event Action<string> PaySuccess;

			public const int POS_TOP = 0;
			public const int POS_BTOM = 1;

			public const int TYPE_BIG = 0;
			public const int TYPE_SMALL = 1;

			public string AppId;
			public string AppName;

			public List<string> iapItemIntegrateId; //unity 购买ID
			public List<string> intouchIapItemOriginId;
			/// <summary>
			/// The order of this list defines the item index used by GetItemIdx, GetIteamName and
			/// PayFor(int).
			/// </summary>
			public List<string> iapItemOriginId; //真实的ID

			public string intouchAppId = string.Empty;  //应用ID
			public string intouchAppKey = string.Empty;

			public string curGamePackage = string.Empty;

			private const int AD_DURATION = 120;

			private string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
			private string adBannerId = "YOUR_BANNER_AD_UNIT_ID";
			private string unityVideoId = "YOUR_UNITY_ADS_GAME_ID";

			private string iapKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

			/// <summary>
			/// Grows by 100 on each accepted PaySuccessInTouch callback, whatever item was bought.
			/// </summary>
			private static int curCoin = 0;
			private static int pause_index = 0, resume_index = 0;
			private static bool homeAd = false, handAd = false;

			public string logInfo
			{
							get { return _log; }
			}

			/// <summary>
			/// Clears the billing-ready flag, then starts billing, Unity Ads and the native ad
			/// helper in that order.
			/// </summary>
			public void OnInit()
			{
							IsInitSuc = false;
							InitPay();
							InitVideoAd();
							InitAd();
			}

			//初始化视娱sdk		   
			public void InitVideoAd()
			{				
							UnityEngine.Advertisements.Advertisement.Initialize(unityVideoId, false);

							// Restores the saved cooldown deadline. With nothing saved the current
							// time is used, so IsCoolingDownOver turns true almost at once. The
							// text is parsed with the same current-culture format that
							// SetLastWatchTime wrote it in.
							nextWatchDateTime = DateTime.Parse(PlayerPrefs.GetString(watchVideoTimeTag, DateTime.Now.ToString()));
			}

			public static void PlayVideo(System.Action _videoComplete = null)
			{
							ShowVideoAd(_videoComplete);
			}

				

			/// <summary>
			/// Returns the App's ad tag, "default" when none is set.
			/// </summary>
			private string adTag()
			{
							string adId = string.Empty;
							if (adId == null || adId.Trim().Length == 0)
							{
											return "default";

							}
							return adId;
			}


			#region private field

			private AndroidJavaObject currentActivity;
			private AndroidJavaClass jc;

			#region singleton

			private static CytarenSdk _instance;

			/// <summary>
			/// Falls back to a scene search when Awake has not yet stored an instance, and returns
			/// null if none exists.
			/// </summary>
			public static CytarenSdk Instance
			{
							get
							{
											if (_instance == null)
											{
															_instance = FindObjectOfType(typeof(CytarenSdk)) as CytarenSdk;
											}
											return _instance;
							}
			}

			/// <summary>
			/// The first instance survives scene loads. Any later copy has its whole game object
			/// destroyed, so only the first one keeps acting.
			/// </summary>
			private void Awake()
			{
							this.gameObject.name = "CytarenSdk";
							if (_instance != null)
							{
											Destroy(this.gameObject);
							}
							else
							{
											_instance = this;
											DontDestroyOnLoad(this);
							}
			}
			#endregion

			private float curTime;
			private bool IsInitSuc = false;
			public string uMengKey;

			/// <summary>
			/// 内购初始化
			/// </summary>
			private void InitPay()
			{
							print("Start InitSDK!");
							// Removing the handler before adding it keeps it from being attached
							// twice when InitPay runs again.
							AndroidPurchases.OnPaySuccess -= this.OnPaySuccess;
							AndroidPurchases.OnPaySuccess += this.OnPaySuccess;
							AndroidPurchases.StartInAppBilling(iapKey);
			}

			public void InitPaySucess()
			{
							IsInitSuc = true;
			}

			public void OnPaySuccess(string _id)
			{
							if (PaySuccess != null) PaySuccess(_id);
			}

			//intouch 充值回调
			public void PaySuccessInTouch(string _goods_id)
			{
							// Expects "itemId;orderId". For example, "gold;A1" adds 100 coins,
							// asks the native side to delete order A1, and raises PaySuccess with
							// "gold". A string with no semicolon gives one part and is ignored.
							string[] _values = _goods_id.Split(';');
							if (_values == null)
											return;
							if (_values.Length < 2)
											return;
							//intouch充值 回调100个
							curCoin += 100;
							Debug.Log("_goods_id========" + _goods_id);

							//删除缓存
							DeleteOrderId(_values[1]);

							//充值成功
							if (PaySuccess != null) PaySuccess(_values[0]);
			}

			/// <summary>
			/// 根据名字获得物品序号
			/// </summary>
			/// <returns>The idx.</returns>
			/// <param name="_itemName">Item name.</param>
			public int GetItemIdx(string _itemName)
			{
							// Linear, case-sensitive exact match against iapItemOriginId,
							// returning the first matching index or -1.
							for (int i = 0; i < iapItemOriginId.Count; i++)
							{
											if (_itemName.Equals(iapItemOriginId[i]))
															return i;
							}
							return -1;
			}

			public string GetIteamName(int _idx)
			{
							if (_idx < 0 || _idx >= iapItemOriginId.Count)
											return string.Empty;
							return iapItemOriginId[_idx];
			}

			//删除订单
			public void DeleteOrderId(string _orderId)
			{
							if (currentActivity != null)
							{
											currentActivity.CallStatic("deleteOrderId", _orderId);
							}
			}

			//获得物品价钱
			public Product GetProduct(string _id)
			{
							return null;
			}

			public void PayFor(int _idx)
			{
							// An out-of-range index is ignored silently instead of throwing.
							if (_idx < 0 || _idx >= iapItemOriginId.Count)
											return;
							PayFor(iapItemOriginId[_idx]);
			}

			public void PayFor(string _pId)
			{
							AndroidPurchases.PurchaseItem(_pId);
			}

			/// <summary>
			/// Unhooks the pay handler and stops billing. Purchases need InitPay, through OnInit,
			/// to run again.
			/// </summary>
			public void ReleaseSdk()
			{
							print("OnDestroy!");
							AndroidPurchases.OnPaySuccess -= this.OnPaySuccess;
							AndroidPurchases.StopInAppBilling();
			}

			/// <summary>
			/// 广告SDK初始化
			/// </summary>
			private void InitAd()
			{
							// Runs only on Android and only until currentActivity is set. The
							// handle is a Java class, so every native call on it is a static call.
							if (Application.platform != RuntimePlatform.Android)
											return;
							if (currentActivity != null)
											return;
							try
							{
											currentActivity = new AndroidJavaClass("com.example.sochounitysdk.CytarenUnityActivity");
											if (currentActivity != null)
											{
															using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
															{
																			using (AndroidJavaObject currentActivity2 = jc.GetStatic<AndroidJavaObject>("currentActivity"))
																			{
																							//应用key初始化
																							currentActivity.CallStatic("OnCreate", currentActivity2);
																							if (currentActivity != null)
																							{
																											currentActivity.CallStatic("OnInit", adUnitId, adBannerId);
																							}
																			}
															}
											}
							}
							catch (Exception e)
							{

							}
			}

			/// <summary>
			/// pos takes POS_TOP or POS_BTOM and type takes TYPE_BIG or TYPE_SMALL; both are passed
			/// through unchanged.
			/// </summary>
			public void ShowBanner(int pos, int type)
			{
							if (currentActivity != null)
							{
											currentActivity.CallStatic("ShowBanner", pos, type);
							}
			}

			public void ShowInterstitial()
			{
							//如果是pc屏蔽
							if (Application.platform != RuntimePlatform.Android)
											return;
							if (currentActivity != null)
							{
											currentActivity.CallStatic("ShowInterstitial");
							}
							// Records the Time.time of the last interstitial request on Android,
							// even when the helper handle is missing.
							curTime = Time.time;
			}

			public void CloseBanner()
			{
							if (currentActivity != null)
							{
											currentActivity.CallStatic("CloseBanner");
							}
			}

			//游戏退出
			public void OnQuit()
			{
							if (currentActivity != null)
							{
											currentActivity.CallStatic("OnQuit");
							}
			}

			private void VideoSuc()
			{
							print("Video Suc!!!");
			}

			public void ToastTextTest(string _text)
			{
							if (currentActivity != null)
							{
											currentActivity.CallStatic("ToastText", _text);
							}
			}


			#endregion

			void OnGUI()
			{
			}

			void Start()
			{
							OnInit();
			}

			void Update()
			{
			}

			public static void showToast(string msg)
			{
							if (Application.platform != RuntimePlatform.Android)
											return;

							AndroidJavaClass jcc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
							AndroidJavaObject context = jcc.GetStatic<AndroidJavaObject>("currentActivity");
							// The toast is built inside runOnUiThread, since Android widgets must
							// be created on the UI thread. The final 1 is Toast.LENGTH_LONG.
							context.Call("runOnUiThread", new AndroidJavaRunnable(() =>
							{
											using (AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast"))
											{
															AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, msg, 1);
															toast.Call("show");
											}
							}));
			}

			/// <summary>
			/// pId合法性检查
			/// </summary>
			/// <returns><c>true</c>, if pro identifier was Isproed, <c>false</c> otherwise.</returns>
			/// <param name="_id">_id.</param>
			private bool IsproIdLegal(string _id)
			{
							// Checks against the Unity purchase ids in iapItemIntegrateId, not the
							// ids in iapItemOriginId.
							if (iapItemIntegrateId.Contains(_id))
											return true;
							return false;
			}

			public string GetProductId(int _idx)
			{
							return "id is null";
			}

			public string GetProductInfo(string _product_id, string _price)
			{
							// Returns the given price unless the native helper exists, in which
							// case its getSkuInfo answer replaces it.
							string back_info = _price;
							if (currentActivity != null)
							{
											back_info = currentActivity.CallStatic<string>("getSkuInfo", _product_id);
							}
							return back_info;
			}

			public string GetProductIdentifier(string id)
			{
							return id;

			}

			//获取广告是否播放中
			public static bool isShowing
			{
							get { return Advertisement.isShowing; }
			}

			//是否支持视娱sdk
			public static bool isSupported
			{
							get { return Advertisement.isSupported; }
			}


			public static bool isInitialized
			{
							get { return Advertisement.isInitialized; }
			}

			public static bool IsReady()
			{
							return IsReady(null);
			}

			public static bool IsReady(string zoneID)
			{
							// An empty zone id becomes null, so Unity Ads checks its default
							// placement.
							if (string.IsNullOrEmpty(zoneID))
							{
											zoneID = null;
							}
							return Advertisement.isReady(zoneID);
			}

			public static void ShowVideoAd(System.Action handleFinished)
			{
							// Uses the "rewardedVideo" placement. When it is not ready, a toast is
							// shown and handleFinished never runs.
							if (!IsReady("rewardedVideo"))
							{
											showToast("Sorry,video is not ready ,please wait !");
											return;
							}

							ShowAd("rewardedVideo", handleFinished);
			}

			private static string lastWatchVideoTime = string.Empty;
			private static string watchVideoTimeTag = "watchVideoTime";
			/// <summary>
			/// The default cooldown in seconds is 60 * 60 = 3600, which is one hour.
			/// </summary>
			private static float collingDownTime = 60 * 60;

			/// <summary>
			/// Stores the next allowed watch time (now plus the cooldown), both in memory and in
			/// PlayerPrefs, so InitVideoAd can restore it on the next launch.
			/// </summary>
			public static void SetLastWatchTime()
			{
							nextWatchDateTime = DateTime.Now.AddSeconds(collingDownTime);

							PlayerPrefs.SetString(watchVideoTimeTag, nextWatchDateTime.ToString());
			}

			public static void SetLastWatchTime(int _sectime)
			{
							nextWatchDateTime = DateTime.Now.AddSeconds(_sectime);
							PlayerPrefs.SetString(watchVideoTimeTag, nextWatchDateTime.ToString());
			}

			public static bool IsCoolingDownOver()
			{
							// Strictly later than the deadline; at the exact deadline it still
							// reports false.
							if ((DateTime.Compare(DateTime.Now, nextWatchDateTime) > 0))
							{
											return true;
							}
							return false;
			}

			public static string GetCoolingDownTime()
			{
							// Formats the remaining time as hh:mm:ss. For example, 3725 s left
							// gives 01:02:05. Whole days are dropped, and once the deadline has
							// passed the parts are negative.
							TimeSpan cooldown = nextWatchDateTime - DateTime.Now;

							return string.Format("{0:D2}:{1:D2}:{2:D2}", cooldown.Hours, cooldown.Minutes, cooldown.Seconds);
			}

			private static DateTime lastWatchDateTime;
			private static DateTime nextWatchDateTime;
			//播放普通广告
			public static void ShowAd()
			{
							ShowAd(null, null, null, null, null);
			}

			//展示指定区域的视频广告 zoneID
			public static void ShowAd(string zoneID)
			{
							ShowAd(zoneID, null, null, null, null);
			}

			//展示指定区域的视频广告 播放完成回调

			public static void ShowAd(string zoneID, System.Action handleFinished)
			{
							ShowAd(zoneID, handleFinished, null, null, null);
			}


			//展示指定区域的视频广告 播放完成回调 播放丢失回调			
			public static void ShowAd(string zoneID, System.Action handleFinished, System.Action handleSkipped)
			{
							ShowAd(zoneID, handleFinished, handleSkipped, null, null);
			}

			//展示指定区域的视频广告 播放完成回调 播放丢失回调 播放失败回调
			public static void ShowAd(string zoneID, System.Action handleFinished, System.Action handleSkipped, System.Action handleFailed)
			{
							ShowAd(zoneID, handleFinished, handleSkipped, handleFailed, null);
			}


			/// <summary>
			/// Shared by every ShowAd call. A new call replaces the callbacks of an ad that is
			/// still showing, and HandleShowResult runs whatever is stored when the result arrives.
			/// </summary>
			static System.Action _handleFinished;
			static System.Action _handleSkipped;
			static System.Action _handleFailed;
			static System.Action _onContinue;

			//展示指定区域的视频广告 指定播放完成回调 播放丢失回调			
			public static void ShowAd(string zoneID, System.Action handleFinished, System.Action handleSkipped, System.Action handleFailed, System.Action onContinue)
			{

							// Every shorter overload ends here. The callbacks are stored even when
							// the ad is not ready, and then none of them runs.
							if (string.IsNullOrEmpty(zoneID))
							{
											zoneID = null;
							}

							_handleFinished = handleFinished;
							_handleSkipped = handleSkipped;
							_handleFailed = handleFailed;
							_onContinue = onContinue;



							if (Advertisement.isReady(zoneID))
							{
											Debug.Log(string.Format("Showing ad now..."));
											var options = new ShowOptions();
											options.resultCallback = HandleShowResult;
											options.pause = true;

											Advertisement.Show(zoneID, options);
							}
							else
							{
											Debug.LogWarning(string.Format("Unable to show ad. The ad placement zone {0} is not ready.",
															ReferenceEquals(zoneID, null) ? "default" : zoneID));
							}
			}

			//播放结果处理
			static void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
			{
							// Runs at most one of the finished, skipped or failed callbacks, then
							// runs onContinue for any result.
							switch (result)
							{
											case UnityEngine.Advertisements.ShowResult.Finished:
															Debug.Log("The ad was successfully shown.");
															if (!ReferenceEquals(_handleFinished, null))
															{
																			_handleFinished();

															}
															break;
											case UnityEngine.Advertisements.ShowResult.Skipped:
															Debug.LogWarning("The ad was skipped before reaching the end.");
															if (!ReferenceEquals(_handleSkipped, null))
															{
																 _handleSkipped();
															}

															break;
											case UnityEngine.Advertisements.ShowResult.Failed:
															Debug.LogError("The ad failed to be shown.");
															if (!ReferenceEquals(_handleFailed, null))
															{
															  _handleFailed();
															}

															break;
							}

							if (!ReferenceEquals(_onContinue, null))
							{
											_onContinue();
							}
			}

			/// <summary>
			/// Holds billing messages newest first. BillingLog prepends each entry, so this text
			/// only grows.
			/// </summary>
			private string _log;


			AndroidJavaObject mActivity;
			bool isFirst;


			/// <summary>
			/// These native billing callbacks take one string message, and the ones below only add
			/// it to _log.
			/// </summary>
			public void OnBillingSupported(string message)
			{
							BillingLog("OnBillingSupported: " + message);
			}

			public void OnPurchaseStateChange(string message)
			{
							BillingLog("OnPurchaseStateChange: " + message);
			}

			public void OnRequestPurchaseResponse(string message)
			{
							BillingLog("OnRequestPurchaseResponse: " + message);
			}

			public void OnRestoreTransactionsResponse(string message)
			{
							BillingLog("OnRestoreTransactionsResponse: " + message);
			}

			public void OnPurchaseResponse(string message)
			{
							BillingLog("OnPurchaseResponse: " + message);

							// The message is JSON that LitJson maps onto PurchaseInfo before it is
							// handed to AndroidPurchases.
							PurchaseInfo purchaseInfo = JsonMapper.ToObject<PurchaseInfo>(message);
							AndroidPurchases.UpdatePurchase(purchaseInfo);
			}

			public void OnPurchaseError(string message)
			{
							BillingLog("OnPurchaseError: " + message);
			}

			public void OnError(string message)
			{
							BillingLog("OnError: " + message);
			}

			public void OnConsumeError(string message)
			{
							// Consume errors are appended, one per line, to
							// AndroidPurchases.test_consume.
							AndroidPurchases.test_consume = AndroidPurchases.test_consume + "\n" + message;
			}

			public void OnConsumeFinished(string message)
			{
							// The flag is set before parsing, so it stays true even if the JSON
							// mapping throws.
							AndroidPurchases.isConsumeFinished = true;
							PurchaseInfo purchaseInfo = JsonMapper.ToObject<PurchaseInfo>(message);
							AndroidPurchases.ProvisionPurchase(purchaseInfo);
			}

			public void OnIabSetupFinished(string message)
			{
							// Billing setup succeeded, so AndroidPurchases is marked ready and
							// loads.
							AndroidPurchases.iabsetup = true;
							AndroidPurchases.Load();
			}

			public void OnIabSetupError(string message)
			{
							// Setup failed, so both the setup and started flags are cleared.
							AndroidPurchases.iabsetup = false;
							AndroidPurchases.started = false;
			}

			private void BillingLog(string logInfo)
			{
							_log = logInfo + System.Environment.NewLine + _log;
			}
}
