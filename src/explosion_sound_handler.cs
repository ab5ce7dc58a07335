using UnityEngine;

[System.Serializable]
public class explosion_sound_handler : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// A stored value of 1 means muted; 0, which is also the default when unset, plays sound.
		if(PlayerPrefs.GetInt("sound")==1)
		{
			audio.volume = 0;
		}
		else if(PlayerPrefs.GetInt("sound")==0)
		{
			audio.enabled= true;
			audio.volume = 1;
			print("explosion_sound_enabled");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
