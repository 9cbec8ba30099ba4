/*
 * Draws one button, laid out in an 800 by 480 frame and scaled to the real screen, and flips the
 * shared PauseOk flag on every press. Start clears the flag, so each stage begins unpaused.
 */
using System;
using UnityEngine;

/// <summary>
/// The pause button; each tap flips PauseOk.
/// </summary>
[System.Serializable]
public class GameButton : MonoBehaviour
{
    public Vector2 Button1Pos = new Vector2(0.5f, 0.5f);
    public Vector2 Button1Size = new Vector2(0.5f, 0.5f);
    public GUISkin StartSkin;
    [System.NonSerialized]
    public static bool PauseOk = false;
    private float baseW = 800;
    private float baseH = 480;
    private Vector2 scale;

    public void Awake ()
    {
        scale = new Vector2 (Screen.width / baseW, Screen.height / baseH);
    }

    public void Start ()
    {
        PauseOk = false;
    }

    public void OnGUI ()
    {
        GUIUtility.ScaleAroundPivot (scale, Vector2.zero);
        GUI.skin = StartSkin;
        // The rect is centered on Button1Pos: (760,40) with size (60,60) starts at (730,10), which
        // the 1.6 by 1.5 scale draws at (1168,15,96,90).
        if(GUI.Button(new Rect( Button1Pos.x - Button1Size.x / 2,
                                  Button1Pos.y - Button1Size.y / 2,
                                  Button1Size.x,
                                  Button1Size.y),""))
        {
            PauseOk = !PauseOk;
        }
    }
}
