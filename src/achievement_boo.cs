/*
 * When performed, this game action unlocks the Steam achievement ACHIEVEMENT_15 through
 * SteamManager.
 */
using System;

[Serializable]
public class achievement_boo : WW_Game_Action
{
    public achievement_boo()
    {
    }

    public override void perform()
    {
        SteamManager.UnlockAchievement(SteamStatsAndAchievements.Achievement_ID.ACHIEVEMENT_15.ToString());
    }
}
