/*
 * Keeps its GameObject alive across scene loads by marking it in Start.
 */
using UnityEngine;


[System.Serializable]
public class DontDestroy : MonoBehaviour
{
	public void  Main (){}
	
	public void  Start ()
	{
		Object.DontDestroyOnLoad(gameObject);
	}
}
