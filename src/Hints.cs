/*
 * Tracks the player's hint count, stored under the "h" key, and drives the hint panels: the
 * purchase panel, the hint requester and the prison intro. Panels are shown by setting their local
 * y to 0 and hidden by moving them to y -5000. Finger gestures are turned off while a panel is
 * open and turned back on when it closes. A hint request goes through helperClicked, which plays a
 * rewarded video; WatchVideoSuc then adds one hint and hintsRequesterYes spends it. Purchases go
 * through buyProduct, and a PaySuccess calls hintsPurchased, which adds hints and opens the
 * requester.
 */
using UnityEngine;
using System.Collections;
using System;


[System.Serializable]
public class Hints : MonoBehaviour
{
	public GameObject fingerGestures;
	
	/// <summary>
	/// In-memory count; addHints, hintsRequesterYes and prisonIntro also save it under "h", while
	/// updateHints does not.
	/// </summary>
	public System.Int32 hints;
	
	[System.NonSerialized]
	public static GameObject myHintButton;
    
	private System.String askHint = "";
	
	private System.Boolean canShowBanner = true;
    
	/// <summary>
	/// The hint most recently paid for; in "Prison", asking for this same hint again costs nothing.
	/// </summary>
	System.String lastHint= "";
    
	System.Boolean use1Hint= true;
	
	public void  addHints ( System.Int32 num  )
	{
		hints = hints + num;
		
		// Saved right away, so the new count survives a restart and is read back by Start.
		PlayerPrefs.SetInt("h", hints);
		PlayerPrefs.Save();
	}
	
	public void  afterInitPurchase ()
	{
		showHidePurchase(false);
	}
	
	public void  closeHintsRequester ()
	{
		GameObject  obj = GameObject.Find("Panel-HintsRequester");
		Vector3  position = obj.transform.localPosition;
		// Moving the panel far below the view hides it without deactivating it, so GameObject.Find
		// can still locate it later.
		position.y = -5000; // position far out
		obj.transform.localPosition = position;
		
		setFingerGestures(true);
	}
	
	public void  disableBanner ()
	{
		canShowBanner = false;
	}
    
    public void exitPrisonIntro ()
	{
		GameObject  prisonIntroPanel = GameObject.Find("Panel-PrisonIntro");
		
		Vector3  position = prisonIntroPanel.transform.localPosition;
		position.y = -5000; // position far out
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
            // When use1Hint is true, the count goes up and straight back down, for example 3 → 4 →
            // 3. When the same hint is asked for again in "Prison", use1Hint is false, so the
            // count ends at 4.
            hints = hints + 1;
            hintsRequesterYes();
	}
	
	public void  helperClicked ( System.String param  )
	{
		if (!Application.isLoadingLevel)
		{
			// Reset on every click, so a free repeat applies only to the click that matches
			// lastHint.
			use1Hint = true;
			
			if (Application.loadedLevelName == "Prison")
			{
				if (param == lastHint)
				{
					use1Hint = false;
				}
			}
			
			// Stored so hintsRequesterYes can record it as lastHint once the video reward arrives.
			askHint = param;
            
			// The video plays only after the cooldown is over; otherwise the click does nothing.
			// The 60-second cooldown is restarted before playing.
			if (CytarenSdk.IsCoolingDownOver())
			{
				CytarenSdk.SetLastWatchTime(60);
				CytarenSdk.PlayVideo(WatchVideoSuc);
			}
			
			
		}
	}
	
	public void  hints2 ()
	{
		// SendMessage reaches buyProduct on this same object; the purchase panel is then hidden
		// while the store handles the payment.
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
		// Removing before adding leaves one subscription even after repeated purchases, so a
		// single payment adds its hints only once.
		CytarenSdk.PaySuccess -= hintsPurchased;
		CytarenSdk.PaySuccess += hintsPurchased;
		CytarenSdk.Instance.PayFor(item);
	}
	
	public void  hintsClose ()
	{
		showHidePurchase(false);
		closeHintsRequester();
	}

	public void  hintsPurchased ( System.String purchaseItem  )
	{
		// Any other item string adds nothing but still opens the requester.
		if (purchaseItem == "5hints")
		{
			addHints(5);
		}
		if (purchaseItem == "2hints")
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
		if (use1Hint == true)
		{
			lastHint = askHint;
			// Nothing here stops the count from going below zero.
			hints--;
			PlayerPrefs.SetInt("h", hints);
			PlayerPrefs.Save();
		}
		closeHintsRequester();
	}

