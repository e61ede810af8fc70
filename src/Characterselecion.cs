/*
 * On start, instantiates one button prefab under each placeholder at local origin and unit scale.
 * Prefabs and placeholders are paired by index, so the prefab array needs at least as many
 * entries.
 */
using UnityEngine;

public class Characterselecion : MonoBehaviour {

	public GameObject[] chacarterButtonPrefabs;
	public GameObject[] chacarterButtonPlaceHolders;
	private GameObject[] buttonsInstances; 

	// Use this for initialization
	void Start () {
		buttonsInstances = new GameObject[chacarterButtonPrefabs.Length];
		for (int i = 0; i < chacarterButtonPlaceHolders.Length; ++i) {
			GameObject obj = Instantiate (chacarterButtonPrefabs[i]);
			obj.transform.SetParent(chacarterButtonPlaceHolders[i].transform);
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.transform.localScale = new Vector3(1, 1, 1);
			buttonsInstances[i] = obj;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
