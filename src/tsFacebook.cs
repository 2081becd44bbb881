using UnityEngine;

/// <summary>
/// Shows or hides the fan panel by moving it on screen (y 0) or far out (y -5000), as Hints does
/// with its panels.
/// </summary>
public class tsFacebook : MonoBehaviour
{
	public GameObject fanPanel;
	
	public void  showHideFan ( System.Boolean show  )
	{
		Vector3  position = fanPanel.transform.localPosition;
		position.y = show ? 0 : - 5000;
		fanPanel.transform.localPosition = position;
	}
}
