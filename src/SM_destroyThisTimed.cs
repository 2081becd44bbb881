using UnityEngine;


[System.Serializable]
public class SM_destroyThisTimed : MonoBehaviour
{
	public System.Single destroyTime = (float) 5;
	
	public void  Main ()
	{
	}
	
	public void  Start ()
	{
		
		// Destroys this object destroyTime seconds after Start. The default is 5.
		Object.Destroy(gameObject, (float) destroyTime);
	}
	
	public void  Update ()
	{
	}
}
