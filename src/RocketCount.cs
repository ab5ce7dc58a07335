/*
 * Sets its object's GUIText to "0" when the object awakes.
 */
using UnityEngine;
[System.Serializable]
public class RocketCount : MonoBehaviour
{
	void  Awake ()
	{
		guiText.text = "0";
	}
}
