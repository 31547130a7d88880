/*
 * Picks a random dialog ID for the attached TriggerDialog on Awake and again after each dialog
 * finishes.
 */
using UnityEngine;

public class ch2_hubert_random_dialog : TriggerDialogFinished {

	
	public string baseID;
	public int maxDialogs;
	
	   

	
	public override void Awake () {
		getRandDialog();
	}
	
	public virtual void getRandDialog(){
		TriggerDialog td = (TriggerDialog)GetComponent("TriggerDialog");

		// With ints the upper bound is excluded, so maxDialogs 3 gives 1, 2 or 3, for example
		// baseID plus "2".
		int rand = Random.Range(1,maxDialogs+1);
		td.dialogID = baseID + "" + rand;
	}
	
	public override void dialogFinished(){
		getRandDialog();
		Player.disableInputAndCollision(false);

	}
}
