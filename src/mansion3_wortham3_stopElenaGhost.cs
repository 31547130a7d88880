using System;
using System.Collections.Generic;
using UnityEngine;

/*
	LEVEL 3 : CHAPTER 3
*/
[Serializable]
public class mansion3_wortham3_stopElenaGhost : TriggerBasic
{
	// Link
	public TriggerDialog wortham_dialog1;
	
	public override bool triggerEnter()
	{
		// Same once only entry as stopelena; triggerEntered is never cleared here.
		if( !triggerEntered )
		{
			triggerEntered = true;
			isActive = false;
			Player.canSwitchForm = false;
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
	
	/// <summary>
	/// Waits one second before opening the Wortham dialog.
	/// </summary>
	public virtual System.Collections.IEnumerator showJohnDialog()
	{
		yield return new WaitForSeconds(1);
		wortham_dialog1.activateTrigger();
	}

}
