/*
 * A trigger with no button that acts on entry. When the base accepts the entry, it deactivates
 * itself, marks its saved state done, hides its instruction and opens the door through the save
 * component.
 */
using System;
using UnityEngine;

/*
	LEVEL 3 : CHAPTER 2
*/
[Serializable]
public class mansion_2_fleurfix : TriggerBasic
{
	
	public override void Start()
	{
		myButtonMsg = string.Empty;
		myButton    = HandlePlayerInput.KEY_TRIGGER_NA;
	}

	public override bool triggerEnter()
	{
		if( base.triggerEnter() )
		{
			Debug.Log( ":TRIGGERS Fleur Switch activate!" );
			isActive = false;
			GetComponent<SavedData>().dispatchEvent("done");
			ScreenMessages.showInstruction( this, false );
			GetComponent<mansion_2_fleurfix_save>().openDoorAndDeactivateSwitch();
			
			return true;
		}
		return false;
	}
	
}
