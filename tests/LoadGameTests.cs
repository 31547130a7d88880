/*
 * Exercises the load-game screen over profiles made through GameData.CreateNewProfile. The list
 * pages five at a time, and choosing a profile and pressing Load hands its saved scene, chapter
 * and door to the transition. Delete asks before clearing a slot. The last tests answer the delete
 * popup with a controller alone, and show an empty screen when there are no profiles.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoadGameTests : MenuTestBase
    {
        /// <summary>
        /// Looked up on each use, from the LoadGame screen under the current LevelLoader.
        /// </summary>
        static LoadGameEventHandler Load { get { return LevelLoader.Current.LoadGame.GetComponent<LoadGameEventHandler>(); } }

        void BootWithProfiles(int count)
        {
            Boot();
            for (int i = 0; i < count; i++)
            {
                GameData.Current.SelectedPlayerName = "P" + i;
                GameData.Current.CreateNewProfile();
            }
            // Slot 6 gets a saved scene, chapter and door, so that loading the seventh profile has
            // something to hand over.
            PlayerPrefs.SetString("Player6_SceneToLoad", "Mansion_2");
            PlayerPrefs.SetString("Player6_Chapter", "Chapter 3");
            PlayerPrefs.SetInt("Player6_DoorId", 4);
            Click("LoadGameButton");
        }

        /// <summary>
        /// Child 0 of a slot holds its labels: label 1 shows the profile name and label 2 a scene
        /// name, as the asserts read them.
        /// </summary>
        static string Text(WW_LoadEntryButton slot, int label) { return slot.transform.GetChild(0).GetChild(label).GetComponent<UILabel>().text; }

        [Fact]
        public void ProfilesAreListedFiveAPageAndLoadHandsTheSavedSceneToTheTransition()
        {
            BootWithProfiles(7);
            Assert.Equal("P0", Text(Load.Profiles[0], 1));
            Assert.Equal("Catacombs", Text(Load.Profiles[0], 2));
            Assert.True(Load.Profiles[6].gameObject.activeSelf);
            // Seven profiles fill slots 0 to 6; slot 7 exists but is hidden, and a second page is
            // needed, so Next is enabled.
            Assert.False(Load.Profiles[7].gameObject.activeSelf);
            Assert.True(Load.NextButton.isEnabled);

            Click("NextPageButton");
            // Paging moves the container of the second page's slots, starting at index 5, to the
            // Center point.
            Assert.Equal(Load.Center.position, Load.Profiles[5].transform.parent.position);
            Assert.Equal("PrevPageButton", Selected);

            // Host.Click reports whether the object could be clicked, and the following frame
            // moves the selection to Load.
            Assert.True(Host.Click(Load.Profiles[6].gameObject));
            Host.Step();
            Assert.Equal("LoadButton", Selected);
            Click("LoadButton");
            Assert.Equal("TransitionScene", Application.loadedLevelName);
            Assert.Equal(6, SavedSettings.PlayerId);
            // "Chapter 3" is read back as chapter id 3, while door 4 and the scene name carry over
            // unchanged.
            Assert.Equal(3, SavedSettings.ChapterId);
            Assert.Equal(4, SavedSettings.DoorId);
            Assert.Equal("P6", GameData.Current.SelectedPlayerName);
            Assert.Equal("Mansion_2", NewGameEventHandler.leaveForEvsatix_sceneName);
        }

        [Fact]
        public void DeleteAsksAndYesRemovesTheProfile()
        {
            BootWithProfiles(2);
            // Two profiles fit on one page.
            Assert.False(Load.NextButton.isEnabled);
            Assert.True(Host.Click(Load.Profiles[0].gameObject));
            Host.Step();
            Click("DeleteButton");
            Assert.NotNull(Find("PopupPanel"));
            Click("NoButton");
            // Each character of the profile string marks one of ten slots; two profiles fill the
            // first two, and No leaves both.
            Assert.Equal("1100000000", GameData.Current.PlayerProfiles);

            Click("DeleteButton");
            Click("YesButton");
            Assert.Null(Find("PopupPanel"));
            // Yes clears slot 0's mark, lowers the count to 1 and deletes slot 0's saved keys, and
            // the list shifts so that P1 is shown first.
            Assert.Equal("0100000000", PlayerPrefs.GetString("PlayerProfiles"));
            Assert.Equal(1, PlayerPrefs.GetInt("PlayerProfileCount"));
            Assert.False(PlayerPrefs.HasKey("Player0_SceneToLoad"));
            Assert.Equal("P1", Text(Load.Profiles[0], 1));
            Assert.False(Load.Profiles[1].gameObject.activeSelf);
        }

        [Fact]
        public void TheDeleteConfirmationIsAnsweredWithTheControllerAlone()
        {
            BootWithProfiles(2);
            Host.AttachController("Pad");
            UICamera.selectedObject = Load.Profiles[0].gameObject;
            // Each press comes 0.3 s after the last, past the quarter second in which a second
            // press is ignored. Action1 picks the profile, DPadRight moves to Delete, and Action1
            // opens the popup with Yes selected.
            foreach (InControl.InputControlType press in new[] { InControl.InputControlType.Action1, InControl.InputControlType.DPadRight, InControl.InputControlType.Action1 })
            {
                Host.Advance(0.3f);
                Pad(press);
            }
            Assert.NotNull(Find("PopupPanel"));
            Assert.Equal("YesButton", Selected);
            Host.Advance(0.3f);
            Pad(InControl.InputControlType.DPadRight);
            Assert.Equal("NoButton", Selected);
            Host.Advance(0.3f);
            Pad(InControl.InputControlType.Action1);
            Assert.Null(Find("PopupPanel"));
            // No keeps both profiles and returns the selection to Delete, so the next Action1
            // reopens the popup.
            Assert.Equal("1100000000", GameData.Current.PlayerProfiles);
            Assert.Equal("DeleteButton", Selected);

            Host.Advance(0.3f);
            Pad(InControl.InputControlType.Action1);
            Assert.Equal("YesButton", Selected);
            Host.Advance(0.3f);
            Pad(InControl.InputControlType.Action1);
            Assert.Null(Find("PopupPanel"));
            Assert.Equal("0100000000", PlayerPrefs.GetString("PlayerProfiles"));
            Assert.False(PlayerPrefs.HasKey("Player0_SceneToLoad"));
        }

        [Fact]
        public void WithoutProfilesTheScreenSaysSoAndBackIsSelected()
        {
            // With no profiles at all the screen shows its NoProfile label and selects Back.
            BootWithProfiles(0);
            Assert.NotNull(Find("NoProfile"));
            Assert.Equal("BackButton", Selected);
        }
    }
}
