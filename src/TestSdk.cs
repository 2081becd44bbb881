/*
 * Exercises Android Java calls from Unity. Start initialises a Java helper class, and OnGUI draws
 * test buttons that call it again, show an interstitial or show a toast. Every call goes through
 * the current activity of Unity's player class and returns at once on other platforms.
 */
using System;  
using UnityEngine;

public class TestSdk : MonoBehaviour {
	
	public TestSdk() {  
	}
	void Start()
	{
		InitAd();
	}
	void Update()
	{
	}
	void OnGUI()
	{
		// Buttons are 300 by 50 pixels, stacked every 60 pixels from the top left.
		if(GUI.Button(new Rect(10,10,300,50),"Toast"))
		{
			InitAd2();
		}
		if(GUI.Button(new Rect(10,70,300,50),"ShowInterstitial"))
		{
			ShowAd();
		}
		if(GUI.Button(new Rect(10,130,300,50),"Toast3"))
		{
		}
		if(GUI.Button(new Rect(10,190,300,50),"dddd"))
		{
			showToast("dddd");
		}
		
	}
	
	//测试打印Toast
	public static void showToast(String msg)
	{
		
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
	 
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject mContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
        
        // Android toasts must be created on the UI thread, so the work is posted there from
        // Unity's thread.
        mContext.Call("runOnUiThread", new AndroidJavaRunnable (()=>
		{ 
			using(AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast"))
			{
				// The duration argument 1 is Android's Toast.LENGTH_LONG.
				AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", mContext, msg,1);
				toast.Call("show");
			}
		}));
	}
	
	//测试调用java代码
	void InitAd2()  
	{
		
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if(jc==null) showToast("11111111"); 
        AndroidJavaObject mContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if(mContext==null) showToast("22222");
        // Each lookup step shows a different marker toast, so a device run shows how far the chain
        // got.
        AndroidJavaClass jc2 = new AndroidJavaClass("com.Guider");
		if(jc2==null) showToast("3333");
		if(jc2!=null)
		{
			AndroidJavaObject jo = jc2.CallStatic<AndroidJavaObject>("Instance"); 
        	if(jo==null) showToast("444");
        	else showToast("5555");
        }
        
	}
	
	void InitAd()  
	{
		
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
	 
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject mContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		mContext.Call("runOnUiThread", new AndroidJavaRunnable (()=>
		{ 
			using(AndroidJavaClass Guider = new AndroidJavaClass("com.Guider"))
			{
				AndroidJavaObject guider = Guider.CallStatic<AndroidJavaObject>("Instance");
				// The helper receives the activity as its context.
				guider.Call("onCreate", mContext);
			}
			
		}));
	}
	
	public void ShowAd()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject mContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
        
		mContext.Call("runOnUiThread", new AndroidJavaRunnable (()=>  
		{ 
			using(AndroidJavaClass Guider = new AndroidJavaClass("com.Guider"))  
			{
				AndroidJavaObject guider = Guider.CallStatic<AndroidJavaObject>("Instance");
				// Done on the UI thread, like InitAd.
				guider.Call("ShowInterstitial",mContext);
			}
		}));
	}
} 
