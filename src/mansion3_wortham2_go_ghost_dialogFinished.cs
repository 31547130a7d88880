using System;
using UnityEngine;

/*	
	LEVEL 3 : CHAPTER 3
		This is specific for Play Area 1 on Chapter 3 otherwise dialogs would be too sonsiguous
*/

[Serializable]
public class mansion3_wortham2_go_ghost_dialogFinished : TriggerDialogFinished
{
	// 1. To make it only trigger once
	bool turnOn = false;
	
	// 2. Link
	public TriggerBasic messageTrigger;
	
	public override void dialogFinished()
	{
		// 1. 
		turnOn = true;
		
		// Form change is opened only so the player can use it once; it is closed again after the
		// press.
		Player.canSwitchForm = true;
		// Make him unable to move until player changes form
		Player.inputDisabled = true;
		
		ScreenMessages.showInstruction( messageTrigger, true );
	}
	
	public override void Update()
	{
		if(turnOn )
		{
			if( HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_U ||
				HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_CHANGEFORM )
			{
				Debug.Log(":GAME " + HandlePlayerInput.KEY_U +", "+ HandlePlayerInput.CURRENT_BUTTON_DOWN);
				turnOn = false;
				Player.disableInputAndCollision(false);
				ScreenMessages.showInstruction( messageTrigger, false );
				
				// cancel any inputs forces from "Pressed Up"
				HandlePlayerInput.cancelForces();
				// Fakes a change form press and runs Player.Update directly so the switch happens
				// this frame, then clears the button.
				HandlePlayerInput.CURRENT_BUTTON_DOWN = HandlePlayerInput.KEY_CHANGEFORM;
				Player.activeFormObject.GetComponent<Player>().Update();
				HandlePlayerInput.CURRENT_BUTTON_DOWN = string.Empty;

				Player.canSwitchForm = false;
			}
		}
	}
}
