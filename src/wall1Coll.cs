using UnityEngine;

[System.Serializable]
public class wall1Coll : MonoBehaviour
{
	// Enemy vehicles counted in the level; the level managers put it back to 0 at game over.
	public static int ENE_VEH_COUNT;
}
