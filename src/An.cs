/*
 * Drives the player character's car entry and exit, its win, lose and time-over reactions, and its
 * walk/run animation, using static flags shared with the door trigger in Open. Open sets InOk
 * while the player stands in its trigger. OnGUI then shows an enter button whose press raises
 * DoorUnlocked, OpenD and GetCar, and two seconds later an exit button that raises OutAn. Update
 * turns those flags into animations, swaps the on-foot and driving objects by GetCar, and on a win
 * marks the next level through LevelGo. Coroutines clear each step's lock after a delay, so enter
 * and exit alternate with pauses.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class An : MonoBehaviour
{
    /// <summary>
    /// These speeds multiply clip playback. WalkAnimSpeed and RunAnimSpeed both drive the single
    /// RUN clip, negated when moving backward.
    /// </summary>
    public float WalkAnimSpeed = 1.0f;
    public float RunAnimSpeed = 1.0f;
    public float JumpAnimSpeed = 1.0f;
    public float JumpBlendSpeed = 1.0f;
    public float WinAnimSpeed = 1.0f;
    public float WinBlendTime = 0.05f;
    public float AttackBlendTime = 0.05f;
    
    /// <summary>
    /// Button centre and size in the 800x480 design space that OnGUI scales to the screen. The same
    /// rect serves both the enter and the exit button.
    /// </summary>
    public Vector2 Button1Pos = new Vector2(0.5f, 0.5f);
    public Vector2 Button1Size = new Vector2(0.5f, 0.5f);
    
    public GUISkin StartSkin;
        public GUISkin StartSkin2;
    
    
    // Variable Joystick
    private Joystick MoveTouchPad;
    
    /// <summary>
    /// These static flags outlive scene loads and are read and written by Open as well, so Start
    /// resets every one of them before each level.
    /// </summary>
    [System.NonSerialized]
    public static bool OutOk = false;
    
    [System.NonSerialized]
    public static bool InOk = false;
    
    [System.NonSerialized]
    public static bool InAn= false;
    
    [System.NonSerialized]
    public static bool GetCar = false;
    
    [System.NonSerialized]
    public static bool GetCarOk = false;
    
    [System.NonSerialized]
    public static bool OpenD = false;
    [System.NonSerialized]
    public static bool OutAn = false;
    
    public bool ExitOk = false;
    public GameObject FowardGui;
    public GameObject Street;
    public GameObject Gear;
    public GameObject ManC;
    /// <summary>
    /// Update sets Win once these two counters are equal while GameStart.StartCanGo2 is set. Start
    /// puts both at 0.
    /// </summary>
    [System.NonSerialized]
    public static int WinInt = 0;
    [System.NonSerialized]
    public static int WinP = 0;
    
    
    [System.NonSerialized]
    public static bool DoorUnlocked = false;
    
    public bool Outt = false;
    
    
    [System.NonSerialized]
    public static bool Win = false;
    public bool WinOut = false;

    /// <summary>
    /// Design resolution. The scale field holds the real screen size divided by it, e.g. a 1600x960
    /// screen gives (2, 2).
    /// </summary>
    private float baseW = 800;
    private float baseH = 480;
    private Vector2 scale;
    
    /// <summary>
    /// Latch so the win or lose sounds play once, even though the conditions that trigger them stay
    /// true for many frames.
    /// </summary>
    public bool SoundOk = false;
    public AudioClip WoSound;
    public AudioClip BoSound;
    public AudioClip NoSound;
    public GameObject WinObject;
public GameObject LoseObject;
public GameObject TimeOverObject;
    public bool TimeOverOk = false;
 
//---------------------------------------
    public void Start ()
    {
        InOk = false;
        WinInt =0;
        WinP = 0;
        DoorUnlocked = false;
        InAn= false;
        GetCar = false;
        GetCarOk = false;
        OpenD = false;
        OutOk = false;
        // Loop is set first and then overridden for In and Out, so the enter and exit clips play
        // once while IDLE, RUN and Win keep looping.
        animation.wrapMode = WrapMode.Loop; 
        animation.CrossFade ("IDLE");
        animation["In"].wrapMode =WrapMode.Once;
        animation["Out"].wrapMode = WrapMode.Once;
        OutAn = false;
        Win = false;
  }
    
    
    
    public void Awake ()
    {
        // Requires an object named LeftJoystick carrying a Joystick. Otherwise Find returns null
        // and this line throws.
        MoveTouchPad = (Joystick) (GameObject.Find("LeftJoystick")).GetComponent( typeof(Joystick));
        // Computed once. Screen.width is an int but baseW is a float, so the division keeps
        // fractions.
        scale = new Vector2 (Screen.width / baseW, Screen.height / baseH);
    }

        //--------------------------------------------------
        public void Update(){
              // A new Lose coroutine starts on every frame that CrackOver stays true. SoundOk is
              // what keeps its sound to one play.
              if (Crack.CrackOver == true)
              StartCoroutine(Lose());
              if (Hbar.TimeOver == true)
            TimeOverObject.SetActiveRecursively(true);
                // The time-over sounds play once, and only if the round was not already lost by a
                // crack or won.
                if (Hbar.TimeOver == true && Crack.CrackOver == false&& Win == false && TimeOverOk == false )
                {
                    TimeOverOk = true;
                    audio.PlayOneShot (BoSound);
                    audio.PlayOneShot (NoSound);
                } 
                // LevelGo sits in the same guarded block as the win sounds, so the next level is
                // marked once per win.
                if( Win ==true && SoundOk == false)  
                {
                    LevelGo();
                    SoundOk = true;
                    audio.PlayOneShot (WoSound);
                    audio.PlayOneShot (BoSound);
                    
                }
                
                
                 if ( WinInt == WinP && GameStart.StartCanGo2 == true)
                {
                    Win = true;
                    
                }
        	// WinObject and the Win crossfade are refreshed every frame. The WinOut latch limits
        	// the reset block below to the first win frame.
        	if( Win == true && GameStart.StartCanGo2 == true  )
        	{
                    WinObject.SetActiveRecursively(true);
        		animation.CrossFade ("Win", WinBlendTime);
        		animation["Win"].speed = WinAnimSpeed;
			// On the first win frame this clears the car flags so the driving objects hide, and
			// sets OutAn so Out plays. It also starts WinGo, which sets the height to 0.1 two
			// seconds later.
			if ( WinOut == false )
        		{
            		InOk = false;
            	StartCoroutine(WinGo());
            	OutAn= true;
            	OpenD = false;
            	WinOut = true;
            	OutOk = false;
            	GetCar = false;
            	GetCarOk = false;
			}
        	}
        
        ////////////////////////////
        	if ( GetCar == true)
        	{
        		
        		// While GetCar holds, the driving controls and street show and ManC hides. The
        		// else branch reverses all four, every frame.
        		FowardGui.SetActiveRecursively(true);
        		Street.SetActiveRecursively(true);
        		Gear.SetActiveRecursively(true);
        		ManC.SetActiveRecursively(false);
        	} 
        	else
        	{
        		
        		FowardGui.SetActiveRecursively(false);
        		Street.SetActiveRecursively(false);
        		Gear.SetActiveRecursively(false);
        		ManC.SetActiveRecursively(true);
        	}
        	
        	/////////////////////////////
			
        if(  InAn == true)
        {
        	// InAn is a one-frame trigger set by the enter button, so In starts once per entry.
        	animation.Play("In");
        	InAn = false;
        	
        }
        
        	if( OutAn == true)
        	{
        		
        	// OutAn stays true until an OutCar coroutine clears it two seconds later, so this
        	// block repeats each frame until then and starts another OutCar every time. The first
        	// one to finish also resets Open.OutS, so the door sound can play on the next exit.
        	animation.Play("Out");
        	StartCoroutine(OutCar());
        	
        	}
        //////////////////////////////
     if (GameStart.StartCanGo2 == true)
        {
        	// Movement animation runs only on foot and when not paused, exiting or won. The else
        	// below pairs with the joystick test, not with this one, so IDLE is chosen only when
        	// these conditions hold and both stick axes are within 0.2.
        	if ( GameButton.PauseOk == false && GetCar == false && OutAn == false && Win ==false)
              if ( Mathf.Abs( MoveTouchPad.position.y ) > 0.2f || Mathf.Abs( MoveTouchPad.position.x ) > 0.2f  )
              {
              if (Input.GetButton ("Run"))
              {
              animation.CrossFade ("RUN");
              animation["RUN"].speed  = RunAnimSpeed;
              
              // Pulling the stick below -0.2 negates the speed so RUN plays backward, e.g. a
              // RunAnimSpeed of 1.0 becomes -1.0.
              if ( MoveTouchPad.position.y < -0.2f )
              animation["RUN"].speed = -RunAnimSpeed;
              
              }
              else
              {
              animation.CrossFade ("RUN");
              animation["RUN"].speed = WalkAnimSpeed;
              
              if ( MoveTouchPad.position.y < -0.2f )
              animation["RUN"].speed = -WalkAnimSpeed;
              } 
              }
		else
		{
		animation.CrossFade ("IDLE");
		}
 	   }
 	   }
 	   

             public IEnumerator Lose()
            {
               yield return new WaitForSeconds(3);

              LoseObject.SetActiveRecursively(true);
              if( SoundOk == false)   
              {
              SoundOk = true;
              audio.PlayOneShot (BoSound);
              }
 	   }      

      public void OnGUI ()
    {
        //matrixを更新
        GUIUtility.ScaleAroundPivot (scale, Vector2.zero);
        
     // The enter button needs InOk from Open's trigger. Outt, which CanOut clears two seconds
     // after an exit, blocks re-entry until then.
     if (InOk == true && OutOk == false && Outt == false && Win == false && Hbar.TimeOver == false && Crack.CrackOver == false )
        {
        GUI.skin = StartSkin;
      // ここから下に描く
      if(GUI.Button(new Rect( Button1Pos.x - Button1Size.x / 2,
                                  Button1Pos.y - Button1Size.y / 2,
                                  Button1Size.x,
                                  Button1Size.y),""))
        {
        // With the default Button1Pos and Button1Size the rect is (0.25, 0.25, 0.5, 0.5) in design
        // units. The press unlocks the door, hands OpenD to Open to play its animation, triggers
        // the In clip and switches to the driving objects. EnableExit reveals the exit button two
        // seconds later.
        DoorUnlocked = true;
		OpenD = true;
		InOk = false;
		InAn = true;
		GetCar = true;
		OutOk = true;
		Outt = true;
		StartCoroutine(EnableExit());
      }
  }
        
    // The exit button shows only after EnableExit has set ExitOk. Its press clears the car flags
    // and sets OutAn so Update plays Out and Open reopens the door. It also clears DoorUnlocked,
    // so Open turns its collider back on.
    if (OutOk == true && ExitOk == true && Win == false && Hbar.TimeOver == false && Crack.CrackOver == false)
        {
        	GUI.skin = StartSkin2;
      if(GUI.Button(new Rect( Button1Pos.x - Button1Size.x / 2,
                                  Button1Pos.y - Button1Size.y / 2,
                                  Button1Size.x,
                                  Button1Size.y),""))
        {
        		DoorUnlocked = false;
                InOk = false;
            OutOk = false;
            GetCar = false;
            GetCarOk = false;
            OutAn = true;
            OpenD  = false;
            ExitOk = false;
            StartCoroutine(CanOut());

      }
        


     }
 
    }
        
        
        
        /// <summary>
        /// Fires two seconds after the first win frame and changes only the y coordinate, keeping x
        /// and z.
        /// </summary>
        public IEnumerator WinGo()
       {
       yield return new WaitForSeconds(2);
       
		Vector3 a = transform.position;
        a.y = 0.1f;
	    transform.position = a;
		}
		
		public IEnumerator CanOut()
       {
       yield return new WaitForSeconds(2);
       Outt = false;
		}
		
		public IEnumerator OutCar()
       {
       yield return new WaitForSeconds(2);
       OutAn= false;
       Open.OutS = false;
		}
        
       public IEnumerator EnableExit()
       {
       yield return new WaitForSeconds(2);
       ExitOk= true;
		}
    
    
        /// <summary>
        /// Maps level n from 1 to 39 to LoadStage's flag for level n+1, e.g. level 5 sets level6go.
        /// Any other level value sets nothing.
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
}
