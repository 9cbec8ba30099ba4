/*
 * Removes its own object three seconds after it starts.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BombClear : MonoBehaviour
{
    
    
	public void Start () 
	{
        Destroy(gameObject, 3);
	}
	
	public void Update () 
	{
	}
}
