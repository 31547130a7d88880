/// <summary>
/// The game's Steam achievements; SteamManager.UnlockAchievement takes their names.
/// </summary>
public class SteamStatsAndAchievements
{
    /// <summary>
    /// Values run from 0 to 13 in declaration order, so inserting or reordering entries renumbers
    /// any that code stores or compares as numbers; only the names stay fixed.
    /// </summary>
    public enum Achievement_ID
    {
        ACH_KILL_1_ENEMY,
        ACH_NONREALITY,
        AC_DARBYGONE,
        ACHIEVEMENT_6,
        ACHIEVEMENT_9,
        ACHIEVEMENT_10,
        ACHIEVEMENT_11,
        ACHIEVEMENT_15,
        ACHIEVEMENT_27,
        ONE_IN_OVER_4_BILLION,
        THE_BROKEN_BRIDGE,
        THE_NEW_NEPHRIS,
        THE_SECOND_MEMBER_OF_SONG_QUARTET,
        THE_STRONGEST_LITTLE_MAN,
    }
}
