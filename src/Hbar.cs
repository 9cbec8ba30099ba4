using System;
using UnityEngine;

/// <summary>
/// The stage's time bar: counts Seconds down while play has started and the stage is neither won
/// nor lost, and sets TimeOver when they run out.
/// </summary>
[System.Serializable]
public class Hbar : MonoBehaviour
{
    public float Seconds = 60.0f;
    [System.NonSerialized]
    public static bool TimeOver = false;

    public void Start ()
    {
        TimeOver = false;
        // A stage starts with no result; the flags of the other kind of stage may still hold an
        // earlier stage's.
        Ball.Win = false;
        Ball.LoseG = false;
        An.Win = false;
        Crack.CrackOver = false;
    }

    public void Update ()
    {
        if (GameStart.StartCanGo2 == true && TimeOver == false && Ball.Win == false && Ball.LoseG == false && An.Win == false && Crack.CrackOver == false)
        {
            Seconds -= Time.deltaTime;
            if (Seconds <= 0)
                TimeOver = true;
        }
    }
}
