/*
 * On each collision, schedules its own object's removal: two seconds after hitting a
 * "Destroy"-tagged object, which is first sent BeenHit, and one second otherwise.
 */
using UnityEngine;

[System.Serializable]
public class CollisionDestroyer : MonoBehaviour
{
	void  Start ()
	{
	}
	
	void  Update ()
	{
	}
	
	void  OnCollisionEnter ( Collision collision  ){
		if ( collision.transform.tag == "Destroy" ){
			collision.transform.SendMessage("BeenHit",SendMessageOptions.DontRequireReceiver);
			Destroy ( gameObject , 2 );
		}
		else Destroy ( gameObject , 1 );
	}

}
