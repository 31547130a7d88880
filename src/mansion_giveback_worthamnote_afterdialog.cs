using System;
using UnityEngine;

/*
 * This makes Elena give back the Worthams Note AFTER the dialog has happend
 */

[Serializable]
public class mansion_giveback_worthamnote_afterdialog : TriggerDialogFinished
{
	
	// Make up our own dialogFinished(). So I dont need extra things other clases
	public override void dialogFinished()
	{
		// The note comes back only after the dialog ends, and input returns at the same time.
		Inventory.addInvItem(ItemPickup.itemType.WORTHAMNOTE.ToString());
		Player.disableInputAndCollision(false);
	}
}
