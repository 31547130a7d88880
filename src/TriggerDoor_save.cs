/*
 * Saves the door as the word open or closed. On load, it replays that word through the door's
 * forced open or close calls.
 */
using UnityEngine;

[System.Serializable]
public class TriggerDoor_save : SavedData {
	
	public override void saveState() {
		bool doorOpened = GetComponent<TriggerDoor>().doorOpened;
		
		// doorOpened is a bool, so one of these two branches always sets the saved text.
		if ( doorOpened == true )
			stringToSave = "open";
		else if ( doorOpened == false )
			stringToSave = "closed";
		
		base.saveState();
	}
	
	
	public override void loadMyState( string[] arr ) {
		TriggerDoor trigger = GetComponent<TriggerDoor>();
		trigger.doorManipilatedViaSave = true;//mark the loading just happened
		
		// Any other saved word leaves the door unchanged and logs an error naming the parent
		// object.
		if ( arr[0] == "open" )
			trigger.openDoor( true ); //by save
		else if ( arr[0] == "closed" )
			trigger.closeDoor( true ); //by save ->
		else
			Debug.LogError( "Unknown TriggerDoor_save event dispacthed/loaded ->" + transform.gameObject.transform.parent.gameObject.name );
	}
}
