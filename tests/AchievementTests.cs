/*
 * Checks that achievements reach the Steam stats only while Steam is initialized, and reads them
 * back through SteamUserStats.GetAchievement under the enum member's name. Each test either enters
 * a level or resets the host. It then triggers an unlock in one of three ways: a game action
 * component, SteamManager.UnlockAchievement called directly, or clicks on the Steam test screen's
 * buttons. It steps frames so that Start, Update and the GUI run before it asserts.
 */
using Steamworks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AchievementTests : PlayTestBase
    {
        /// <summary>
        /// The achievement's API name is the enum member's name as text. The call's return value is
        /// ignored, so only the out flag decides the result.
        /// </summary>
        static bool Achieved(SteamStatsAndAchievements.Achievement_ID id)
        {
            SteamUserStats.GetAchievement(id.ToString(), out bool achieved);
            return achieved;
        }

        [Fact]
        public void TheSteamSceneStartsSteamThenAnActionSetsItsAchievement()
        {
            // The action is built inside the level's setup, so it exists once EnterLevel returns;
            // perform is then called by hand rather than waiting for a trigger.
            EnterLevel(() => new GameObject("Action").AddComponent<achievementGameAction>().ach = SteamStatsAndAchievements.Achievement_ID.AC_DARBYGONE);
            Find("Action").GetComponent<achievementGameAction>().perform();
            Assert.True(Achieved(SteamStatsAndAchievements.Achievement_ID.AC_DARBYGONE));
            new GameObject("Boo").AddComponent<achievement_boo>().perform();
            Assert.True(Achieved(SteamStatsAndAchievements.Achievement_ID.ACHIEVEMENT_15));

            // Passing false to UnlockAchievement clears the achievement again, so the same call
            // both sets and unsets it.
            SteamManager.UnlockAchievement(SteamStatsAndAchievements.Achievement_ID.AC_DARBYGONE.ToString(), false);
            Assert.False(Achieved(SteamStatsAndAchievements.Achievement_ID.AC_DARBYGONE));
        }

        [Fact]
        public void WithoutSteamNothingIsSetAndTheTestSceneStays()
        {
            // The scene is cleared first and then Initialized is forced false, so the unlock below
            // runs with Steam off.
            Host.Reset(null);
            SteamManager.Initialized = false;
            SteamManager.UnlockAchievement(SteamStatsAndAchievements.Achievement_ID.ACHIEVEMENT_6.ToString());
            Assert.False(Achieved(SteamStatsAndAchievements.Achievement_ID.ACHIEVEMENT_6));

            Host.Build(() =>
            {
                SteamManager steam = new GameObject("SteamManager").AddComponent<SteamManager>();
                steam.nextScene = "Preload";
                new GameObject("Test").AddComponent<testAchievement>().steamManLink = steam;
            });
            // Two frames let SteamManager and the test component start. The loaded level name
            // staying empty shows that nextScene is not loaded without Steam.
            Host.Step(2);
            Assert.Equal("", Application.loadedLevelName);
        }

        [Fact]
        public void TheSteamScenesTestScreenSetsThenUnsetsItsAchievement()
        {
            Host.Reset(null);
            Host.RegisterLevel("testSteam", () =>
            {
                SteamManager steam = new GameObject("SteamManager").AddComponent<SteamManager>();
                new GameObject("Test").AddComponent<testAchievement>().steamManLink = steam;
            });
            Host.LoadLevel("testSteam");
            // One step lets the test screen draw its GUI, so its buttons exist to be clicked; each
            // click is followed by a step before the stats are read.
            Host.Step();
            Assert.True(Host.ClickButton("SET ACH-True"));
            Host.Step();
            Assert.True(Achieved(SteamStatsAndAchievements.Achievement_ID.ACH_KILL_1_ENEMY));
            Assert.True(Host.ClickButton("UNSET ACH-True"));
            Host.Step();
            Assert.False(Achieved(SteamStatsAndAchievements.Achievement_ID.ACH_KILL_1_ENEMY));
        }
    }
}
