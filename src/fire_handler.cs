using UnityEngine;

[System.Serializable]
public class fire_handler : MonoBehaviour {
	
	public static int FIRE2=0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// rect.tp acts as a one-shot trigger: it is reset to 0 after the recoil animation plays.
		if(rect.tp==1)
		{
			animation.Play ( "rocketJerk" , PlayMode.StopAll );
			print("ABC");
			FIRE2=1;
			rect.tp=0;
		}
	}
}
