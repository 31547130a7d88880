/*
 * Runs a rotation puzzle. The first activation opens it and locks player input. While the player
 * is human, Update turns weaponObj at 24 degrees per second from key_x, and the use button closes
 * the puzzle. Closing checks the final z angle against destRotation, performs actionCorrect or
 * actionIncorrect, and restores input.
 */
using UnityEngine;

[System.Serializable]
public class TriggerKnightPuzzle : TriggerBasic
{
	public AudioSource rotatingGloveSnd;
	public GameObject weaponObj;
	public WW_Game_Action actionCorrect;
	public WW_Game_Action actionIncorrect;
	
	public int destRotation ;
	
	private int allowMistake = 5 ;
	private float rotateSpeed = 24;
	
	private bool knightPuzzleOpen = false;
	
	public TriggerMessage.buttonActivatesTrigger activeButton = TriggerMessage.buttonActivatesTrigger.O ;
	
	public override void Start ()
	{
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_KNIGHTPUZZLE_USE",activeButton.ToString());
	}
	
	public override void activateTrigger ()
	{
		 // A press that comes before Player.nextTriggTime is ignored, and each accepted press
		 // moves that time nextTriggTimePause further on.
		 if ( Time.time < Player.nextTriggTime )
		{
			return;
		}
		else
		{
			Player.nextTriggTime = Time.time + Player.nextTriggTimePause ;
		}
		
		base.activateTrigger();
		
		if (knightPuzzleOpen == true)
		{
			checkCorrectRotation();
			deactivateTrigger();
			Player.disableInputAndCollision(false);
		}
		else
		{
			activatePuzzle (true);
			Player.disableInputAndCollision(true);			
			// Clearing the pressed button stops Update from reading the press that opened the
			// puzzle as the one that closes it.
			HandlePlayerInput.CURRENT_BUTTON_DOWN = string.Empty;
		}
		
	}
	
	public virtual void activatePuzzle ( bool flag )
	{
		if (flag == true)
		{			
			myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_KNIGHTSPUZZLE_HOWTOUSE",activeButton.ToString());
		}
		else
		{			
			myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_KNIGHTPUZZLE_USE",activeButton.ToString());
		}
		ScreenMessages.showInstruction(this,flag);
		knightPuzzleOpen = flag;
	}
	
	public override void deactivateTrigger()
	{
		activatePuzzle(false);
		base.deactivateTrigger();
	}
	
	public override void Update ()
	{
		if (knightPuzzleOpen && Player.activeForm == Player.FORM_HUMAN) 
		{
			if (Player.key_x > 0)
			{
				// A positive key_x turns the weapon toward negative z, and a negative key_x turns
				// it toward positive z. With no horizontal input the turning sound stops.
				weaponObj.transform.Rotate(0,0, -rotateSpeed * Time.deltaTime);
				weaponSound();
			}
			else if (Player.key_x < 0)
			{
				weaponObj.transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
				weaponSound();
			}
			else { rotatingGloveSnd.Stop();}
			
			if (HandlePlayerInput.CURRENT_BUTTON_DOWN == myButton )
			{
				Debug.Log("CLOCKED!");		 
				rotatingGloveSnd.Stop();	
				activateTrigger();

			}
		}
	}

	public virtual void checkCorrectRotation()
	{
		if (destRotation == 0)
			destRotation = 360;

		// Window of plus or minus 5 degrees, measured round the circle: z = 358 is 2 degrees from
		// a destRotation of 360 and 4 from one of 2.
		float off = Mathf.Abs(weaponObj.transform.eulerAngles.z - destRotation) % 360;

		Debug.Log(destRotation+" off by "+off);
	
		// Example: with destRotation 90 and z at 96, off is 6, which is outside the 5-degree
		// window, so actionIncorrect runs.
		if ( (off <= allowMistake) || (off >= 360 - allowMistake) )
		{
			Debug.Log("act cor");
			if (actionCorrect)
				actionCorrect.perform();
		}
		else
		{
			Debug.Log("act incor");
			if (actionIncorrect)
				actionIncorrect.perform();
		}
	}
	
	public virtual void weaponSound()
	{
		// The sound restarts only after the previous play has finished, so holding a direction
		// does not restart it on every frame.
		if (rotatingGloveSnd.isPlaying == false)
		{
			rotatingGloveSnd.Play();
		}
	}
}
