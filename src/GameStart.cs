using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Lets play start three seconds after the stage loads.
/// </summary>
[System.Serializable]
public class GameStart : MonoBehaviour
{
    [System.NonSerialized]
    public static bool StartCanGo2 = false;

    public void Start ()
    {
        StartCanGo2 = false;
        StartCoroutine(Go());
    }

    public IEnumerator Go()
    {
        yield return new WaitForSeconds(3);
        StartCanGo2 = true;
    }
}
