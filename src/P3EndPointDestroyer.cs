/*
 * Removes its own object at once when it collides with an object tagged "p3_end_point".
 */
using UnityEngine;

[System.Serializable]
public class P3EndPointDestroyer : MonoBehaviour
{
    void Start()
	{
	}
	void Update()
	{
	}
    void OnCollisionEnter(Collision collision)
   	{

        if(collision.gameObject.tag=="p3_end_point")
      	{
			Destroy(gameObject);
		} 
	}
}
