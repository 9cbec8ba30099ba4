/*
 * Counts itself into Ball.Keys on its first Update and spins 50 degrees a second about Y. When a
 * Player-tagged collider touches it, it adds to Ball.KeyOk and destroys itself.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Key : MonoBehaviour
{
 public bool Collected = false;
public void Start()
{

}
    
	public void Update () 

        {
              if ( Collected == false)
              {
              Ball.Keys ++ ;
              Collected = true;
            }
            transform.Rotate(0, 50 * Time.deltaTime ,0);
	}
    
 
         public void OnTriggerEnter(Collider c) {
        if( c.gameObject.tag == "Player" )
        {
              Ball.KeyOk ++ ;
              Destroy (gameObject);
        }
    }
}
