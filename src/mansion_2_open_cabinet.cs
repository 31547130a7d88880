using System;
using UnityEngine;

	
[Serializable]
public class mansion_2_open_cabinet : TriggerSwitchUse
{
	public GameObject knifeItemLink;
	
	// Abstract. 
	// This gets called when the ghost selects the switch
	// It gets called when WE press the switch
	// IT IS NOT CALLED WHEN WE READ A SAVED ACTION. We need dispatchEvent and DataToStringformat for this
	public override void SwitchUp(bool forced)
	{
		// 1.
		TriggerSwitch triggSwitch = GetComponent<TriggerSwitch>();
		
		// 2. Make an switch item from the table appear if he gets it I have to use a saved_data because its a irregular action
		knifeItemLink.SetActive(true);
		
		// 3. A ghost in the switch is put out first: an inactive switch no longer lets her leave.
		if( triggSwitch.isPossessed ) {
			triggSwitch.leavePossessedItem(false);
			Player.disableInputAndCollision(false);
		}
		triggSwitch.isActive = false;
	}
	
	
}
