/*
 * Records a finished shake as saved text. On load, it deactivates the shake trigger whatever was
 * saved.
 */
using UnityEngine;

[System.Serializable]
public class TriggerShakeCamera_save : SavedData {
	
	/// <summary>
	/// This override does not call base.dispatchEvent.
	/// </summary>
	public override void dispatchEvent( string evt ) {
		if ( evt == "done" )
			stringToSave = "k";
	}
	
	public override void loadMyState( string[] arr ) {
		TriggerShakeCamera trigger = GetComponent<TriggerShakeCamera>();
		trigger.isActive = false;
	}
}
