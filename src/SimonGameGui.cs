/*
 * Shows and hides the Simon game's buttons in response to game events and forwards button presses
 * to the game and level managers. The repeat button is visible only during the player's turn. A
 * win or a loss reveals the next-level or try-again button with a scale animation, and pressing it
 * hides that button again before the next step is requested.
 */
using UnityEngine;

public class SimonGameGui : MonoBehaviour {
	public GuiManager guiManager;
	public SimonGameManager gameManager;
	public SimonLevelsManager levelManager;

	public GameObject tryAgainButton;
	public GameObject nextLevelButton;
	public GameObject repeatButton;

	// Use this for initialization
	void Start () {
		tryAgainButton.SetActive (false);
		nextLevelButton.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void startGame()
	{
		nextLevelButton.SetActive (false);
		tryAgainButton.SetActive (false);
	}

	public void quitGame()
	{
		gameManager.quitGame ();
		guiManager.gotoGui("levels");
	}

	public void endGame()
	{
		gameManager.endGame ();
		guiManager.gotoGui("levels");
	}

	public void playerWin()
	{		
		nextLevelButton.GetComponent<ScaleShowHide> ().show();
		repeatButton.SetActive (false);
	}

	public void playerLoose()
	{
		tryAgainButton.GetComponent<ScaleShowHide> ().show();
		repeatButton.SetActive (false);
	}

	public void startSimonTurn()
	{
		repeatButton.SetActive (false);
	}

	public void startPlayerTurn()
	{
		repeatButton.SetActive (true);
	}

	public void repeatLevel()
	{
		tryAgainButton.GetComponent<ScaleShowHide> ().hide ();
		gameManager.repeatLevel ();
	}

	public void nextLevel()
	{
		nextLevelButton.GetComponent<ScaleShowHide> ().hide();
		levelManager.nextLevel ();
	}
}
