/*
 * Opens a door on the use key and also lets other code open or close it. Opening switches the
 * sprite to its _open variant, deactivates the first referenced object, marks the trigger inactive
 * and runs an optional follow-up action. Closing reverses the sprite and object state. Start sets
 * the initial state from startAsOpen unless a save already placed the door. The forced overloads
 * skip the sounds.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerDoor : TriggerBasic {
	
	public tk2dSprite doorSprite;
	public AudioClip doorOpenAudio ;
	public AudioClip doorCloseAudio;
	public bool doorOpened ;
	[HideInInspector]
	public bool doorManipilatedViaSave ;
	public bool startAsOpen ;
	public TriggerDoorUse actionAfterOpen ;
	public string myButtonText ;

	[HideInInspector]
	public char doorSpriteID;
	
	
	public TriggerDoor ()
    {
		myButtonText = "TRIGGER_DOOR_ACTION_OPEN";
		}
	// Use this for initialization
	public override void  Start ()
	{
		myButton = HandlePlayerInput.KEY_O ;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors(myButtonText, myButton);
		// A door placed by a save keeps its state. The flag is cleared, so it affects only this
		// Start.
		if(!doorManipilatedViaSave && !loadedFromSavedState )
			if( startAsOpen ) openDoor(true);
				else closeDoor(true);
		else doorManipilatedViaSave = false ;
	}
	
	public override void  activateTrigger ()
	{
		Debug.Log(":TRIGGERS Activating TriggerDoor .... {"+ObjParentAndName+"}");
		base.activateTrigger();
		openDoor();
	}
	
	public virtual void openDoor ()
	{		
		openDoor(false);
	}
	
	public virtual void  openDoor (bool forced)
	{
		// Repeated opens return early, so the sound and actionAfterOpen run once per
		// close-and-open cycle.
		if ( doorOpened ) return; // door is already open
		doorOpened = true;
		Debug.Log(":TRIGGERS Opening door ["+forced+"]{"+ObjParentAndName+"}" );
		
		// doorSpriteID takes the first character of the current sprite name, so a current sprite
		// named A_closed switches to A_open.
		if ( loadDoorSprite() )
			doorSprite.SetSprite( doorSpriteID+"_open" );
		
		base.activateTrigger();
		
		// disable collider 
		if(references.Length>0)references[0].SetActive( false );
		isActive = false;
		
		deactivateTrigger() ;
		
		// Forced opens, such as the one from Start, play no sound.
		if( ! forced && doorOpenAudio ){
		audioSourceLink.clip = doorOpenAudio ;
		audioSourceLink.Play();
		}
		
		if(actionAfterOpen)
			actionAfterOpen.useDoor();
	}
	
	// close door
	public virtual void closeDoor ()
	{
		closeDoor(false);
		}
	public virtual void closeDoor (bool  forced)
	{
		
		if ( ! doorOpened ) return; // door is already closed
		Debug.Log(":TRIGGERS door closing..." +forced + ">"+doorOpened+" {"+ObjParentAndName+"}" );
		doorOpened = false;
		
		if ( loadDoorSprite() )
			doorSprite.SetSprite( doorSpriteID+"_closed" );
		
		// Closing reactivates references[0] and the trigger, so the door can be opened again.
		if(references.Length>0)references[0].SetActive( true );
		isActive = true;
		
		if( ! forced && doorCloseAudio ){
			audioSourceLink.clip = doorCloseAudio ;
			audioSourceLink.Play();
		}
		
		}
	
	public virtual bool loadDoorSprite (){
		if ( doorSprite ) {
			
			if (doorSpriteID.ToString().Length > 0)
				doorSpriteID = doorSprite.GetCurrentSpriteDef().name[0];
			
			if ( doorSpriteID.ToString().Length > 0) return true;
			
		}
		return false;
	}
	
	public override bool triggerEnter ()
	{
		base.triggerEnter();
		
		VirtualController onScreenControls= (VirtualController) HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController));
		onScreenControls.InspectButton.SwitchToUseButton();
		
		return false ;
		}
	}
