using System;
using UnityEngine;

/*
 * Scared makes Elena leave an active enemy (since Elena can now be targeted by the possessed object)
 */
[Serializable]
public class mansion_2_setScaredOrNormal : WW_Game_Action
{
	public bool makeElenaNormal;
	public bool makeElenaScared;
	public bool awardAch;

	public override void perform()
	{
		// Normal is checked first; when both flags are set, scared is ignored.
		if( makeElenaNormal )
		{
			// Make her Normal
			Player.isScared = false;
			
			// Same goes with the ach.
			if(awardAch && Inventory.getInvItem(ItemPickup.itemType.WORTHAMNOTE.ToString(), true ))
				SteamManager.UnlockAchievement( SteamStatsAndAchievements.Achievement_ID.THE_BROKEN_BRIDGE.ToString() ); // 5
		}
		else if( makeElenaScared )
		{
			Player.isScared = true;
		}
	}
}
