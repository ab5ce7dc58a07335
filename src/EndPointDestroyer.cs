/*
 * Removes its own object at once when it collides with an object tagged as any one of the three
 * end points.
 */
using UnityEngine;

[System.Serializable]
public class EndPointDestroyer : MonoBehaviour
{
    void Start()
	{
	}
	void Update()
	{
	}
    void OnCollisionEnter(Collision collision)
   	{

        if(collision.gameObject.tag=="p1_end_point"||collision.gameObject.tag=="p2_end_point"||collision.gameObject.tag=="p3_end_point")
      	{
			Destroy(gameObject);
		} 
	}
}
