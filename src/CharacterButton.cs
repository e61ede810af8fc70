using UnityEngine;

/// <summary>
/// Holds the prefab and state objects for one selectable character.
/// </summary>
public class CharacterButton : MonoBehaviour {

	public int id;
	public GameObject enabled;
	public GameObject enabledB;
	public GameObject disabled;
	public GameObject CharacterPrefab;
	public Characterselecion characterSelector;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
