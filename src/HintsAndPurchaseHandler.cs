using UnityEngine;


[System.Serializable]
public class HintsAndPurchaseHandler : MonoBehaviour
{
	/// <summary>
	/// Forwards the action as a message to the object named "Hints", only while it exists.
	/// </summary>
	public void  doAction ( System.String action  )
	{
		Debug.Log("Button Action=" + action);
		
		if (GameObject.Find("Hints") != null)
		{
			GameObject.Find("Hints").SendMessage(action);
		}
	}
	
	public void  fbButton ()
	{
		doAction("fbButton");
	}
	
	public void  hints2 ()
	{
		doAction("hints2");
	}
	
	public void  hints5 ()
	{
		doAction("hints5");
	}
	
	public void  hintsClose ()
	{
		doAction("hintsClose");
	}
	
	public void  hintsRequesterNo ()
	{
		doAction("hintsRequesterNo");
	}
	
	public void  hintsRequesterYes ()
	{
		doAction("hintsRequesterYes");
	}
	
	public void  Main ()
	{
	}
	
	public void  twButton ()
	{
		doAction("twButton");
	}
}
