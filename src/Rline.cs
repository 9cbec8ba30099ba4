/*
 * Blinks LineObject without end. Each cycle shows it, hides it after Times seconds, then waits
 * Times seconds more before Ok lets Update show it again. Times of 3 gives three seconds on and
 * three off.
 */
using System;
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Rline : MonoBehaviour {
    public GameObject LineObject;
    public bool Ok = false;
    public int Times;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		if (Ok == false)
		{
			LineObject.SetActiveRecursively(true);
			Ok = true;
                        StartCoroutine(Line());
                    } 
		
		
	
	}
        public IEnumerator Line()
        {
            yield return new WaitForSeconds(Times);
      	LineObject.SetActiveRecursively(false);
        StartCoroutine(LineOff());
		
        }
  
        public IEnumerator LineOff()
        {
            yield return new WaitForSeconds(Times);
            Ok = false;
        }
	}
