/*
 * Once the dialog ends, form switching is enabled and input frozen behind an instruction; Update
 * then waits for the U or change-form key to restore input and hide it.
 */
using System;
using UnityEngine;

[Serializable]
public class Ch1_scr1_flyingHawk1 : TriggerDialogFinished
{
	bool turnOn;
	public TriggerBasic messageTrigger;
	public Ch1_scr1_flyingHawk1()
	{
	}

	public override void dialogFinished ()
	{
		turnOn = true;
		Player.canSwitchForm = true;
		Player.inputDisabled = true;
		ScreenMessages.showInstruction (messageTrigger, true);
	}

	/*
	 *
	 *
	* THIS FUNCTION UPDATES EVERY FRAME
	*
	*/
	public override void  Update ()
	{
		if (turnOn) {
			if (HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_U || HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_CHANGEFORM) {
				turnOn = false;
				Player.inputDisabled = false;
				ScreenMessages.showInstruction (messageTrigger, false);
				//tip: pressing the "change form" may eliminate some weired "hanging" effects
				HandlePlayerInput.cancelForces ();
				// Either key becomes a change-form press, handled this frame by calling the active
				// form's Update directly.
				HandlePlayerInput.CURRENT_BUTTON_DOWN = HandlePlayerInput.KEY_CHANGEFORM;
				Player.activeFormObject.GetComponent<Player> (). Update ();
			}
		}
	}
}
