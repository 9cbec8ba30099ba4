using System;
using UnityEngine;

/// <summary>
/// An obstacle of the walking stage: the player entering its trigger loses the stage.
/// </summary>
[System.Serializable]
public class Crack : MonoBehaviour
{
    [System.NonSerialized]
    public static bool CrackOver = false;

    public void Start ()
    {
        CrackOver = false;
    }

    public void OnTriggerEnter(Collider c) {
        if( c.gameObject.tag == "Player" )
            CrackOver = true;
    }
}
