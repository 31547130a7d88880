/*
 * When the dialog ends, calls Player.disableInputAndCollision(false) and then activates the
 * darbyIsGoneNote trigger.
 */
using UnityEngine;

[System.Serializable]
public class mansion_1_darby_left : TriggerDialogFinished {
	
	public TriggerNote darbyIsGoneNote;
	
	public override void dialogFinished() {
		
		Player.disableInputAndCollision(false);
		darbyIsGoneNote.activateTrigger();
		
	}
}
