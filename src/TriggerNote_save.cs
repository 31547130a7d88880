using System;
using UnityEngine;

/// <summary>
/// Save data for a note; any stored state means it was already read.
/// </summary>
[Serializable]
public class TriggerNote_save : SavedData
{
	//------------	
	//* catch event, dispatch in parent and save
	//------------	
	public override void dispatchEvent (string evt){
		base.dispatchEvent(evt);
		
		// Only "done" marks the note as read; other events only go to the base.
		if (evt=="done")
			stringToSave = "y";			
	}	
	
	//------------	
	//* create state, set flags
	//------------
	public override void loadMyState (string[] arr){
		
		// The array contents are not checked; loading any state deactivates the trigger and hides
		// the note.
		TriggerNote myTrigger = this.GetComponent<TriggerNote>();
		myTrigger.isActive=false;
		
		transform.parent.gameObject.SetActive(false);//destroy parent gameObject, because already saved
	}	
}
