/*
 * Covers the new-game screen. Choosing a language, typing a profile name and pressing Start claim
 * the first free profile slot and leave for the start video with the first scene queued. The
 * brightness screen reached from it saves its slider on Back.
 */
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class NewGameTests : MenuTestBase
    {
        static NewGameEventHandler NewGame { get { return LevelLoader.Current.NewGame.GetComponent<NewGameEventHandler>(); } }

        [Fact]
        public void StartTakesAFreeSlotAndHandsTheFirstSceneToTheStartVideo()
        {
            Boot("Pad");
            // Slots 0 and 1 are marked as taken, so the first free slot is 2.
            GameData.Current.PlayerProfiles = "1100000000";
            Click("NewGameButton");
            Assert.Equal("StartButton", Selected);
            // Underline 0 marks the current language; picking German moves the mark to underline 1
            // and stores the choice in the preferences and in Localization.
            Assert.True(NewGame.LanguageUnderlines[0].activeSelf);

            WW_LanguageButton german = LevelLoader.Current.NewGame.GetComponentsInChildren<WW_LanguageButton>().First(b => b.Language == "German");
            Assert.True(Host.Click(german.gameObject));
            Host.Step();
            Assert.True(NewGame.LanguageUnderlines[1].activeSelf);
            Assert.False(NewGame.LanguageUnderlines[0].activeSelf);
            Assert.Equal("German", PlayerPrefs.GetString("Language"));
            Assert.Equal("German", Localization.instance.currentLanguage);

            // The typed name goes to the selected name button, and after 0.3 s Action1 confirms
            // it.
            UICamera.selectedObject = Find("ProfileNameButton");
            Host.TypeText("Anna");
            Host.Advance(0.3f);
            Pad(InputControlType.Action1);
            Click("StartButton");

            Assert.Equal("StartVideo", Application.loadedLevelName);
            Assert.Equal("1110000000", PlayerPrefs.GetString("PlayerProfiles"));
            // The count reads 1: writing the slot string directly did not count slots 0 and 1.
            Assert.Equal(1, PlayerPrefs.GetInt("PlayerProfileCount"));
            // Slot 2 becomes the player id and prefixes the new profile's keys, which hold chapter
            // 1 and scene Catacombs_1.
            Assert.Equal(2, SavedSettings.PlayerId);
            Assert.Equal("Anna", PlayerPrefs.GetString("Player2_Name"));
            Assert.Equal("Chapter 1", PlayerPrefs.GetString("Player2_Chapter"));
            Assert.Equal("Catacombs_1", PlayerPrefs.GetString("Player2_SceneToLoad"));
            Assert.Equal("Catacombs_1", NewGameEventHandler.leaveForEvsatix_sceneName);
            Assert.True(NewGameEventHandler.leaveForEvsatix_chapter1Text);
            // The music is silenced, no menu screen remains, and game input is ignored.
            Assert.Equal(0f, GameObject.Find("_MusicManager").GetComponent<AudioSource>().volume);
            Assert.Null(LevelLoader.Current.ActiveScene);
            Assert.True(SavedSettings.IsGameOn);
            Assert.True(HandlePlayerInput.ignoreGameInput);
        }

        [Fact]
        public void TheBrightnessSliderDrivesTheSpriteAndBackSavesIt()
        {
            Boot();
            Click("NewGameButton");
            Click("BrightnessButton");
            Assert.Equal("BrightnessSetting", LevelLoader.Current.ActiveScene.name);
            var brightness = LevelLoader.Current.BrightnessSetting.GetComponent<BrightnessEventHandler>();
            // The slider starts at 0.5; moving it to 0.3 turns the sprite grey at that level
            // straight away, and Back saves 0.3.
            Assert.Equal(0.5f, brightness.UISlider.value);

            brightness.UISlider.value = 0.3f;
            Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1), brightness.Sprite.color);
            Click("BackButton");
            Assert.Equal(0.3f, PlayerPrefs.GetFloat("Brightness"), 3);
            Assert.Equal("NewGame", LevelLoader.Current.ActiveScene.name);
        }
    }
}
