using UnityEngine;

[System.Serializable]
public class TriggerWIndow_save : SavedData {
	
	/// <summary>
	/// The base dispatchEvent is not called here.
	/// </summary>
	public override void dispatchEvent( string evt ) {
		if ( evt == "open" )
			stringToSave = "open";
		else if ( evt == "close" )
			stringToSave = "close";
		else
			Debug.LogWarning( "TriggerWIndow_save; Unknown save request!" + evt );
	}
	
	/// <summary>
	/// activateTrigger toggles, so a forced call is made only when the saved state differs from the
	/// window's starting one.
	/// </summary>
	public override void loadMyState( string[] arr ) {
		TriggerWindow trigger = GetComponent<TriggerWindow>();
		
		if ( (arr[0] == "open") != trigger.isOpen )
			trigger.activateTrigger( true ); //by save
	}
}
