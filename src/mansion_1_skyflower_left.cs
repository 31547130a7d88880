/*
 * When the dialog ends, calls Player.disableInputAndCollision(true) and starts darbyScript's
 * skyflowerGone sequence.
 */
using UnityEngine;

[System.Serializable]
public class mansion_1_skyflower_left : TriggerDialogFinished {
	
	public mansion_1_darbychange darbyScript;
	
	public override void dialogFinished() {
		
		Player.disableInputAndCollision(true);
		StartCoroutine(darbyScript.skyflowerGone());
	}
}
