/*
 * Tests dialog triggers, notes and item pickups in a built room. It covers opening and paging
 * dialogs with O, and saving one-shot dialogs and picked-up notes under their object UIDs so that
 * a reload leaves them gone. It also covers journal entries staying marked new until read, and a
 * key carried in the inventory across a level exit to open a locked door. Helpers build each
 * trigger as a scene object with its save components. The tests move Elena by tilting, press
 * buttons, and then read the dialog box, the prefs and the game data.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DialogTests : PlayTestBase
    {
        /// <summary>
        /// Counts dialogFinished calls after the base method runs, to check that what follows a
        /// dialog fires once, and only when it closes.
        /// </summary>
        class AfterDialog : TriggerDialogFinished
        {
            public int count;
            public override void dialogFinished() { base.dialogFinished(); count++; }
        }

        /// <summary>A dialog trigger as the scenes hold one, with its save and the shared dialog box.</summary>
        static TriggerDialog Dialog(string name, float x, string id, string uid)
        {
            TriggerDialog dialog = Zone<TriggerDialog>(name, x, 1);
            dialog.dialogID = id;
            dialog.thumbName = name + "Thumb";
            // Every dialog shares the scene's prefab, so a setting made on it, such as
            // charsPerPage, applies to each box opened.
            dialog.dialogBoxPrefab = GameScene.DialogBoxPrefab;
            dialog.gameObject.AddComponent<SaveThisObject>().myUID = uid;
            dialog.gameObject.AddComponent<TriggerDialog_save>();
            return dialog;
        }

        /// <summary>
        /// The box is searched for anew on each read, so it reads null once the dialog has closed
        /// and its object is gone.
        /// </summary>
        static DialogBox Box { get { return Object.FindObjectOfType<DialogBox>(); } }


        [Fact]
        public void ADialogOpensOnOWithTheSpeakersTextPagesOnAndClosingGivesInputBackAndRunsWhatFollows()
        {
            AfterDialog after = null;
            EnterLevel(() =>
            {
                Dialog("Darby", 2, "DARBY", "70").FinishDiag = after = new GameObject("AfterDarby").AddComponent<AfterDialog>();
                // Twelve characters per page splits DIALOG_DARBY_TEXT into DIALOG_DARBY and _TEXT,
                // so the second O shows a second page instead of closing the box.
                GameScene.DialogBoxPrefab.GetComponent<DialogBox>().charsPerPage = 12;
            });
            Tilt(0.5f, 0, 1.4f);
            PressO();
            Assert.Equal("DIALOG_DARBY_NAME", Box.dialogName.text);
            Assert.Equal("DarbyThumb", Box.dialogThumb.spriteName);
            Assert.Equal("DIALOG_DARBY", Box.dialogText.text);
            Assert.True(Player.inputDisabled);
            float x = ElenaX;
            // While the dialog is open, tilting must not move Elena.
            Tilt(1, 0, 0.6f);
            Assert.Equal(x, ElenaX);

            PressO();
            Assert.Equal("_TEXT", Box.dialogText.text);
            Assert.Equal(0, after.count);
            Host.Advance(0.6f);
            PressO();
            Assert.Null(Box);
            Assert.Equal(1, after.count);
            Assert.False(Player.inputDisabled);
            Tilt(1, 0, 0.5f);
            Assert.True(ElenaX > x);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ADialogShownOnlyOnceOpensOnEntryAndIsGoneAfterAReload()
        {
            EnterLevel(() =>
            {
                TriggerDialog once = Dialog("Stranger", 2, "STRANGER", "71");
                // A spatially triggered dialog opens on entering the zone without O. Saving
                // showOnlyOnce records the showing, so the dialog is skipped after the reload.
                once.spatiallyTriggered = once.showOnlyOnce = once.saveShowOnlyOnce = true;
            });
            Tilt(0.5f, 0, 1.4f);
            Assert.Equal("DIALOG_STRANGER_TEXT", Box.dialogText.text);
            PressO();
            Assert.Null(Box);

            // saveAllAndClean writes the state of every saved object; the dialog's UID 71 then
            // holds ITEM_SHOWED_ONCE.
            SaveLoadObjectState.saveAllAndClean(true);
            Assert.Equal(TriggerDialog_save.ITEM_SHOWED_ONCE, PlayerPrefs.GetString("pl_0_obj71"));
            Host.LoadLevel("Room");
            Tilt(0.5f, 0, 1.4f);
            Assert.Null(Box);
        }
    }

    public class NoteAndItemTests : PlayTestBase
    {
        /// <summary>
        /// Builds a one-entry notes table in JSON, named NotesEnglish, whose id, title and details
        /// all come from the number.
        /// </summary>
        static TextAsset Notes(int id)
        {
            return new TextAsset("{\"Entries\":[{\"id\":\"" + id + "\",\"Title\":\"Title " + id + "\",\"Details\":\"Details " + id + "\"}]}") { name = "NotesEnglish" };
        }

        [Fact]
        public void APickedUpNoteShowsTheNewEntryPopupAndWaitsUnreadInTheJournalUntilOpened()
        {
            EnterLevel(() =>
            {
                GameObject paper = new GameObject("Paper");
                paper.transform.position = new Vector3(2, 0, 0);
                TriggerNote note = Zone<TriggerNote>("PaperTrigger", 2, 1);
                note.transform.parent = paper.transform;
                note.thisIsNoteEntry = true;
                note.note_ID = 4;
                note.linkToNewEntryPrefab = GameScene.NewEntryPrefab;
                note.gameObject.AddComponent<SaveThisObject>().myUID = "60";
                note.gameObject.AddComponent<TriggerNote_save>();
            });
            // The note texts are set after the level is built and before the pickup reads them.
            GameData.Current.NoteTexts = new List<TextAsset> { Notes(4) };
            Tilt(0.5f, 0, 1.4f);
            PressO();
            // Picking up the note removes its parent paper, not only the trigger.
            Assert.Null(Find("Paper"));
            NewEntryBox popup = Object.FindObjectOfType<NewEntryBox>();
            Assert.True(popup.noteLook.activeSelf);
            Assert.False(popup.diaryLook.activeSelf);
            // The save component records the pickup as y under the note's UID 60, which keeps the
            // paper away after the reload below.
            Assert.Equal("y", PlayerPrefs.GetString("pl_0_obj60"));
            Assert.True(GameData.Current.Notes.IsEntryNew(4));

            // Clicking the popup opens the journal on the new entry, and reading it clears its new
            // mark.
            Click(popup.name);
            Assert.Equal("Journal", LevelLoader.Current.ActiveScene.name);
            Assert.Equal("Details 4", Find("Details").GetComponent<UILabel>().text);
            Assert.False(GameData.Current.Notes.IsEntryNew(4));

            Host.LoadLevel("Room");
            Assert.Null(Find("Paper"));
            Assert.Empty(Host.Errors);
        }

        /// <summary>
        /// A door shown closed that opens only with the brass key, and otherwise shows its message.
        /// </summary>
        static TriggerDoor LockedDoor(string name, float x)
        {
            TriggerDoor door = Zone<TriggerDoor>(name, x, 1);
            door.doorSprite = door.gameObject.AddComponent<tk2dSprite>();
            door.doorSprite.SetSprite("A_closed");
            door.needItemToActivate = true;
            door.itemUsedToActivate = ItemPickup.itemType.KEYBRASS.ToString();
            door.itemMsgWhenNoItem = "It is locked.";
            return door;
        }



        [Fact]
        public void APickedUpKeyStaysInTheInventoryThroughAnExitAndIsUsedUpOnTheDoorThatNeedsIt()
        {
            EnterLevel(() =>
            {
                LockedDoor("RoomGate", -2);
                // Built with the possession tests' helper, but made non-possessable and picked up
                // by Elena with O.
                ItemPickup key = PossessionTests.Possessable<ItemPickup>("Key", 2);
                key.selectedInvItem = ItemPickup.itemType.KEYBRASS;
                key.possessable = false;
                key.glowSpriteAniGO = null;
                key.interactBtnHuman = TriggerMessage.buttonActivatesTrigger.O;
                GameObject look = new GameObject("KeyLook");
                look.transform.parent = key.transform.parent;
                key.animationLink = look.AddComponent<Animation>();
                key.noteIDWhenPickedUp = 3;
                key.linkToNewEntryPrefab = GameScene.NewEntryPrefab;
                key.gameObject.AddComponent<SaveThisObject>().myUID = "61";
                key.gameObject.AddComponent<ItemPickup_save>();
                // The Room exit at 3.5 leads to Hall door 2; the Hall's door at 0 leads back to
                // Room door 1.
                Exit("RoomDoor", 3.5f, 1, "Hall", 2);
            });
            Host.RegisterLevel("Hall", () =>
            {
                GameScene.Build();
                Exit("HallDoor", 0, 2, "Room", 1);
                LockedDoor("HallGate", 2);
            });
            // Elena first walks left to the Room's gate without the key and gets its locked
            // message.
            Tilt(-0.5f, 0, 1.4f);
            PressO();
            Assert.Equal("It is locked.", ShortMessage);
            Assert.False(Find("RoomGate").GetComponent<TriggerDoor>().doorOpened);

            Tilt(1, 0, 1.4f);
            PressO();
            Assert.Null(Find("Key"));
            Assert.Equal("InvItemKEYBRASS_big", Object.FindObjectOfType<itemUsedPrefab>().itemSprite.spriteName);
            Assert.Equal("KEYBRASS", PlayerPrefs.GetString("Player0_Inventory"));
            // After 2.6 s the pickup's journal popup for note 3 appears.
            Host.Advance(2.6f);
            Assert.Equal(NewEntryBox.ENTRY_NOTE, Object.FindObjectOfType<NewEntryBox>().typeOfEntry);
            Assert.Equal(3, GameData.Current.LastAddedJournalId);

            // Elena walks right to the Room exit; six seconds covers the level change.
            Tilt(0.5f, 0, 1);
            PressO();
            Host.Advance(6);
            Assert.Equal("Hall", Application.loadedLevelName);
            Tilt(0.5f, 0, 1.4f);
            PressO();
            Assert.True(Find("HallGate").GetComponent<TriggerDoor>().doorOpened);
            // Opening the gate used up the key, leaving the saved inventory empty.
            Assert.Equal("", PlayerPrefs.GetString("Player0_Inventory"));

            // Back through the Hall door to Room, the key does not come back, because it was saved
            // as picked up under UID 61.
            Tilt(-0.5f, 0, 1.4f);
            PressO();
            Host.Advance(6);
            Assert.Equal("Room", Application.loadedLevelName);
            Assert.Null(Find("Key"));
            Assert.Empty(Host.Errors);
        }
    }
}
