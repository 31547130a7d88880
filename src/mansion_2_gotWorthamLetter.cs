using System;
using UnityEngine;

/*
	LEVEL 3 : CHAPTER 2
*/
[Serializable]
public class mansion_2_gotWorthamLetter : TriggerBasic
{
	// Link
	public TriggerChangeScene respawnDoorAfterDeath;
	public GameObject creatureObj;
	public creatureX_man3_rp1_arrive holeRallyPoint;
	
	// local
	private bool usedOnce;

	public override void Start()
	{
		myButton    = HandlePlayerInput.KEY_TRIGGER_NA;
		myButtonMsg = string.Empty;
	}

	// The check runs on entering: the trigger has no button.
	public override bool triggerEnter()
	{
		if( !base.triggerEnter() )
			return false;
		activateTrigger();
		return true;
	}

	public override bool triggerExit()
	{
		// Leaving the area resets usedOnce, so the letter check can run again on the next entry.
		usedOnce = false;
		triggerEntered = false;
		return true;
	}


	public override void activateTrigger()
	{
		if( usedOnce )
			return;
		usedOnce = true;

		// The second argument true is passed to getInvItem; without the note the trigger stays
		// armed until exit.
		if( !Inventory.getInvItem(ItemPickup.itemType.WORTHAMNOTE.ToString(), true) )
			return;

		Debug.Log(":TRIGGERS Got wortham's letter, free the creature.");
		
		// 2.0.1 Save game for easier player death
		SaveLoadObjectState.saveAllAndClean(false);
		
		// 2.1 change our saved doordata id.
		PlayerPrefs.SetInt("Player"+SavedSettings.PlayerId+"_DoorId", respawnDoorAfterDeath.myDoorId );
		
		// 2.2 Turn on his new spawn spot
		holeRallyPoint.canLeaveHole = true;
		
		// 2.3 Set creature at home
		Vector3 pos = creatureObj.transform.position;
		// Only x changes; y and z of the creature stay as they are.
		pos.x = new Vector3(15.0091f, 11.48954f, -1.7f).x;
		creatureObj.transform.position = pos;
		
		
		// Disabling the object makes the release happen only once.
		this.gameObject.SetActive(false);
	}
}
