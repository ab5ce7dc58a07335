using UnityEngine;

[System.Serializable]
public class rect : MonoBehaviour
{
	// Set to 1 by a touch on the fire button; fire_handler plays the recoil and puts it back to 0.
	public static int tp;

	void  Update ()
	{
		// The area FireBTGuiTex draws: the right fifth, 60% to 90% of the height from the top, so
		// 10% to 40% from the bottom, where touch points count from.
		Vector3 touch = Input.mousePosition;
		if (Input.GetMouseButtonDown(0) && touch.x >= Screen.width * 0.8f && touch.y >= Screen.height * 0.1f && touch.y <= Screen.height * 0.4f)
			tp = 1;
	}
}
