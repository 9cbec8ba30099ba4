/*
 * Plays the Door animation and sound once, as soon as the round has started and Ball.KeyOk equals
 * Ball.Keys. DoorOpen latches it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Door : MonoBehaviour
{
    public float DAnimSpeed = 1.0f;
    public bool DoorOpen = false;
    public AudioClip DSound;
    public void Start ()
    {
    }
    
   public void Update () {
        if ( Ball.Keys == Ball.KeyOk && DoorOpen == false && GameStart.StartCanGo2 == true )
        {
            animation.Play("Door");
            audio.PlayOneShot (DSound);
             DoorOpen = true;
        }
    }
}
