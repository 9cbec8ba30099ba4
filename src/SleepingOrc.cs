/*
 * Keeps the orcsleep clip playing at WinAnimSpeed by crossfading to it every frame.
 */
using System;
using UnityEngine;
[System.Serializable]
public class SleepingOrc : MonoBehaviour
{
 
    public float WinAnimSpeed = 1.0f;
    public float WinBlendTime = 0.05f;
    
    
	public void Start () {
	}
        
 
    public void Update ()
    {
        animation.CrossFade ("orcsleep", WinBlendTime);
	    animation["orcsleep"].speed = WinAnimSpeed; 
    }
}
