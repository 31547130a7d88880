/*
 * Shows a clock face that the player sets to a goal time, then judges the result. The first use
 * press shows the four clock parts and locks movement. While the clock is open, Update turns the
 * hands from horizontal input and plays a hand sound. A second press hides the clock and reads the
 * hand angles in checkTime. A match runs clockActionCorrect after a delay, and a miss runs
 * clockActionIncorrect at once. Player.nextTriggTime throttles repeated activations.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class TriggerClock : TriggerBasic {
	
	[HideInInspector]
	public bool clockOpen ;
	[HideInInspector]
	public float turnSpeed ;
	
	public GameObject[] clockParts ;
	public int hrsGoal ;
	public int minsGoal ;
	/// <summary>
	/// Tolerance in minutes on each side of the goal, set to 5 in the constructor.
	/// </summary>
	private int mistakeOffsetMinutes ;
	
	public WW_Game_Action clockActionCorrect ;
	public WW_Game_Action clockActionIncorrect ;
	public AudioSource correctTimeAudio ;
	
	
	public TriggerClock ()
	{
		turnSpeed = 1 ;
		mistakeOffsetMinutes = 5 ;
		}
	
	// Use this for initialization
	public override void  Start ()
	{
		myButton = HandlePlayerInput.KEY_O ;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_CLOCK_USE" , myButton );
		showClock(false);
		// Goals are folded to 0-11 hours and 0-59 minutes, so hrsGoal 12 becomes 0 and minsGoal 75
		// becomes 15.
		hrsGoal %= 12 ;
		minsGoal %= 60;
	}
	
	// Update is called once per frame
	public override void  Update ()
	{
		if(clockOpen){
			if ( ( Player.key_x > 0) ) {
				// Each frame moves the minute hand 6 degrees, one minute on the dial, and the hour
				// hand 0.5 degrees, which is 30 degrees per hour divided by 60. Negative z turns
				// increase the reading in checkTime.
				clockParts[1].transform.Rotate(0,0,-0.5f);
				clockParts[2].transform.Rotate(0,0,-6);
				playHandSound();
				
			} else if( Player.key_x < 0){
				clockParts[1].transform.Rotate(0,0,0.5f);
				clockParts[2].transform.Rotate(0,0,6);
				playHandSound();
				
			} else audio.Stop() ;
			
			// The key that opened the clock also closes it and submits the time that was set.
			if(HandlePlayerInput.CURRENT_BUTTON_DOWN == myButton){
				activateTrigger();
			}
				
		}
	}
	public virtual void  playHandSound ()
	{
		if(!audio.isPlaying)
			audio.Play();
	}
	
	
	public override void  activateTrigger ()
	{
			if(Time.time >= Player.nextTriggTime){
				
				Debug.Log(":TRIGGERS Activating clock.." );
				
				// Any activation before this stamped time is ignored.
				Player.nextTriggTime = Time.time + Player.nextTriggTimePause ;
				if(clockOpen){
				// deactivateTrigger calls showClock(false), so the clock closes first, but the
				// hand rotations remain for checkTime to read.
				deactivateTrigger ();
				if ( checkTime() ) {
					if(clockActionCorrect)
						StartCoroutine( activateClock());
						
				} else {
					if(clockActionIncorrect)
						clockActionIncorrect.perform();
						
				}
					
				Player.disableInputAndCollision(false);
				
				
			}else{
				showClock(true);
				Player.disableInputAndCollision(true);
				// Clearing the pressed button stops Update from reading the opening press as a
				// closing press.
				HandlePlayerInput.CURRENT_BUTTON_DOWN = string.Empty ;
				
			}
		}
	}
	
	private void showClock (bool flag)
	{
		Debug.Log(":TRIGGERS Showing clock"+ flag );
		// The on-screen instruction switches between the use prompt when closed and the how-to
		// text when open.
		if(!flag) myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_CLOCK_USE" , myButton );
			else myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_CLOCK_HOWTOUSE" , myButton );

			ScreenMessages.showInstruction(this , flag);
			clockParts[0].renderer.enabled = flag ;
			clockParts[1].renderer.enabled = flag ;
			clockParts[2].renderer.enabled = flag ;
			clockParts[3].renderer.enabled = flag ;
			clockOpen = flag ;
		
		}
	
	public override void  deactivateTrigger ()
	{
		if(this) audio.Stop();
		showClock(false);
		base.deactivateTrigger();
	}
	
	private bool checkTime ()
	{
			// 360 minus euler z gives the angle from 12 in the forward direction. Example: a
			// minute hand at z 270 reads 90 degrees, which is 15 minutes, and an hour hand at z
			// 270 reads 90/360*12 = 3 hours.
			float crntHrs = 360-clockParts[1].transform.eulerAngles.z ;
			float crntMins = 360-clockParts[2].transform.eulerAngles.z ;
			
			float crntHrsCalc = Mathf.Floor( crntHrs/360*12 ) ;
			float crntMinsCalc = Mathf.Floor(  crntMins/360*60  ) ;
			Debug.Log( crntHrsCalc+">"+crntMinsCalc);
			
			// A hand at exactly 0 degrees reads 360, which is 60 minutes. It is counted as minute
			// 0 of the same hour.
			if (crntMinsCalc == 60) {
				Debug.Log("crntMins == 60, hour stays same, setting mins to 0");
			crntMinsCalc = 0;
			Debug.Log("New:"+crntHrsCalc+">"+crntMinsCalc);
		}
		
        // check if correct time was dialed
		DateTime correctTime = new DateTime(2012,05,05,hrsGoal,minsGoal,0) ;
		Debug.Log("-----");
		Debug.Log(correctTime.ToString("g"));
		// An hour hand at 0 degrees gives hour 12 here, while goals run from 0 to 11. The window
		// built below reconciles the two.
		DateTime crntTime = new DateTime(2012,05,05, (int) crntHrsCalc,  (int)  (crntMinsCalc% 60), 0  );
		
		    DateTime crntTimeMinus = crntTime.AddMinutes(-mistakeOffsetMinutes) ; // allow some minutes offset
		Debug.Log( crntTimeMinus.Hour+">"+crntTime.Hour);
		    // Going back past midnight lands on the previous day at hour 23, which is folded to
		    // hour 11. Example: 0:02 minus 5 gives 23:57 and becomes 11:57 of that day, still
		    // below the time that was set.
		    if(crntTimeMinus.Hour>12)
		       crntTimeMinus = new DateTime(2012,05,04  , (crntTimeMinus.Hour%12 ), crntTimeMinus.Minute ,0)   ;
		    DateTime crntTimePlus = crntTime.AddMinutes(mistakeOffsetMinutes) ; // allow some minutes offset
		    // A window that reaches 12 (an hour hand at 0 degrees reads 12) takes a goal early in the
		    // hour 0 as one after 12.
		    if(crntTimePlus.Hour>=12 && correctTime < crntTimeMinus)
		       correctTime = correctTime.AddHours(12) ;
		
		Debug.Log(crntTimeMinus.ToString("g"));
		Debug.Log(crntTimePlus.ToString("g"));
		Debug.Log("-----");
        // if its so, say it loudly
		if(correctTime > crntTimeMinus && correctTime < crntTimePlus  ){
			correctTimeAudio.Play() ;
			return true;
        }
		else return false;
		}
	
	public virtual IEnumerator activateClock ()
	{
		// The correct action runs 0.75 seconds after the check, while correctTimeAudio is playing.
		yield return new WaitForSeconds(0.75f);
		clockActionCorrect.perform();
		}

	public override bool triggerEnter ()
	{
		// The base result is ignored and false is always returned. Entering only turns the
		// on-screen inspect button into a use button.
		base.triggerEnter();
		
		VirtualController onScreenControls= (VirtualController) HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController));
		onScreenControls.InspectButton.SwitchToUseButton();
		
		return false ;
		}
	}
