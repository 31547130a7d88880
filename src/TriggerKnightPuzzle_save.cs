/*
 * Saves the knight weapon puzzle as sprite id, weapon z rotation and active flag, joined by pipes.
 * On load, it restores the sprite and the rotation from the first two fields.
 */
using UnityEngine;

[System.Serializable]
public class TriggerKnightPuzzle_save : SavedData {
	
	public override void saveState() {
		TriggerKnightWeapon trigger = GetComponent<TriggerKnightWeapon>();
		
		int spriteId = trigger.weaponSprite.spriteId;
		
		float angle = trigger.linkToKnightPuzzle.weaponObj.transform.eulerAngles.z;
		bool activated = trigger.isActive;
		
		// Example: sprite 5, angle 90 and active true give "5|90|True".
		stringToSave = spriteId + "|";
		stringToSave += angle + "|";
		stringToSave += activated;
		
		base.saveState();
	}
	
	public override void loadMyState( string[] arr ) {
		TriggerKnightWeapon trigger = GetComponent<TriggerKnightWeapon>();
		
		trigger.weaponSprite.SetSprite( int.Parse(arr[0]) );
		float av = float.Parse(arr[1]);
		Vector3 eulerAngles = trigger.linkToKnightPuzzle.weaponObj.transform.eulerAngles;
		eulerAngles.z = av;
		trigger.linkToKnightPuzzle.weaponObj.transform.eulerAngles = eulerAngles;
		// The third saved field is written into needItemToActivate.
		trigger.needItemToActivate = System.Boolean.Parse( arr[2] );
	}
}
