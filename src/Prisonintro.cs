using UnityEngine;


[System.Serializable]
public class Prisonintro : MonoBehaviour
{
	/// <summary>
	/// Moves this object to y -5000, off screen, and leaves it active.
	/// </summary>
	public void  exitPrisonIntro ()
	{
		System.Int32  y = (int) - 5000; // position far out
		Vector3  vector5 = (Vector3) gameObject.transform.localPosition;
		vector5.y = (float) y;
		Vector3  position = (Vector3) vector5;
		gameObject.transform.localPosition = position;
	}
	
	public void  Main ()
	{
	}
}
