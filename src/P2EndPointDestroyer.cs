/*
 * Removes its own object at once when it collides with an object tagged "p2_end_point".
 */
using UnityEngine;

[System.Serializable]
public class P2EndPointDestroyer : MonoBehaviour
{
    void Start()
	{
	}
	void Update()
	{
	}
    void OnCollisionEnter(Collision collision)
   	{

        if(collision.gameObject.tag=="p2_end_point")
      	{
			Destroy(gameObject);
		} 
	}
}
