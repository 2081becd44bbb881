using UnityEngine;
using System.Collections;
using System;


/// <summary>
/// Holds the hint count, saved under PlayerPrefs key "h". Shows and hides the purchase, requester
/// and intro panels by moving them on and off screen.
/// </summary>
[System.Serializable]
public class Hints : MonoBehaviour
{
	public GameObject fingerGestures;
	
	public System.Int32 hints;
	
	[System.NonSerialized]
	public static GameObject myHintButton;
    
	private System.String askHint = "";
	
	private System.Boolean canShowBanner = true;
    
	System.String lastHint= "";
    
	/// <summary>
	/// Set to false only in "Prison" when the same hint is asked for twice in a row, so the repeat
	/// costs nothing.
	/// </summary>
	System.Boolean use1Hint= true;
	
	/// <summary>
	/// Saves right away, so the new count is stored before anything else runs.
	/// </summary>
	public void  addHints ( System.Int32 num  )
	{
		hints = hints + num;
		
		PlayerPrefs.SetInt("h", (System.Int32) hints);
		PlayerPrefs.Save();
	}
	
	public void  afterInitPurchase ()
	{
		showHidePurchase(false);
	}
	
	public void  closeHintsRequester ()
	{
		GameObject  obj = (GameObject) GameObject.Find("Panel-HintsRequester");
		// Moved off screen rather than deactivated, so GameObject.Find, which finds only active
		// objects, can still reach it later.
		System.Int32  y = (int) - 5000; // position far out
				 Vector3  vector5 = (Vector3) obj.transform.localPosition;
		vector5.y = (float) y;
		Vector3  t = (Vector3) vector5;
		obj.transform.localPosition = t;
		
		// The requester blocks touch gestures while it is shown. They are turned back on here.
		setFingerGestures(true);
	}
	
	public void  disableBanner ()
	{
		canShowBanner = false;
	}
    
    public void exitPrisonIntro ()
	{
		GameObject  prisonIntroPanel = (GameObject) GameObject.Find("Panel-PrisonIntro");
		
		System.Int32  y = (int) - 5000; // position far out
				 Vector3  vector3 = (Vector3) prisonIntroPanel.transform.localPosition;
		vector3.y = (float) y;
		Vector3  position = (Vector3) vector3;
		prisonIntroPanel.transform.localPosition = position;
	}
	
	public void  fbButton ()
	{
		showHidePurchase(false);
	}
	
	/// <summary>
	/// Callback after the rewarded video: the video earns one hint, which hintsRequesterYes then uses.
	/// </summary>
	public void  WatchVideoSuc ()
	{
            hints = hints + 1;
            hintsRequesterYes();
	}
	
	/// <summary>
	/// Does nothing while a level is loading. The param is compared with lastHint only in "Prison".
	/// </summary>
	public void  helperClicked ( System.String param  )
	{
		if (!Application.isLoadingLevel)
		{
			use1Hint = true;
			
			if (Application.loadedLevelName == "Prison")
			{
				if ((System.String) param == (System.String) lastHint)
				{
					use1Hint = false;
				}
			}
			
			askHint = (System.String) param;
            
			// The video plays only after the cooldown is over; otherwise the click does nothing.
			// The cooldown is restarted with cool before playing.
			if (CytarenSdk.IsCoolingDownOver())
			{
				var cool = 60;
				CytarenSdk.SetLastWatchTime(cool);
				CytarenSdk.PlayVideo(WatchVideoSuc);
			}
			
			
		}
	}
	
	/// <summary>
	/// Sends "buyProduct" to this object and closes the panel at once. The count changes later, in
	/// hintsPurchased.
	/// </summary>
	public void  hints2 ()
	{
		gameObject.SendMessage("buyProduct", "2hints");
		
		afterInitPurchase();
	}
	
	public void  hints5 ()
	{
		gameObject.SendMessage("buyProduct", "5hints");
		
		afterInitPurchase();
	}
	
	/// <summary>
	/// Starts the store purchase of the item; a PaySuccess for it calls hintsPurchased.
	/// </summary>
	public void  buyProduct ( System.String item  )
	{
		CytarenSdk.PaySuccess -= hintsPurchased;
		CytarenSdk.PaySuccess += hintsPurchased;
		CytarenSdk.Instance.PayFor(item);
	}
	
	public void  hintsClose ()
	{
		showHidePurchase(false);
		closeHintsRequester();
	}

