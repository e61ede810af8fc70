using UnityEngine;

public class CharacterPlaceHolder : MonoBehaviour {

	public BandManager bandManager;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Needs a collider; asks the band manager to open selection for this slot.
	/// </summary>
	void OnMouseDown()
	{
		bandManager.selectCharacter (gameObject);
	}
}
