/*
 * onKey turns all spotlights off, then switches on minimumLights random picks, adding up to four
 * more at night. powerUp doubles or halves every intensity only when the state changes.
 */
using UnityEngine;

public class SpotLigthManager : MonoBehaviour {
	public AmbientLigthManager ambientLigths;
	public Light[] spotLigths;
	private bool isPowerUp;
	public int minimumLights = 4;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void turnOn(int index)
	{
		spotLigths [index].enabled = true;
	}

	public void onKey()
	{
		turnAllOff ();

		// Picks may repeat, so fewer distinct lights than minimumLights can end up on.
		for(int i =0; i<minimumLights; i++)
			turnOn(Random.Range(0, spotLigths.Length));
		
		//if its nigth time we add random ligths
		if (!ambientLigths.isDaytime()) 
		{
			// The four extra picks happen with chances of 80, 50, 40 and 20 percent.
			if (Random.value > 0.2f)
				turnOn(Random.Range(0, spotLigths.Length));

			if (Random.value > 0.5f)
				turnOn(Random.Range(0, spotLigths.Length));

			if (Random.value > 0.6f)
				turnOn(Random.Range(0, spotLigths.Length));
			
			if (Random.value > 0.8f)
				turnOn(Random.Range(0, spotLigths.Length));
		}
	}

	public void turnAllOff()
	{
		foreach (Light spot in spotLigths) {
			spot.enabled = false;
		}
	}

	public void turnAllOn()
	{
		foreach (Light spot in spotLigths) {
			spot.enabled = true;
		}
	}

	public void powerUp(bool powerOn)
	{
		if (powerOn && !isPowerUp) {
			foreach (Light spot in spotLigths) {
				spot.intensity = spot.intensity * 2;
			}
		} else if(!powerOn && isPowerUp){
			foreach (Light spot in spotLigths) {
				spot.intensity = spot.intensity / 2;
			}
		}
		isPowerUp = powerOn;
	}
}