	/// <summary>
	/// Only "2hints" and "5hints" add hints. Any other item just opens the requester.
	/// </summary>
	public void  hintsPurchased ( System.String purchaseItem  )
	{
		if ((System.String) purchaseItem == "5hints")
		{
			addHints(5);
		}
		if ((System.String) purchaseItem == "2hints")
		{
			addHints(2);
		}
		showHintsRequester();
	}
	
	public void  hintsRequesterNo ()
	{
		Debug.Log("hintsRequesterNo");
		closeHintsRequester();
	}
	
	/// <summary>
	/// The hint is shown through the scene's GUI object, "!!initGUI" in "Prison" and "_GUI"
	/// elsewhere. The count drops and lastHint updates only when use1Hint is true. The requester
	/// then closes, as with No.
	/// </summary>
	public void  hintsRequesterYes ()
	{
		if (Application.loadedLevelName == "Prison")
		{
			GameObject.Find("!!initGUI").SendMessage("tsShowHint");
		}
		else
		{
			GameObject.Find("_GUI").SendMessage("tsShowHint");
		}
		if ((System.Boolean) use1Hint == true)
		{
			lastHint = (System.String) askHint;
			hints--;
			PlayerPrefs.SetInt("h", (System.Int32) hints);
			PlayerPrefs.Save();
		}
		closeHintsRequester();
	}

	/// <summary>
	/// Puts the loading panel on screen, then slides it to local y -1000 over 2 seconds.
	/// </summary>
	public IEnumerator  loading ( System.Int32 lev  )
	{
		GameObject  loadingPanel = (GameObject) GameObject.Find("Panel-loading");
		System.Int32  y = (int) 0;
		Vector3  position = (Vector3) loadingPanel.transform.localPosition;
		position.y = (float) y;
		loadingPanel.transform.localPosition = position;
		
		Boo.Lang.Hash args = (Boo.Lang.Hash)(new Boo.Lang.Hash());
		((System.Collections.Hashtable) args).Add("y", (int) - 1000);
		((System.Collections.Hashtable) args).Add("time", (float) 2f);
		((System.Collections.Hashtable) args).Add("islocal", (bool) true);
		((System.Collections.Hashtable) args).Add("easetype", (string) "easeoutcubic");
		iTween.MoveTo(loadingPanel, (System.Collections.Hashtable) args);
		yield return null;
	}
	
	public void  Main ()
	{
	}
	
	/// <summary>
	/// Unity calls this after each scene load. The gesture object has a different name in "Prison".
	/// </summary>
	public void  OnLevelWasLoaded ()
	{
		if (Application.loadedLevelName == "Prison")
		{
			fingerGestures = GameObject.Find("!!FingerGestureObj");
		}
		else
		{
			fingerGestures = GameObject.Find("_FingerGestureObj");
		}
	}
	
	public void  prisonIntro ()
	{
		
		// "ghf" records that the free intro hint was given, so it is given once. resetPlayerPrefs
		// does not keep "ghf".
		if (!PlayerPrefs.HasKey("ghf"))
		{
			PlayerPrefs.SetInt("ghf", 1);
			hints++;
			PlayerPrefs.SetInt("h", (System.Int32) hints);
			PlayerPrefs.Save();
		}
		
		
		GameObject  prisonIntroPanel = (GameObject) GameObject.Find("Panel-PrisonIntro");
		
		
		System.Int32  y = (int) 0;
		prisonIntroPanel.transform.localPosition = new Vector3(prisonIntroPanel.transform.localPosition.x, y, prisonIntroPanel.transform.localPosition.z);

		
		// Starts at scale 0.1 and grows to 1 over one second. z stays at 1.
		prisonIntroPanel.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		
		
		Boo.Lang.Hash args = (Boo.Lang.Hash)(new Boo.Lang.Hash());
		((System.Collections.Hashtable) args).Add("x", (int) 1);
		((System.Collections.Hashtable) args).Add("y", (int) 1);
		((System.Collections.Hashtable) args).Add("time", (float) 1f);
		((System.Collections.Hashtable) args).Add("islocal", (bool) true);
		((System.Collections.Hashtable) args).Add("easetype", (string) "easeoutback");
		iTween.ScaleTo(prisonIntroPanel, (System.Collections.Hashtable) args);
	}
	
