/*
 * A trigger with no button prompt: while the player is inside it and pushes up with input enabled,
 * it starts the linked dialog and releases all active triggers.
 */
using System;
using UnityEngine;


[Serializable]
public class mansion_1_talkToDarbyFirst : TriggerBasic
{
	// 1. 
	public TriggerDialog linkToTriggerDialog;
						
	public override void Start()
	{
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		myButtonMsg = string.Empty;
	}
		
	public override void Update()
	{
		// Trigger only when pushing up while input is enabled
		if( triggerEntered && HandlePlayerInput.FORCE_UP_HUMAN != 0 && !Player.inputDisabled )
		{
			// 1.1
			linkToTriggerDialog.activateTrigger();
			WW_ManageTriggersEvents.releaseAllActiveTriggers();
		}
	}
	
}
