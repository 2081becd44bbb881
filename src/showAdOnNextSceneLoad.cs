/*
 * Defines empty Main and Start methods, so attaching it adds no behavior.
 */
using UnityEngine;

[System.Serializable]
public class showAdOnNextSceneLoad : MonoBehaviour
{
	public void  Main ()
	{
	}
	
	public void  Start ()
	{
	}
}
