/*
 * Sets its object's GUIText to "0" when the object awakes.
 */
using UnityEngine;

[System.Serializable]
public class ScoreCount : MonoBehaviour {
	void  Awake ()
	{
		guiText.text = "0";
	}
}
