/*
 * Covers the pause screen opened over a running game: its settings, resuming with the chosen sound
 * volume, and quitting back to the main menu.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PauseTests : MenuTestBase
    {
        /// <summary>A game scene as far as the pause screen reaches into it: its camera.</summary>
        void BootIntoGame()
        {
            Boot();
            // The room holds only a _GameCamera with a ListenerVolume.
            Host.RegisterLevel("Room", () => new GameObject("_GameCamera").AddComponent<ListenerVolume>());
            LevelLoader.Current.OpenGame("Room");
            Host.Step();
        }

        [Fact]
        public void PauseSettingsThenBackResumesWithTheSoundVolumeApplied()
        {
            BootIntoGame();
            LevelLoader.Current.OpenPause();
            Host.Step();
            Assert.Equal("Pause", LevelLoader.Current.ActiveScene.name);
            Assert.True(SavedSettings.IsGamePaused);
            // While paused, the menu's own audio listener is gone and Back is selected.
            Assert.Null(Find("MenuAudioListener"));
            Assert.Equal("BackButton", Selected);

            // 0.3 s passes, so the click does not come within a quarter second of the previous
            // press.
            Host.Advance(0.3f);
            Click("SettingsButton");
            // Settings opened from pause has no language button; after the SFX slider changes,
            // Back asks, and Yes returns to Pause.
            Assert.Null(Find("LanguagePanelButton"));
            LevelLoader.Current.Settings.GetComponent<SettingsEventHandler>().SFXSlider.value = 0.3f;
            Click("BackButton");
            Click("YesButton");
            Assert.Equal("Pause", LevelLoader.Current.ActiveScene.name);

            Click("BackButton");
            // Back from pause resumes the game: the listener volume is now the slider's 0.3, no
            // menu screen or menu camera remains, and the game is on and unpaused.
            Assert.Equal(0.3f, AudioListener.volume, 3);
            Assert.Null(LevelLoader.Current.ActiveScene);
            Assert.Null(Find("MenuCamera"));
            Assert.False(SavedSettings.IsGamePaused);
            Assert.True(SavedSettings.IsGameOn);
        }

        [Fact]
        public void QuitAsksThenReturnsToTheMenu()
        {
            BootIntoGame();
            LevelLoader.Current.OpenPause();
            Host.Advance(0.3f);
            Click("QuitButton");
            Assert.Equal("YesButton", Selected);
            Click("YesButton");
            // Quitting loads EmptyScene under the main menu and marks the game as off.
            Assert.Equal("EmptyScene", Application.loadedLevelName);
            Assert.Equal("Menu", LevelLoader.Current.ActiveScene.name);
            Assert.False(SavedSettings.IsGameOn);
        }
    }
}
