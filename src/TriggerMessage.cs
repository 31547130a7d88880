using System;
using UnityEngine;

/// <summary>
/// Message trigger that shows a fixed line on interaction, plays an optional sound and runs an
/// optional action.
/// </summary>
[Serializable]
public class TriggerMessage : TriggerBasic
{

	public string myMsg="ppress s to open the door";	
	public string triggerMessage="tthis door is closed";		//show this message, when button is pressed
	
	public bool differentOnPC = false;						//if true, msg will be visualised different on PC dudrom Mobile (uses "_PC" extension for translations if ACTIVE PLATFORM = PC)
	
	public AudioClip soundToPlay;							//plays this sound, when player interacts with message
	
	public enum buttonActivatesTrigger {O,U,Y,NA};			//control scheme (on PC no setting is equal to N/A)
	public buttonActivatesTrigger activeButton = buttonActivatesTrigger.O;
	
	
	public WW_Game_Action actionAFterInspect;				//larger actions, that can be read from EasyInspector system	
	
	//------------------
	// INIT
	//------------------
	public override void Start() {	
		
		// The "_PC" suffix must be added before formatting, so the PC key is what gets looked up
		// for the prompt.
		if(differentOnPC && HandlePlayerInput.ACTIVE_PLATFORM == HandlePlayerInput.PLATFORM_PC)
			myMsg += "_PC";
		
		// The prompt is built from the enum name, so the button shown always matches activeButton
		// even before myButton is set below.
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors(myMsg, activeButton.ToString() );//create myButtonMsg	
		
		if (activeButton == buttonActivatesTrigger.O) { myButton = HandlePlayerInput.KEY_O; }
		else if (activeButton == buttonActivatesTrigger.U) { myButton = HandlePlayerInput.KEY_U; }
		else if (activeButton == buttonActivatesTrigger.Y) { myButton = HandlePlayerInput.KEY_Y; }
		else if (activeButton == buttonActivatesTrigger.NA) { myButton = HandlePlayerInput.KEY_TRIGGER_NA; }
		else Debug.LogWarning ("Uknown message control/button:" + activeButton);
		
		// The message is formatted once at start; later changes to triggerMessage are not
		// reformatted.
		triggerMessage = ScreenMessages.getFormatedMessageWithColors(triggerMessage, activeButton.ToString() );//create triggerMessage
	}
	
	//------------------
	// dispatched by HandlePlayerInput, onInteraction!
	//------------------
	public override void activateTrigger (){
		base.activateTrigger();
		
		ScreenMessages.showShortMessage(triggerMessage);
		
		// Without a clip nothing plays; the component's AudioSource is reused, so its previous
		// clip is replaced.
		if (soundToPlay)	{
			this.audio.clip = soundToPlay; //play sound
			this.audio.Play();
		}
		
		if(actionAFterInspect) actionAFterInspect.perform();		//larger actions, that can be read from EasyInspector system
	}
	 
}
