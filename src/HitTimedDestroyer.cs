/*
 * Removes its own object one second after it receives the BeenHit message.
 */
using UnityEngine;

[System.Serializable]
public class HitTimedDestroyer : MonoBehaviour
{
	void  BeenHit (){
		Destroy(gameObject , 1);
	}
}
