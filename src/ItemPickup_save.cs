/*
 * Records "y" when the pickup reports "done"; on load it ignores the saved values and hides the
 * item and its parent.
 */
using UnityEngine;

public class ItemPickup_save : SavedData {
	public override void dispatchEvent (string evt) {
		base.dispatchEvent(evt);
		
		if(evt == "done")
			stringToSave = "y";
	}

	public override void loadMyState (string[] arr) {
		ItemPickup ourItem = GetComponent<ItemPickup>();
		ourItem.isActive = false;
		ourItem.transform.parent.gameObject.SetActive(false);
	}
}
