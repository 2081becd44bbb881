/*
 * Handles the game-over screen's buttons: opening store pages for other games, rating this game,
 * and returning to the "main" scene. The rate button reads androidID from the GameFunctions
 * component on the object named "GameFunctions".
 */
using UnityEngine;



[System.Serializable]
public class GameOver : MonoBehaviour
{
    public string[] otherGamesAndroid_Id;
    public string[] otherGamesIOS_Id;

	public GameObject gameOverScreen;
	
	public void  downloadGame ( int id  )
	{
		// id indexes otherGamesAndroid_Id, so it must be below that array's length; game1 passes 0
		// and game2 passes 1.
		Debug.Log("Android Game " + id + " ID: " + otherGamesAndroid_Id[id] );
		Application.OpenURL("market://details?id=" + otherGamesAndroid_Id[id]);
	}
	
	public void  game1ButtonPressed ( )
	{
		downloadGame(0);

	}

	public void  game2ButtonPressed ( )
	{
		downloadGame(1);
	}

	public void  Main ()
	{
	}
	
	public void  mainMenuButtonPressed ()
	{
		// The screen is hidden before the scene loads.
		gameOverScreen.SetActive(false);
		Application.LoadLevel("main");
	}
	
	public void  rateButtonPressed ()
	{
		GameObject  gameObj = GameObject.Find("GameFunctions");
		// Needs an active object named "GameFunctions" that has a GameFunctions component.
		GameFunctions  gameScript = (GameFunctions) gameObj.GetComponent(typeof(GameFunctions));
		
		Application.OpenURL("market://details?id=" + gameScript.androidID);
	}
	
	public void  showGameOverScreen ()
	{
		gameOverScreen.SetActive(true);
	}
	
	public void  Start ()
	{
	}
}
