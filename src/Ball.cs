/*
 * Tracks keys and the round's outcome for the object Move drives. Each Key adds to Keys when it
 * first updates and to KeyOk when picked up, and Move sets Win at the goal or LoseG on a bomb.
 * Update reacts to those static flags and to Hbar.TimeOver with the matching orc animation, result
 * object and sounds. SoundOk keeps the sounds and LevelGo to one run. OnGUI draws the key count as
 * a button label scaled from an 800x480 layout.
 */
using System;
using UnityEngine;
[System.Serializable]
public class Ball : MonoBehaviour
{
    public float IdleAnimSpeed = 1.0f;
    public float IdleBlendTime = 0.05f;
    public float WinAnimSpeed = 1.0f;
    public float WinBlendTime = 0.05f;
    /// <summary>
    /// These are static so Move, Door and Key can read and set them. Start clears them for each
    /// level because statics outlive scene loads.
    /// </summary>
    [System.NonSerialized]

    public static bool LoseG = false;
    [System.NonSerialized]

    public static bool Win = false;
    public Vector2 Button1Pos = new Vector2(0.5f, 0.5f);
    public Vector2 Button1Size = new Vector2(0.5f, 0.5f);
    private float baseW = 800;
    private float baseH = 480;
    private Vector2 scale;
    public GUISkin StartSkin;
    public bool SoundOk = false;
    public AudioClip WoSound;
    public AudioClip AHSound;
    public AudioClip BoSound;
    public AudioClip NoSound;
    public GameObject WinObject;
public GameObject LoseObject;
public GameObject TimeOverObject;
    [System.NonSerialized]

    public static int Keys = 0;
    [System.NonSerialized]

    public static int KeyOk= 0;
    public bool TimeOverOk = false;

    
    
      public void Awake ()
    {
        // Awake runs before Start, so scale is ready for the first OnGUI. It holds the screen size
        // divided by 800x480.
        scale = new Vector2 (Screen.width / baseW, Screen.height / baseH);
    }
    
    public void Start ()
    {
        // Every clip is set to loop first, then orcdead is switched to play once.
        animation.wrapMode = WrapMode.Loop;
        animation["orcdead"].wrapMode = WrapMode.Once;
        Win = false;
        LoseG = false;
        Keys = 0;
        KeyOk = 0;
        animation.CrossFade ("orcwalk", IdleBlendTime);
        animation["orcwalk"].speed = IdleAnimSpeed;
    }
    
    public void Update() {
        // Lose is called on every frame the bomb flag holds, unless the round is already won or
        // timed out. It reactivates LoseObject each time, but SoundOk limits the death animation,
        // DeadCam.ShotShock and the sounds to the first call.
        if (LoseG == true && Win == false && Hbar.TimeOver == false)
            Lose ();
        if (Hbar.TimeOver == true)
            TimeOverObject.SetActiveRecursively(true);
        // Time over switches the orc to orcsleep once, and only when neither the bomb nor the goal
        // has ended the round first.
        if (Hbar.TimeOver == true && LoseG == false && Win == false && TimeOverOk == false )
		{
			animation.CrossFade ("orcsleep", WinBlendTime);
			animation["orcsleep"].speed = WinAnimSpeed;
                        TimeOverOk = true;
                        audio.PlayOneShot (BoSound);
                        audio.PlayOneShot (NoSound);
		} 
        // Lose sets this same SoundOk, so LevelGo and the win sounds are skipped if the lose
        // branch ran first.
        if( Win ==true && SoundOk == false)  
        {
            LevelGo();
            SoundOk = true;
            audio.PlayOneShot (WoSound);
            audio.PlayOneShot (BoSound);
              
        }
 
        // Crossfading to the same clip every frame keeps it playing, and WinObject is likewise
        // re-activated each frame.
        if (Win == true && GameStart.StartCanGo2 == true)
        {
            WinObject.SetActiveRecursively(true);
            animation.CrossFade ("orcdie", WinBlendTime);
            animation["orcdie"].speed = WinAnimSpeed;
            
        }
    }
 
