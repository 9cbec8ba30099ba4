/*
 * Static ints shared by every scene. Engine.Load leaves them alone, so unlocks survive a new
 * stage. The tests expect LevelGo to set to 1 the flag numbered one past Level1.level.
 */
using System;
using UnityEngine;

/// <summary>
/// Unlock flags of stages 2 to 40: 0 while locked, 1 once the stage before it is won.
/// </summary>
[System.Serializable]
public class LoadStage : MonoBehaviour
{
    /// <summary>
    /// No flag exists past 40, so winning stage 40 sets none. EachStageUnlocksTheNextUpToForty
    /// finds these flags by reflection as all public static fields and sets each to the int 0, so
    /// any other public static field here would break that test.
    /// </summary>
    [System.NonSerialized]
    public static int
        level2go = 0,
        level3go = 0,
        level4go = 0,
        level5go = 0,
        level6go = 0,
        level7go = 0,
        level8go = 0,
        level9go = 0,
        level10go = 0,
        level11go = 0,
        level12go = 0,
        level13go = 0,
        level14go = 0,
        level15go = 0,
        level16go = 0,
        level17go = 0,
        level18go = 0,
        level19go = 0,
        level20go = 0,
        level21go = 0,
        level22go = 0,
        level23go = 0,
        level24go = 0,
        level25go = 0,
        level26go = 0,
        level27go = 0,
        level28go = 0,
        level29go = 0,
        level30go = 0,
        level31go = 0,
        level32go = 0,
        level33go = 0,
        level34go = 0,
        level35go = 0,
        level36go = 0,
        level37go = 0,
        level38go = 0,
        level39go = 0,
        level40go = 0;
}
