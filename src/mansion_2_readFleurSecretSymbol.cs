using System;
using UnityEngine;

/*
 * this only runs when you are attacking fleur and you read the letter. (With ghost powers that is)
 */
[Serializable]
public class mansion_2_readFleurSecretSymbol : WW_Game_Action
{
	// 1.Link
	public mansion_2_fleur_behaviour fleurLink;

	
	public override void perform()
	{
		// Also unlocks form switching, so this action is the point where that power opens.
		fleurLink.haveReadMessage = true;
		
		// 99 unlock changeform power
		Player.canSwitchForm = true;
	}
}			
