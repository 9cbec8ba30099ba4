using System;
using UnityEngine;

/// <summary>
/// The number of the stage being played, set when a stage is chosen.
/// </summary>
[System.Serializable]
public class Level1 : MonoBehaviour
{
    [System.NonSerialized]
    public static int level = 0;
}
