/*
 * On exit the message deactivates itself, then runs the base exit.
 */
using UnityEngine;

public class dream_move_elena_msg : TriggerMessage {

	public override bool triggerExit () {
		isActive = false;
		return base.triggerExit();
	}

}
