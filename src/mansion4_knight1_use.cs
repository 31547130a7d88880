using System;

[Serializable]
public class mansion4_knight1_use : WW_Game_Action
{
    public TriggerDoor doorToOpen;

    public bool unlockAchievement;

    /// <summary>
    /// The achievement comes first, so it is unlocked even if opening the door fails.
    /// </summary>
    public override void perform()
    {
        if (unlockAchievement) SteamManager.UnlockAchievement(SteamStatsAndAchievements.Achievement_ID.ACHIEVEMENT_11.ToString());
        doorToOpen.openDoor();
    }
}
