/*
 * Destroys its GameObject destroyTime seconds after Start.
 */
using UnityEngine;


[System.Serializable]
public class SM_destroyThisTimed : MonoBehaviour
{
	/// <summary>
	/// In seconds; Unity's Destroy applies the delay after this call.
	/// </summary>
	public System.Single destroyTime = 5f;
	
	public void  Main ()
	{
	}
	
	public void  Start ()
	{
		
		Object.Destroy(gameObject, destroyTime);
	}
	
	public void  Update ()
	{
	}
}
