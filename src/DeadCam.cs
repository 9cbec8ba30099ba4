using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// On the camera: once ShotShock is set it shakes for a moment, goes back where it was and clears
/// the flag.
/// </summary>
[System.Serializable]
public class DeadCam : MonoBehaviour
{
    public float ShakeSize = 0.3f;
    public int Shakes = 10;
    [System.NonSerialized]
    public static bool ShotShock = false;
    private bool Shaking = false;

    public void Start ()
    {
        ShotShock = false;
    }

    public void Update ()
    {
        if ( ShotShock == true && Shaking == false )
        {
            Shaking = true;
            StartCoroutine(Shake());
        }
    }

    public IEnumerator Shake()
    {
        Vector3 home = transform.position;
        for (int i = 0; i < Shakes; i++)
        {
            transform.position = home + new Vector3(i % 2 == 0 ? ShakeSize : -ShakeSize, 0, 0);
            yield return new WaitForSeconds(0.05f);
        }
        transform.position = home;
        ShotShock = false;
        Shaking = false;
    }
}