	/// <summary>
	/// Does nothing when no gesture object was found.
	/// </summary>
	public void  setFingerGestures ( System.Boolean enable  )
	{
		if (fingerGestures != null)
		{
			fingerGestures.SetActive((System.Boolean) enable);
		}
	}
	
	/// <summary>
	/// Requires an active object with that name and a UILabel.
	/// </summary>
	public void  setLabelText ( System.String objectName , System.String myText  )
	{
		UILabel  labelText = null;
		labelText = (UILabel) (GameObject.Find(objectName).GetComponent("UILabel") as UILabel);
		
		labelText.text = (System.String) myText;
	}
	
	/// <summary>
	/// Reloads the saved count and caches "Panel-Hints" in the static myHintButton. Called on each
	/// scene start.
	/// </summary>
	public IEnumerator  showHideHelper ( System.Boolean show  )
	{
		if (PlayerPrefs.HasKey("h"))
		{
			hints = (int) PlayerPrefs.GetInt("h");
		}
		GameObject  hintsPanel = (GameObject) GameObject.Find("Panel-Hints");
		myHintButton = (GameObject) hintsPanel;
		yield return null;
	}
    
	/// <summary>
	/// Puts the purchase panel at y 0 or y -5000. Gestures are off while it is shown.
	/// </summary>
	public void  showHidePurchase ( System.Boolean show  )
	{
		GameObject  purchaseObject = (GameObject) GameObject.Find("Panel-Purchase");
		
		if ((System.Boolean) show == true)
		{
			System.Int32  y = (int) 0;
			Vector3  vector = (Vector3) purchaseObject.transform.localPosition;
			vector.y = (float) y;
			Vector3  position = (Vector3) vector;
			purchaseObject.transform.localPosition = position;
			
			setFingerGestures(false);
		}
		else
		{
			System.Int32  y0 = (int) - 5000; // position far out
			Vector3  vector0 = (Vector3) purchaseObject.transform.localPosition;
			vector0.y = (float) y0;
			Vector3  position0 = (Vector3) vector0;
			purchaseObject.transform.localPosition = position0;
			
			setFingerGestures(true);
		}
	}
	
	public void  showHintsRequester ()
	{
		GameObject  obj = (GameObject) GameObject.Find("Panel-HintsRequester");
		
		System.Int32  y = (int) 0;
				 Vector3  vector3 = (Vector3) obj.transform.localPosition;
		vector3.y = (float) y;
		Vector3  position = (Vector3) vector3;
		obj.transform.localPosition = position;
		// For example, 3 hints gives "You have 3 hints". Exactly 1 uses the singular text.
		string hintText = "You have "+hints+" hints\nDo you\nwant to use one now?";
		if (hints == 1){
			hintText = "You have one hint\nDo you\nwant to use it now?";
		} 
		setLabelText("Label-HintsRequester",hintText);
        
		setFingerGestures(false);
	}
	
	/// <summary>
	/// If "h" was never saved, the inspector value of hints stays.
	/// </summary>
	public IEnumerator  Start ()
	{
		if (PlayerPrefs.HasKey("h"))
		{
			hints = (int) PlayerPrefs.GetInt("h");
		}
		GameObject  hintsPanel = (GameObject) GameObject.Find("Panel-Hints");
		myHintButton =  (GameObject) hintsPanel;
		yield return null;
	}
	
	public void  twButton ()
	{
		showHidePurchase(false);
	}
	
	/// <summary>
	/// Sets the count without writing it to PlayerPrefs.
	/// </summary>
	public void  updateHints ( System.Int32 num  )
	{
		hints = (int) num;
	}
	
	private IEnumerator LoadLv(System.Int32 lev){
		
		GameObject  loadingPanel = (GameObject) GameObject.Find("Panel-loading");
		System.Int32  y = (int) 0;
		Vector3  position = (Vector3) loadingPanel.transform.localPosition;
		position.y = (float) y;
		loadingPanel.transform.localPosition = position;
		
		Boo.Lang.Hash args = (Boo.Lang.Hash)(new Boo.Lang.Hash());
		((System.Collections.Hashtable) args).Add("y", (int) - 1000);
		((System.Collections.Hashtable) args).Add("time", (float) 2f);
		((System.Collections.Hashtable) args).Add("islocal", (bool) true);
		((System.Collections.Hashtable) args).Add("easetype", (string) "easeoutcubic");
		iTween.MoveTo(loadingPanel, (System.Collections.Hashtable) args);
		
		yield return null;
		
	}	
}
