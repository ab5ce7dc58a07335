// Stand-in for the phone's share sheet plug-in: it logs what it was handed.
using UnityEngine;

[System.Serializable]
public class SocialNetworks
{
	public static void ShareURL(string title, string url)
	{
		MonoBehaviour.print("share " + title + " " + url);
	}
}
