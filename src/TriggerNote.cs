using System;
using UnityEngine;

/// <summary>
/// A pickup for a note or diary entry, stored by note_ID and removed after reading.
/// </summary>
[Serializable]
public class TriggerNote : TriggerBasic
{
	public bool spatiallyTriggered=false;
	
	public bool thisIsDiaryEntry = false;
	public bool thisIsNoteEntry = false;
	public int note_ID;
	
	[HideInInspector]
	public bool isReadingNote = false;
	
	public GameObject linkToNewEntryPrefab;

	//------------------
	// INIT
	//------------------
	public override void Start() {		
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_NOTE_OPEN", myButton);
	}
		
	//------------------ 	
	//-- MY UPDATE! this is custom update dispatched by teh player, that came into contact with the trigger
	//--      player.triggerIMContact.Purge(); ... from HandlePlayerInput
	//-- //
	//-- also declared in a parent class - same as that
	//-- it's here to declare - "ONLY WHILE THE MESSAGE IS DISPLAYED -> allows the player to interact with it"
	//------------------ 
	public override void Update() {
		//activate trigger only while displaying it (id est the player has touched it)
		if (isReadingNote)
			if (HandlePlayerInput.CURRENT_BUTTON_DOWN == myButton){
				// Only runs while isReadingNote is set, so a press away from the note does
				// nothing.
				activateTrigger();
			}
	}
	
	
	//---------------------
	// when active, read note
	//---------------------
	public override void activateTrigger (){
		
		// The entry box is spawned before the type check; without GameData.Current it keeps its
		// default type and nothing is saved.
		GameObject newEntryBox = Instantiate(linkToNewEntryPrefab, new Vector3(1,1,1), Quaternion.identity) as GameObject;
		
		//FIND IF THIS IS A NOTE OR A DIARY ENTRY
		if(GameData.Current)
			if(thisIsDiaryEntry)
			{
				// If both flags are set, the diary takes priority.
				newEntryBox.GetComponent<NewEntryBox>().typeOfEntry = NewEntryBox.ENTRY_DIARY;
				GameData.Current.SaveDiary(note_ID);
			}
			else if(thisIsNoteEntry)
			{
				newEntryBox.GetComponent<NewEntryBox>().typeOfEntry = NewEntryBox.ENTRY_NOTE;
				GameData.Current.SaveNote(note_ID);
			}
			else Debug.LogError("Please specify is this a NOTE or a DIARY entry!");
		//-----------------
		//-----------------
		
		//-----
		SavedData mySaveData = this.GetComponent<SavedData>();
		// The "done" event sets the saved state to "y", which makes the note stay hidden on load.
		mySaveData.dispatchEvent("done");
		this.GetComponent<TriggerNote_save>().saveState();
		//-----
		
		
		destroy();//destroy this trigger - it's no longer needed..

		transform.parent.gameObject.SetActive(false);//destroy parent gameObject, because already saved
	}


	//---------------------
	// only in sensitive area - show next message
	//---------------------
	public override bool triggerEnter(){
		// A spatially triggered note opens as soon as the player enters, with no button press.
		if (base.triggerEnter()){
			(HandlePlayerInput.Current.VirtualController.GetComponent<VirtualController>()).InspectButton.SwitchToUseButton();

			if (spatiallyTriggered) activateTrigger();
			return true;
		}
		return false;
	}
	
}
