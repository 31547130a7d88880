/*
 * Checks the menu's settings screen. Each slider and the language choice take effect at once on
 * the music source, the sound volume, the brightness sprite and the UI labels. Leaving through
 * Back with changes opens a popup. Yes writes the values to PlayerPrefs, and they are read back
 * when the menu starts again. No restores the earlier values and writes nothing. The Settings and
 * Music helpers look the objects up each time, so they always reach the current scene's instances.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests : MenuTestBase
    {
        static SettingsEventHandler Settings { get { return LevelLoader.Current.Settings.GetComponent<SettingsEventHandler>(); } }
        static AudioSource Music { get { return GameObject.Find("_MusicManager").GetComponent<AudioSource>(); } }
        static string Label(string button) { return Find(button).transform.Find("Label").GetComponent<UILabel>().text; }

        static void PickLanguage(string language)
        {
            Click("LanguagePanelButton");
            // The button is picked by its Language field. Host.Click must report that it hit the
            // object, so a missing language fails here and not at a later label check.
            Assert.True(Host.Click(Settings.LanguagesPanel.GetComponentsInChildren<WW_LanguageButton>().First(b => b.Language == language).gameObject));
            Host.Step();
        }

        [Fact]
        public void ChangesTakeEffectAtOnceAndYesKeepsThem()
        {
            // GetTempFileName creates the file, so it is deleted at once. MenuScene.Start gets a
            // path with no file at it, the same path is reused for the second start, and the file
            // is removed at the end.
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(file);
            MenuScene.Start(file, null);
            Host.Advance(MenuScene.PreloadWait + 0.2f);
            Click("SettingsButton");

            Settings.MusicSlider.value = 0.4f;
            Assert.Equal(0.4f, Music.volume, 3);
            Settings.SFXSlider.value = 0.3f;
            Assert.Equal(0.3f, NGUITools.soundVolume, 3);
            Click("BrightnessButton");
            Settings.BrightnessSlider.value = 0.2f;
            // Brightness is set as the same grey on all three colour channels of the settings
            // sprite, with alpha left at 1.
            Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1), Settings.Sprite.color);
            PickLanguage("German");
            Assert.Equal("Zurück", Label("BackButton"));

            Click("BackButton");
            Assert.NotNull(Find("PopupPanel"));
            Click("YesButton");
            // Yes returns to the Menu scene and only then are the four keys expected in
            // PlayerPrefs.
            Assert.Equal("Menu", LevelLoader.Current.ActiveScene.name);
            Assert.Equal(0.4f, PlayerPrefs.GetFloat("MusicValue"), 3);
            Assert.Equal(0.3f, PlayerPrefs.GetFloat("Sfx"), 3);
            Assert.Equal(0.2f, PlayerPrefs.GetFloat("Brightness"), 3);
            Assert.Equal("German", PlayerPrefs.GetString("Language"));

            // Starting again with the same path must bring back the German labels and the music
            // volume.
            MenuScene.Start(file, null);
            Host.Advance(MenuScene.PreloadWait + 0.2f);
            Assert.Equal("Neues Spiel", Label("NewGameButton"));
            Assert.Equal(0.4f, Music.volume, 3);
            LevelLoader.Current.OpenGame("Room");
            Host.Step(2);
            // The sound-effect level shows up in AudioListener.volume once a game level is
            // running.
            Assert.Equal(0.3f, AudioListener.volume, 3);
            System.IO.File.Delete(file);
        }

        [Fact]
        public void BackWithoutChangesLeavesAndNoRevertsTheChanges()
        {
            Boot();
            Click("SettingsButton");
            // With nothing changed, Back leaves at once and no popup is opened.
            Click("BackButton");
            Assert.Equal("Menu", LevelLoader.Current.ActiveScene.name);

            Click("SettingsButton");
            Settings.MusicSlider.value = 0.5f;
            Click("BrightnessButton");
            Settings.BrightnessSlider.value = 0.2f;
            PickLanguage("French");
            Click("BackButton");
            Click("NoButton");
            Assert.Equal("Menu", LevelLoader.Current.ActiveScene.name);
            Assert.Equal(1f, Music.volume, 3);
            // After No, everything returns to its starting values: brightness grey 0.5, music and
            // its slider at 1, and English labels. MusicValue was never written.
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Settings.Sprite.color);
            Assert.Equal(1f, Settings.MusicSlider.value, 3);
            Assert.Equal("New Game", Label("NewGameButton"));
            Assert.False(PlayerPrefs.HasKey("MusicValue"));
        }
    }
}
