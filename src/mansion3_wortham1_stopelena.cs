using System;
using System.Collections.Generic;
using UnityEngine;

/*
	LEVEL 3 : CHAPTER 3
*/
[Serializable]
public class mansion3_wortham1_stopelena : TriggerBasic
{
	// link
	public TriggerDialog john_dialog1;
	
	public override bool triggerEnter()
	{
		// Runs once; triggerEntered is never reset here, so later entries do nothing.
		if( !triggerEntered )
		{
			triggerEntered = true;
			isActive = false;
			Player.canSwitchForm = false;
			// Locks form change and leaving possession until the dialog runs.
			Player.canLeavePossessedImmediately = false;
			Debug.Log(":TRIGGERS (+)triggerEnter" + " (" + this.GetType().ToString() +")" );
			
			activateTrigger();
			return true;
		}
		return false;
	}
	

	// You need this because StartCoroutine has to be called from a MOnoBehaviour and we dont have access to it
	public override void activateTrigger()
	{	
		Player.disableInputAndCollision(true);
		Player.changeAnimation("Idle");
		
		StartCoroutine( showJohnDialog() );
	}
	
	public virtual System.Collections.IEnumerator showJohnDialog()
	{
		// One second of idle before the dialog opens.
		yield return new WaitForSeconds(1);
		john_dialog1.activateTrigger();
	}

}
