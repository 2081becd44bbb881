/*
 * Prepares the UI when a scene starts. It creates the UI root if none exists and hides the loading
 * panel. If no Hints object exists yet, it creates one and points the hint buttons at it. Finally
 * it asks Hints to reload its saved count.
 */
using UnityEngine;


[System.Serializable]
public class gameController : MonoBehaviour
{
	public GameObject prefab_Hints;
	
	public GameObject prefab_UIRoot;
	
	public void  changeUIBMessageTarget ( System.String objectName , GameObject target  )
	{
		// Looks up the button by name or path and redirects its UIButtonMessage target; fails if
		// the object or component is missing.
		UIButtonMessage  UIBMessage = GameObject.Find(objectName).GetComponent("UIButtonMessage") as UIButtonMessage;
		UIBMessage.target = target;
	}
	
	public void  loadLevel ( System.Int32 lvl  )
	{
		Application.LoadLevel(lvl);
	}
	
	public void  Main ()
	{
	}
	
	public void  Start ()
	{
		GameObject  obj = null;
		
		if (GameObject.Find("UIRoot") == null)
		{
			// Created before any other lookups, so a newly instantiated root's panels and buttons
			// can already be found below.
			obj = (GameObject) Object.Instantiate(prefab_UIRoot,Vector3.zero,Quaternion.identity);
			obj.name = "UIRoot";
		}
		
		//Just close the screen
		Vector3  position = GameObject.Find("Panel-loading").transform.localPosition;
		position.y = -5000; // position far out
		GameObject.Find("Panel-loading").transform.localPosition = position;
		Debug.Log("Panel-loading hide");
		//If its not been instantiated at this point so instantiate it
		if (GameObject.Find("Hints") == null)
		{
			obj = (GameObject) Object.Instantiate(prefab_Hints, Vector3.zero, Quaternion.identity);
			// The name matters, because the finds below and HintsAndPurchaseHandler locate this
			// object as "Hints".
			obj.name = "Hints";
			
			//Set the target of all the hint's UIButtons so they actually do stuff
			//Purchase Buttons
			changeUIBMessageTarget("Button-2Hints", obj);
			// Retargeting happens only when Hints is created here; if one already exists, the
			// buttons keep their current targets.
			changeUIBMessageTarget("Button-5Hints", obj);
			changeUIBMessageTarget("Panel-Purchase/Button-Close", obj);
			changeUIBMessageTarget("Button-Hints", obj);
			changeUIBMessageTarget("HintRequester-Offset/Button-Yes", obj);
			changeUIBMessageTarget("HintRequester-Offset/Button-No", obj);
			changeUIBMessageTarget("Free-Hint/Button-HintsFB", obj);
			changeUIBMessageTarget("Free-Hint/Button-HintsTW", obj);
		}
		// Works for both the existing and the new Hints object, and makes it reload the "h" count.
		GameObject.Find("Hints").SendMessage("showHideHelper",false);
	}
}
