/*
 * Lets the player swap the character in a slot. selectCharacter remembers the tapped placeholder
 * if the GUI agrees to show the selection. onCharacterSelection then instantiates the chosen
 * prefab there, hands it the old character's music button and destroys the old one.
 */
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
		if (guiManager.showCharacterSelection ()) {
			currentPlaceHolder = placeHolder;
		}
	}

	public void onCharacterSelection(GameObject newCharacter)
	{		
		// Nothing happens until selectCharacter has stored a placeholder.
		if (currentPlaceHolder == null) {
			return;
		}
		CreadorContainerBehaviour slot = currentPlaceHolder.GetComponent<CreadorContainerBehaviour> ();
		CreadorBehaviour character = Instantiate (newCharacter).GetComponent<CreadorBehaviour> ();
		character.transform.SetParent (currentPlaceHolder.transform);
		character.transform.localPosition = new Vector3 (0, 0, 0);
		character.musicBtn = slot.Creador.musicBtn;
		Destroy (slot.Creador.gameObject);
		slot.Creador = character;
	}
}
