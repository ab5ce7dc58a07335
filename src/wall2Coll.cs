using UnityEngine;

[System.Serializable]
public class wall2Coll : MonoBehaviour
{
	// Raised by 1000 for each enemy hit; the level managers compare it with their targets.
	public static int SCORE;

	void  Start ()
	{
		// Each level scene holds the wall, so every level counts its score from 0.
		SCORE = 0;
	}
}
