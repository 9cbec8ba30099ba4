/*
 * Rolls the rigidbody by device tilt once the round starts, and ends the round by trigger: Goal
 * sets Ball.Win and Bomb sets Ball.LoseG.
 */
using System;
using UnityEngine;
[System.Serializable]
public class Move : MonoBehaviour {
	
    public float speed = 10.0f;
    public float speeds = 10.0f;
    public float smooth = 2.0f;
    public bool WinOk = false;
    public bool LoseOk = false;
    public Transform GoalT;
    public AudioClip CoSound;
    public AudioClip BowSound;
	
	public GameObject BombOb;
    
	public void Start () {
	
	}
  

public void FixedUpdate()
{
if( Hbar.TimeOver == true )
        transform.eulerAngles = new Vector3(340, 180 ,0);
if ( GameStart.StartCanGo2 == true )
{
Vector3 gv= Vector3.zero;
       // Tilt Y drives the world X force and tilt X plus 0.3 drives Z. For example, acceleration
       // (0.5, -0.6) gives (0.8, 0.6), whose length is 1 so it is not normalised. With a 0.02 step
       // and speed 10 the force is (0.12, 0, 0.16).
       gv.y = -Input.acceleration.y;
       gv.x = Input.acceleration.x + 0.3f;
       if (gv.sqrMagnitude > 1)
               gv.Normalize();
       gv *= Time.deltaTime;
       rigidbody.AddForce( gv.y * speed, 0 , gv.x * speed);
       
     // Making the body kinematic after any outcome stops all further rolling.
     if (Ball.Win == true || Ball.LoseG == true || Hbar.TimeOver ==true)
     rigidbody.isKinematic = true;
              }
}
    public void OnTriggerEnter( Collider c) {
         if( c.gameObject.tag == "Goal" )
 		if ( WinOk == false)
        {
            transform.position = GoalT.transform.position;
            transform.eulerAngles = new Vector3(340, 180 ,0);
            Ball.Win = true;
            WinOk = true;
            print("Win");
            }
		if( c.gameObject.tag == "Key"  )
        audio.PlayOneShot (CoSound);
		
		
		
		if (c.gameObject.tag == "Bomb"  )
		if ( LoseOk == false )
		{audio.PlayOneShot (BowSound);
		LoseOk = true;
		Ball.LoseG = true;
		BombOb.SetActiveRecursively(true);
		transform.eulerAngles = new Vector3(340, 180 ,0);
		}
		
    		
		
		}
    
}
