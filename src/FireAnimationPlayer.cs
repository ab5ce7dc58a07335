/*
 * On every frame the Fire1 button is held, plays the "carExplosion" animation and stops any
 * others.
 */
using UnityEngine;

[System.Serializable]
public class FireAnimationPlayer : MonoBehaviour
{
    void Start()
    {
	}
	
    void Update()
    {
       if ( Input.GetButton ("Fire1") ) 
        animation.Play ( "carExplosion" , PlayMode.StopAll );
    }
    
}
