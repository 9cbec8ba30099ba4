using UnityEngine;
using System.Collections;
[System.Serializable]
public class Open : MonoBehaviour {
	public AudioClip DoorSound;
	[System.NonSerialized]

	public static bool OutS = false;
	
	public bool DoorBusy = false;
	
 	public void Start () 
	{
		OutS = false;
	}
	
	public void Update () 
	{
		// DoorBusy latches; the collider goes off two seconds after unlocking, unless locked again
		// by then, and back on at once when locked again.
		if ( An.DoorUnlocked == true && DoorBusy == false)
		{
		DoorBusy = true;
		StartCoroutine(DisableColliderDelayed());
		}
		
		if (An.DoorUnlocked == false && DoorBusy == true)
		{
		collider.enabled = true;
			DoorBusy = false;
		}
	}

	/// <summary>
	/// InOk is set on every physics step the player stays inside and cleared on exit.
	/// </summary>
	public void OnTriggerStay(Collider c) {
		if(c.tag=="Player" ) {
			
			An.InOk = true;
			print("OK");
			
			// OpenD is consumed here, so each button press opens the door once; three seconds
			// later the car swaps, unless locked again by then.
			if ( An.OpenD == true && An.OutAn == false)
			{
				print("OOOOOOOOOOOOOOOOOOO");
				this.animation.Play("Open");
				An.OpenD = false;
				audio.PlayOneShot (DoorSound);
				StartCoroutine(WaitCar());
				
			}
			
			// Runs on every step during get-out; OutS limits the door sound to once until
			// An.OutCar clears it.
			if ( An.OutAn == true )
			{
				
				this.animation.Play("Open");
				SendMessageUpwards("ApplyDamage",false);
				if ( OutS == false )
				{
					audio.PlayOneShot (DoorSound);
					OutS = true;
				}
				
			}
			
		}
		
	}
	
	public void OnTriggerExit(Collider c) {
		if(c.tag=="Player" ) {
			
			An.InOk = false;
		}
		
	}
	
	
	
	public  IEnumerator WaitCar()
       {
       yield return new WaitForSeconds(3);
       if ( An.DoorUnlocked == true )
      SendMessageUpwards("ApplyDamage",true);
		}
		
		public IEnumerator DisableColliderDelayed()
       {
       yield return new WaitForSeconds(2);
       	if ( An.DoorUnlocked == true )
       	collider.enabled = false;
	   }
	
}
