/*
 * Holds the band's slots, passes a song start to each slot's character, and stores a blend as the
 * static dance speed shared by all instances.
 */
using UnityEngine;

public class AvatarsManager : MonoBehaviour {
	public static float danceSpeed = 0.6f;
	public CreadorContainerBehaviour[] band;

	public void ChangeCharactersBlend(float blend)
	{
		danceSpeed = blend;
	}

	public void onSongStart()
	{
		foreach (CreadorContainerBehaviour slot in band) {
			slot.Creador.onSongStart ();
		}
	}
}
