/*
 * Walks from the main menu through New Game into the chapter select screen with presaved games
 * enabled. It then tilts through the saves, picks one with the A button, and checks that loading
 * it rewrites the player prefs and drops Elena into that save's level, where O takes an exit. The
 * select screen and both Catacombs levels are registered on the host as small built scenes.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ChapterSelectTests : PlayTestBase
    {
        [Fact]
        public void NewGameWithPresavedGamesOpensTheSelectScreenWhereOLoadsTheChosenSave()
        {
            Boot();
            Host.RegisterLevel("select_loadgame", () =>
            {
                GameScene.Build();
                chapter_select select = new GameObject("ChapterSelect").AddComponent<chapter_select>();
                select.sprite = select.gameObject.AddComponent<tk2dSprite>();
                select.loading = new GameObject("Loading");
                select.loading.AddComponent<Renderer>().enabled = false;
            });
            Host.RegisterLevel("Catacombs_1", () => { GameScene.Build(); Exit("Door", 0, 0, "Catacombs_2", 1); });
            // The flag is static game data, so the finally restores it even if a click fails,
            // keeping other tests from seeing it set.
            GameData.enableLoadingPresavedGames = true;
            try
            {
                Click("NewGameButton");
                Click("StartButton");
                // Six seconds covers the menu's transition into select_loadgame.
                Host.Advance(6);
            }
            finally { GameData.enableLoadingPresavedGames = false; }
            Assert.Equal("select_loadgame", Application.loadedLevelName);
            tk2dSprite sprite = Find("ChapterSelect").GetComponent<tk2dSprite>();
            Assert.Equal("save1", sprite.spriteName);

            // Tilting right for half a second moves two entries, from save1 to save3; a 0.2 s tilt
            // left then moves back one, to save2.
            Tilt(1, 0, 0.5f);
            Assert.Equal("save3", sprite.spriteName);
            Tilt(-1, 0, 0.2f);
            Assert.Equal("save2", sprite.spriteName);
            // A prefs key written before the load must be gone afterwards, which shows that
            // loading a save clears the earlier object state.
            PlayerPrefs.SetString("pl_0_obj40", "k");
            Host.Advance(0.3f);
            Click("AButton");
            Host.Step();
            Assert.Contains(Log, l => l.Contains("Loading state [save2] ... [DONE]"));
            Assert.Equal("Catacombs_1", Application.loadedLevelName);
            Assert.Equal("Chapter 1", PlayerPrefs.GetString("Player0_Chapter"));
            Assert.Equal("1000000000", PlayerPrefs.GetString("PlayerProfiles"));
            Assert.False(PlayerPrefs.HasKey("pl_0_obj40"));
            Assert.Equal(0.08f, PlayerPrefs.GetFloat("GameVersion"));
            // Pressing O at the spawn point uses the Catacombs_1 door, which leads to Catacombs_2
            // at its door 1.
            PressO();
            Host.Advance(1);
            Assert.Equal("Catacombs_2", Application.loadedLevelName);
        }
    }
}
