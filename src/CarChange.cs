/*
 * Switches between two car models when Open sends ApplyDamage. True hides Car01 and shows Car02
 * after two seconds, and false restores Car01 at once. Start hides Car02 first.
 */
using System;
using UnityEngine;
using System.Collections;
[System.Serializable]
public class CarChange : MonoBehaviour {
	
	public GameObject Car01;
	public GameObject Car02;
	
	public void Start () 
	{
		Car02.SetActiveRecursively(false);
	}
	
	public void Update () 
	{
	}
	
	public  void ApplyDamage(bool damage) 
	{
		if ( damage == true )
		StartCoroutine(WaitCar());
		
		if ( damage == false )
		{
			Car01.SetActiveRecursively(true);
			Car02.SetActiveRecursively(false);
		}
		
	}
	
	public IEnumerator WaitCar()
       {
       yield return new WaitForSeconds(2);
       Car01.SetActiveRecursively(false);
       Car02.SetActiveRecursively(true);
		}
}
