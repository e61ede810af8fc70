/*
 * A song clip with an ordered list of tempo changes, walked by one index. Callers reset the index,
 * compare playback time with the current change's start and end, then advance and read the blend
 * of the change just passed.
 */
using UnityEngine;

[System.Serializable]
public class Song {
	public AudioClip clip;
	public string[] danceTriggers;
	/// <summary>
	/// Empty by default, so a song without changes reports float.MaxValue at once.
	/// </summary>
	public TempoChange[] tempoChanges = new TempoChange[0];
	private int tempoIndex;

	[System.Serializable]
	public class TempoChange {
		public float startTime;
		public float endTime;
		public float blend;
	}

	public void ResetTemposIndex()
	{
		tempoIndex = 0;
	}

	// Past the last change, times that are never reached.
	public float GetStartChangeTime()
	{
		return tempoIndex < tempoChanges.Length ? tempoChanges [tempoIndex].startTime : float.MaxValue;
	}

	public float GetEndChangeTime()
	{
		return tempoIndex < tempoChanges.Length ? tempoChanges [tempoIndex].endTime : float.MaxValue;
	}

	public void SetNextChange()
	{
		tempoIndex++;
	}

	// The blend of the change just passed.
	public float GetNextBlend()
	{
		// Valid only after SetNextChange; at index 0 it reads index -1 and throws.
		return tempoChanges [tempoIndex - 1].blend;
	}
}
