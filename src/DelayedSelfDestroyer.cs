/*
 * Removes its own object two seconds after the component starts.
 */
using UnityEngine;

[System.Serializable]
public class DelayedSelfDestroyer : MonoBehaviour
{
	void  Start (){
		Destroy(gameObject, 2);
	}
}