	public IEnumerator  loading ( System.Int32 lev  )
	{
		GameObject  loadingPanel = GameObject.Find("Panel-loading");
		Vector3  position = loadingPanel.transform.localPosition;
		position.y = 0;
		loadingPanel.transform.localPosition = position;
		
		// Raises the loading panel to y 0, then tweens it down to local y -1000 over 2 seconds
		// with a cubic ease-out; lev is not read.
		Boo.Lang.Hash args = new Boo.Lang.Hash();
		args.Add("y", -1000);
		args.Add("time", 2f);
		args.Add("islocal", true);
		args.Add("easetype", "easeoutcubic");
		iTween.MoveTo(loadingPanel, args);
		yield return null;
	}
	
	public void  Main ()
	{
	}
	
	/// <summary>
	/// Unity calls this after each scene load; the finger gesture object has a different name in
	/// "Prison" than in other scenes.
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
		
		// "ghf" marks the one-time intro bonus, so only the first prison intro ever adds a hint.
		if (!PlayerPrefs.HasKey("ghf"))
		{
			PlayerPrefs.SetInt("ghf", 1);
			hints++;
			PlayerPrefs.SetInt("h", hints);
			PlayerPrefs.Save();
		}
		
		
		GameObject  prisonIntroPanel = GameObject.Find("Panel-PrisonIntro");
		
		
		prisonIntroPanel.transform.localPosition = new Vector3(prisonIntroPanel.transform.localPosition.x, 0, prisonIntroPanel.transform.localPosition.z);

		
		// Starts at one tenth of its size and grows to 1 in x and y over one second; z stays at 1.
		prisonIntroPanel.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		
		
		Boo.Lang.Hash args = new Boo.Lang.Hash();
		args.Add("x", 1);
		args.Add("y", 1);
		args.Add("time", 1f);
		args.Add("islocal", true);
		args.Add("easetype", "easeoutback");
		iTween.ScaleTo(prisonIntroPanel, args);
	}
	
	public void  setFingerGestures ( System.Boolean enable  )
	{
		// Scenes without a finger gesture object leave this null, and the call then does nothing.
		if (fingerGestures != null)
		{
			fingerGestures.SetActive(enable);
		}
	}
	
	public void  setLabelText ( System.String objectName , System.String myText  )
	{
		// Fails if no object has that name or the object has no UILabel.
		UILabel  labelText = GameObject.Find(objectName).GetComponent("UILabel") as UILabel;
		
		labelText.text = myText;
	}
	
	public IEnumerator  showHideHelper ( System.Boolean show  )
	{
		if (PlayerPrefs.HasKey("h"))
		{
			hints = PlayerPrefs.GetInt("h");
		}
		myHintButton = GameObject.Find("Panel-Hints");
		yield return null;
	}
    
	public void  showHidePurchase ( System.Boolean show  )
	{
		GameObject  purchaseObject = GameObject.Find("Panel-Purchase");
		
		if (show == true)
		{
			Vector3  position = purchaseObject.transform.localPosition;
			position.y = 0;
			purchaseObject.transform.localPosition = position;
			
			setFingerGestures(false);
		}
		else
		{
			Vector3  position = purchaseObject.transform.localPosition;
			position.y = -5000; // position far out
			purchaseObject.transform.localPosition = position;
			
			setFingerGestures(true);
		}
	}
	
	public void  showHintsRequester ()
	{
		GameObject  obj = GameObject.Find("Panel-HintsRequester");
		
		Vector3  position = obj.transform.localPosition;
		position.y = 0;
		obj.transform.localPosition = position;
		string hintText = "You have "+hints+" hints\nDo you\nwant to use one now?";
		// For example, 3 hints gives "You have 3 hints..."; exactly 1 switches to the singular
		// wording.
		if (hints == 1){
			hintText = "You have one hint\nDo you\nwant to use it now?";
		} 
		setLabelText("Label-HintsRequester",hintText);
        
		setFingerGestures(false);
	}
	
	/// <summary>
	/// Runs as a coroutine, loads the saved count and caches "Panel-Hints"; it repeats what
	/// showHideHelper does.
	/// </summary>
	public IEnumerator  Start ()
	{
		if (PlayerPrefs.HasKey("h"))
		{
			hints = PlayerPrefs.GetInt("h");
		}
		myHintButton = GameObject.Find("Panel-Hints");
		yield return null;
	}
	
	public void  twButton ()
	{
		showHidePurchase(false);
	}
	
	public void  updateHints ( System.Int32 num  )
	{
		// Changes only the in-memory count; nothing is saved.
		hints = num;
	}
	
	private IEnumerator LoadLv(System.Int32 lev){
		
		GameObject  loadingPanel = GameObject.Find("Panel-loading");
		Vector3  position = loadingPanel.transform.localPosition;
		position.y = 0;
		loadingPanel.transform.localPosition = position;
		
		Boo.Lang.Hash args = new Boo.Lang.Hash();
		args.Add("y", -1000);
		args.Add("time", 2f);
		args.Add("islocal", true);
		args.Add("easetype", "easeoutcubic");
		iTween.MoveTo(loadingPanel, args);
		
		yield return null;
		
	}	
}
