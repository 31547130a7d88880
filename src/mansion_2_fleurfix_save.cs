/*
 * Saves and restores the solved switch puzzle. dispatchEvent records "done", and loading a saved
 * state opens the door and deactivates both switches, which is the same routine the live trigger
 * calls.
 */
using System;
using UnityEngine;

	
[Serializable]
public class mansion_2_fleurfix_save : SavedData
{
	public mansion_2_fleurfix mySwitch; // Trigger in the level
	public TriggerFloorSwitch floorSwitch;
	public TriggerDoor doorSwitch;
	
	public override void dispatchEvent(string evt)
	{
		base.dispatchEvent(evt);
		stringToSave = "done";
	}

	/// <summary>
	/// The contents of arr are not read, so any call opens the door.
	/// </summary>
	public override void loadMyState( String[] arr )
	{
		Debug.Log(":TRIGGER Fleur Switch Fix. Open!");
		
		openDoorAndDeactivateSwitch();
	}
	
	// This is because the triggerfloor needs to be loaded before OpendoorAndDeactivateSwitch
	public virtual void openDoorAndDeactivateSwitch()
	{		
		Debug.Log(":TRIGGER Fleur Switch Fix. OPENED!!");

		mySwitch.isActive = false;
		floorSwitch.isActive = false;
		
		doorSwitch.openDoor(true);
		doorSwitch.isActive = false;
		doorSwitch.loadedFromSavedState = true;
		doorSwitch.doorManipilatedViaSave = true;
	}
}
