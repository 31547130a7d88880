/*
 * Performing this action unlocks the selected achievement through SteamManager, using the enum
 * member's name as the id.
 */
using UnityEngine;

public class achievementGameAction : WW_Game_Action {
	public SteamStatsAndAchievements.Achievement_ID ach = SteamStatsAndAchievements.Achievement_ID.ACH_KILL_1_ENEMY;
	public override void perform() {
		SteamManager.UnlockAchievement(ach.ToString());
	}
}
