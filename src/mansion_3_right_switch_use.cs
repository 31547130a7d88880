using System;
using System.Collections.Generic;
using UnityEngine;

/*
	LEVEL 2 : CHAPTER 3
*/
[Serializable]
public class mansion_3_right_switch_use : TriggerSwitchUse
{
	// Link
	public TriggerDoor door;
	
	// Abstract. 
	// This gets called when the ghost selects the switch
	// It gets called when WE press the switch
	// It is also called, forced, when a saved switch is read back.
	public override void SwitchUp(bool forced)
	{
		// 1.
		TriggerSwitch triggSwitch = GetComponent<TriggerSwitch>();
		
		// L3. Set door to use openDoor
		door.needItemToActivate = false;
		
		// 3.
		door.openDoor(forced);
		
		// 5
		StartCoroutine( waitThenLeave(triggSwitch) );
	}

	public virtual System.Collections.IEnumerator waitThenLeave(TriggerSwitch swtch)
	{
		// Waits 0.8 s, a bit less than the one second lightning.
		yield return new WaitForSeconds(0.8f); // wait slightly faster than the lightining speed (1sec)
		// A switch restored from a save holds no ghost to put out.
		if (swtch.isPossessed)
			swtch.leavePossessedItem(false);
		Player.disableInputAndCollision(false);
		
		// 6
		swtch.isActive = false;
		swtch.possessable = false;
		// Marked as loaded from save before Start runs again, so Start treats the switch as
		// already used.
		swtch.loadedFromSavedState = true;

		// Runs Start again so the switch applies the inactive state.
		swtch.Start();
	}


}
