using UnityEngine;

[System.Serializable]
public class transCam : MonoBehaviour
{
	// Units a second; GameManager holds it at 0 while the level dialog is open.
	public static float speed;

	void  Update ()
	{
		transform.Translate(0, 0, speed * Time.deltaTime);
	}
}
