/*
 * Starts levels by index: it switches the GUI to the game screen and hands the level's tempo,
 * notes and song to the game manager, remembering the index so nextLevel can follow it.
 */
using UnityEngine;

public class SimonLevelsManager : MonoBehaviour {
	public GuiManager guiManager;
	public SimonGameManager gameManager;
	public float startDelay = 1f;
	public Level[] levels;
	private int currentLevel;

	[System.Serializable]
	public class Level {
		public int songId;
		public float tempo = 0.5f;
		public int[] notes;
	}

	// Called by a level button of the 'levels' screen.
	public void playLevel(int level)
	{
		currentLevel = level;
		guiManager.gotoGui ("game");
		gameManager.playLevel (startDelay, levels [level].tempo, levels [level].notes, levels [level].songId, level);
	}

	public void nextLevel()
	{
		// After the last level, for example index 3 of four, it returns to the levels screen
		// instead of indexing past the array.
		if (currentLevel + 1 < levels.Length) {
			playLevel (currentLevel + 1);
		} else {
			guiManager.gotoGui ("levels");
		}
	}
}
