/*
 * Saves the switch as up or down. On load, it replays that word through the switch's forced up or
 * down calls.
 */
using UnityEngine;

[System.Serializable]
public class TriggerSwitchUse_save : SavedData {
	
	public override void saveState() {
		bool switchState = GetComponent<TriggerSwitch>().switchState;
		
		// switchState is a bool, so one of these branches always sets the saved text.
		if ( switchState == true )
			stringToSave = "up";
		else if ( switchState == false )
			stringToSave = "down";
		
		base.saveState();
	}
	
	
	public override void loadMyState( string[] arr ) {
		TriggerSwitch trigger = GetComponent<TriggerSwitch>();
		trigger.loadedFromSavedState = true;//mark the loading just happened
		
		// Any other saved word leaves the switch unchanged and logs an error naming the parent
		// object.
		if ( arr[0] == "up" )
			trigger.TriggerSwitchUp( true ); //by save
		else if ( arr[0] == "down" )
			trigger.TriggerSwitchDown( true ); //by save ->
		else
			Debug.LogError( "Unknown TriggerSwitch_save event dispacthed/loaded ->" + transform.gameObject.transform.parent.gameObject.name );
	}
}
