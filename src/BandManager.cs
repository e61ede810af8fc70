using UnityEngine;

public class BandManager : MonoBehaviour {
	public GuiManager guiManager;
	public GameObject[] characterPlaceHolders;
	private GameObject currentPlaceHolder;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void selectCharacter(GameObject placeHolder)
	{
	}

	public void onCharacterSelection(GameObject newCharacter)
	{		
	}
}
