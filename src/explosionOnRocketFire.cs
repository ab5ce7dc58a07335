using UnityEngine;

[System.Serializable]
public class explosionOnRocketFire : MonoBehaviour
{	
	public GameObject explosion;
	/// <summary>
	/// Static so GameManagerLEVE3 can read and clear it without a reference to this rocket.
	/// </summary>
	public static bool CIVILIAN_VEHICLE_DESTROYED;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnCollisionEnter( Collision collision){	
		if(collision.gameObject.tag=="enemyVehicle")
		{
			// Each enemy adds 1000; level targets are multiples of this, and a level clears once the
			// score reaches its target.
			wall2Coll.SCORE +=1000;
			GameObject.Find("Score").guiText.text=wall2Coll.SCORE.ToString();
			Destroy(gameObject,0.3f);
			Destroy(collision.gameObject,0.5f);
			GameObject exp1=( GameObject ) Instantiate(explosion, collision.gameObject.transform.position, collision.gameObject.transform.rotation);
			Destroy(exp1.gameObject, 2);
		}
		else if(collision.gameObject.tag=="civilianVehicle")
		{
			// A civilian hit only raises the flag and spawns an explosion; the civilian vehicle
			// itself is left in place.
			print("Civial Vehicle");
			CIVILIAN_VEHICLE_DESTROYED=true;
			GameObject exp1=(GameObject) Instantiate(explosion, collision.gameObject.transform.position, collision.gameObject.transform.rotation);
			Destroy(exp1.gameObject, 2);
		}
		else
		{
			GameObject exp2=(GameObject) Instantiate(explosion,transform.position,Quaternion.identity);
			Destroy(gameObject);
			Destroy(exp2.gameObject, 3);
		}
		//Destroy the rocket on which this script is attached to
		Destroy( gameObject , 0.1f );
	}
}
