using System;
using UnityEngine;

/// <summary>
/// Shown when the player tries to change form inside a zone that blocks the ghost form; the
/// change-form key is mapped to it.
/// </summary>
[Serializable]
public class TriggerNoGhostForm : TriggerBasic
{
	public string triggerMessage="tthis door is closed";		//show this message, when button is pressed
	public AudioClip soundToPlay;							//plays this sound, when player interacts with message
	//------------------
	// INIT
	//------------------
	public override void Start() {
		triggerMessage = ScreenMessages.getFormatedMessageWithColors(triggerMessage);
		
		myButton = HandlePlayerInput.KEY_CHANGEFORM;
	}

	//------------------
	// dispatched by HandlePlayerInput, onInteraction!
	//------------------
	public override void activateTrigger (){
		
		// Clearing the pressed key consumes the change-form press, so other listeners do not act
		// on it in the same frame.
		HandlePlayerInput.CURRENT_BUTTON_DOWN = string.Empty;
		
		ScreenMessages.showShortMessage(triggerMessage);
		
		if (soundToPlay)	{
			this.audio.clip = soundToPlay; //play sound
			this.audio.Play();
		}
	}
}
