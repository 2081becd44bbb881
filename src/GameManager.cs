/*
 * Switches between the start screen and the theme selection panels, loads scene index 1 for the
 * tutorial, and passes the play button on to a StartGame component found in the scene. The manager
 * itself survives scene loads.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public GameObject StartScreen;
	public GameObject ThemeSelect;
	
	public GameObject LevelButtonPrefab;
	public GameObject LockLevelButtonPrefab;

	private StartGame startgame;
	
	void Start ()
	{
		DontDestroyOnLoad(gameObject);
		// Start shows only the start screen; onLevelSelectClick swaps the two panels.
		StartScreen.SetActive(true);
		ThemeSelect.SetActive(false);
		
		

		
	}

	
	public void onLevelSelectClick()
	{
		//Hide Start Menu
		StartScreen.SetActive(false);
		ThemeSelect.SetActive(true);
		
	}
	public void onTutorialClick()
	{
		Application.LoadLevel(1);
	}
	
	public void onPlayClick()
	{
		// The StartGame component is looked up again on every click rather than cached at Start.
		startgame = (StartGame) FindObjectOfType(typeof(StartGame));
		startgame.PlayButtonEvent();
	}
}
