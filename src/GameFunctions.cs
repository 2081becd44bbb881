/*
 * Holds store and identity settings for the game, fills the purchase panel's price labels, and
 * clears saved player preferences while keeping a fixed set of keys. Start marks the object to
 * survive scene loads and may copy bundleIdentifier into androidID. rateButtonPressed then builds
 * a store page URL from that androidID. price2Hints and price5Hints are static, so setPriceLabels
 * reads whatever value was last assigned to them from anywhere.
 */
using UnityEngine;


[System.Serializable]
public class GameFunctions : MonoBehaviour
{
	public System.String androidID = "";
	/// <summary>
	/// When true, Start overwrites androidID with bundleIdentifier, so any value typed into
	/// androidID is replaced.
	/// </summary>
	public System.Boolean androidSameAsAbove = true;
	
	public System.String bitlyAndroid = "";
	public System.String bitlyIOS = "";
	public System.String bundleIdentifier = "";
	public System.String gameName = "";
	public System.String iTunesID = "";
	public System.Boolean isAmasonStore;
	
    //These are used to fill the purchase window with prices from the android and iphone store. 
    [System.NonSerialized]
    public static System.String price2Hints = "GET IT";
    [System.NonSerialized]
    public static System.String price5Hints = "GET IT";
	
	public void  Main ()
	{
	}
	
	public void  rateButtonPressed ()
	{
		// Uses androidID as it stands at click time, after Start has had the chance to replace it.
		Application.OpenURL("market://details?id=" + androidID);
	}
	
	public System.String  removeLineBreak (System.String priceItem)
	{
		
		System.Int32  k = 0;
		
		// The input is copied so priceItem can be rebuilt from empty, one character at a time.
		System.String  tmpPriceItem = priceItem;
		
		priceItem = System.String.Empty;
		for (k = 0; k < tmpPriceItem.Length; k++)
		{
			
			// Code 160 is the non-breaking space; each one becomes a plain space and every other
			// character is copied unchanged, so "1.99" followed by a non-breaking space and a
			// currency sign comes back with an ordinary space.
			System.Int32  currentChar = tmpPriceItem[k]; // get character code
				 if (currentChar == 160)
			{
				
				priceItem = priceItem + " ";
			}
			else
			{
				
				priceItem = priceItem + tmpPriceItem[k];
			}
		}
		
		return priceItem;
	}
	
	public void  resetPlayerPrefs ()
	{
		// -1 marks "key absent"; this also means a stored value of -1 or lower is never restored
		// after the wipe.
		System.Int32  notifyGift = -1;
		
		System.Int32  boot = -1;
		
		System.Int32  gamenewsshow = -1;
		
		System.Int32  h = -1;
		
		System.Int32  mEnableAdC = -1;
		
		System.Int32  adCDownloadStop = -1;
		
		System.Int32  socialPostCount = -1;
		
		System.Int32  showInstructions = -1;
		
		if (PlayerPrefs.HasKey("NotifyGift"))
		{
			notifyGift = PlayerPrefs.GetInt("NotifyGift");
		}
		
		if (PlayerPrefs.HasKey("mEnable_AdC"))
		{
			mEnableAdC = PlayerPrefs.GetInt("mEnable_AdC");
		}
		
		if (PlayerPrefs.HasKey("AdCDownloadStop"))
		{
			adCDownloadStop = PlayerPrefs.GetInt("AdCDownloadStop");
		}
		
		if (PlayerPrefs.HasKey("boot"))
		{
			boot = PlayerPrefs.GetInt("boot");
		}
		
		if (PlayerPrefs.HasKey("gamenewsshow"))
		{
			gamenewsshow = PlayerPrefs.GetInt("gamenewsshow");
		}
		
		if (PlayerPrefs.HasKey("h"))
		{
			h = PlayerPrefs.GetInt("h");
		}
		
		if (PlayerPrefs.HasKey("socialPostCount"))
		{
			socialPostCount = PlayerPrefs.GetInt("socialPostCount");
		}
		
		if (PlayerPrefs.HasKey("showInstructions"))
		{
			showInstructions = PlayerPrefs.GetInt("showInstructions");
		}
		
		// Every key is deleted, not only the eight read above; the eight are written back below
		// only if they held values of 0 or more.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		
		if (showInstructions > -1)
		{
			PlayerPrefs.SetInt("showInstructions", showInstructions);
		}
		if (socialPostCount > -1)
		{
			PlayerPrefs.SetInt("socialPostCount", socialPostCount);
		}
		if (adCDownloadStop > -1)
		{
			PlayerPrefs.SetInt("AdCDownloadStop", adCDownloadStop);
		}
		if (mEnableAdC > -1)
		{
			PlayerPrefs.SetInt("mEnable_AdC", mEnableAdC);
		}
		
		if (notifyGift > -1)
		{
			PlayerPrefs.SetInt("NotifyGift", notifyGift);
		}
		if (boot > -1)
		{
			PlayerPrefs.SetInt("boot", boot);
		}
		if (gamenewsshow > -1)
		{
			PlayerPrefs.SetInt("gamenewsshow", gamenewsshow);
		}
		if (h > -1)
		{
			PlayerPrefs.SetInt("h", h);
		}
		// The second save persists the restored keys; the first one persisted the empty state.
		PlayerPrefs.Save();
	}
	
	public void  setPriceLabels ()
	{
		GameObject  priceLabel = GameObject.Find("Panel-Purchase/Button-2Hints/Price/Label-Price"); // full path to label so there is only one instance of the label in the dropdown
		if (priceLabel != null)
		{
			UILabel  label = (UILabel) priceLabel.GetComponent(typeof(UILabel));
			// Each label receives the price with non-breaking spaces converted; if a path is not
			// found, that label is skipped.
			label.text = removeLineBreak(price2Hints);
		}
		
		priceLabel = GameObject.Find("Panel-Purchase/Button-5Hints/Price/Label-Price"); // full path to label so there is only one instance of the label in the dropdown
		if (priceLabel != null)
		{
			UILabel  label = (UILabel) priceLabel.GetComponent(typeof(UILabel));
			label.text = removeLineBreak(price5Hints);
		}
	}
	
	public void  Start ()
	{
		// Keeps this object, and with it the androidID that GameOver looks up by the name
		// "GameFunctions", across scene loads.
		Object.DontDestroyOnLoad(gameObject);
		
		if (androidSameAsAbove)
		{
			androidID = bundleIdentifier;
		}
		
		
	}
}
