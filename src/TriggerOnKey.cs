using UnityEngine;

/// <summary>
/// Holds two Animator references.
/// </summary>
public class TriggerOnKey : MonoBehaviour 
{
	public Animator a1;
	public Animator a2;

	// Use this for initialization
	void Start () 
	{		
	}
	
	// Update is called once per frame
	void Update () 
	{		
	}		
}
