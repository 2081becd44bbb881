/*
 * Hides the object it is attached to by moving it to local y -5000.
 */
using UnityEngine;


[System.Serializable]
public class Prisonintro : MonoBehaviour
{
	public void  exitPrisonIntro ()
	{
		Vector3  position = gameObject.transform.localPosition;
		position.y = -5000; // position far out
		gameObject.transform.localPosition = position;
	}
	
	public void  Main ()
	{
	}
}
