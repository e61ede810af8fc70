// Stand-in for the GUI Animator asset: GAui marks an animated GUI element; MoveIn brings such elements in.
using UnityEngine;

public class GAui : MonoBehaviour { }

public class GUIAnimSystem
{
	public static readonly GUIAnimSystem Instance = new GUIAnimSystem();

	public void MoveIn(Transform trans, bool isRecursive)
	{
		if (trans.GetComponent<GAui>() != null) trans.gameObject.SetActive(true);
		if (isRecursive) foreach (Transform child in trans) MoveIn(child, true);
	}
}
