using UnityEngine;

public class LifeCounter : MonoBehaviour {

	public GameObject bg;

	public GameObject[] lifes;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setTo(int cant){



		for(int x = 0;x<lifes.Length;x++){
			// Shows the first cant icons. Example: cant 2 of 3 shows entries 0 and 1, zero or less
			// hides all, and cant at or above the length shows all.
			lifes[x].SetActive(x < cant);
		}
	}
}