     public   void Lose()
    {
        LoseObject.SetActiveRecursively(true);
        if( SoundOk == false)   
        {
 
        animation.CrossFade ("orcdead", WinBlendTime);
        animation["orcdead"].speed = WinAnimSpeed; 
        DeadCam.ShotShock = true;
                SoundOk= true;
                audio.PlayOneShot (BoSound);
                audio.PlayOneShot (AHSound);
            }
    }
    
    
        /// <summary>
        /// Same mapping as An.LevelGo: level n from 1 to 39 marks level n+1, e.g. 39 sets
        /// level40go. Other values do nothing.
        /// </summary>
        public  void LevelGo()
    {
        if (Level1.level == 1)  LoadStage.level2go = 1;
       if (Level1.level == 2)  LoadStage.level3go = 1;
        if (Level1.level == 3)  LoadStage.level4go = 1;
       if (Level1.level == 4)  LoadStage.level5go = 1;
        if (Level1.level == 5)  LoadStage.level6go = 1;  
        if (Level1.level == 6)  LoadStage.level7go = 1; 
        if (Level1.level == 7)  LoadStage.level8go = 1; 
        if (Level1.level == 8)  LoadStage.level9go = 1;
         if (Level1.level == 9)  LoadStage.level10go = 1; 
        if (Level1.level == 10)  LoadStage.level11go = 1; 
        if (Level1.level == 11)  LoadStage.level12go = 1; 
        if (Level1.level == 12)  LoadStage.level13go = 1; 
        if (Level1.level == 13)  LoadStage.level14go = 1; 
        if (Level1.level == 14)  LoadStage.level15go = 1; 
        if (Level1.level == 15)  LoadStage.level16go = 1; 
        if (Level1.level == 16)  LoadStage.level17go = 1;
        if (Level1.level == 17)  LoadStage.level18go = 1; 
        if (Level1.level == 18)  LoadStage.level19go = 1; 
        if (Level1.level == 19)  LoadStage.level20go = 1; 
        if (Level1.level == 20)  LoadStage.level21go = 1; 
        if (Level1.level == 21)  LoadStage.level22go = 1; 
        if (Level1.level == 22)  LoadStage.level23go = 1; 
        if (Level1.level == 23)  LoadStage.level24go = 1; 
        if (Level1.level == 24)  LoadStage.level25go = 1;
        if (Level1.level == 25)  LoadStage.level26go = 1; 
        if (Level1.level == 26)  LoadStage.level27go = 1; 
        if (Level1.level == 27)  LoadStage.level28go = 1; 
        if (Level1.level == 28)  LoadStage.level29go = 1; 
        if (Level1.level == 29)  LoadStage.level30go = 1; 
        if (Level1.level == 30)  LoadStage.level31go = 1; 
        if (Level1.level == 31)  LoadStage.level32go = 1;
        if (Level1.level == 32)  LoadStage.level33go = 1;
        if (Level1.level == 33)  LoadStage.level34go = 1; 
        if (Level1.level == 34)  LoadStage.level35go = 1; 
        if (Level1.level == 35)  LoadStage.level36go = 1; 
        if (Level1.level == 36)  LoadStage.level37go = 1; 
        if (Level1.level == 37)  LoadStage.level38go = 1; 
        if (Level1.level == 38)  LoadStage.level39go = 1; 
        if (Level1.level == 39)  LoadStage.level40go = 1;
        }
    
    
    
    
     public void OnGUI ()
    {
        GUIUtility.ScaleAroundPivot (scale, Vector2.zero);
        
        // The button serves only as a label and its press does nothing. It shows Keys then KeyOk,
        // e.g. 4 keys placed and 1 collected reads "4/1".
        GUI.skin = StartSkin;
      // ここから下に描く
      if(GUI.Button(new Rect( Button1Pos.x - Button1Size.x / 2,
                                  Button1Pos.y - Button1Size.y / 2,
                                  Button1Size.x,
                                  Button1Size.y),Keys.ToString()+"/"+KeyOk.ToString()))
        {
      }
    }
}
