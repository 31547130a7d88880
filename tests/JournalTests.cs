/*
 * Drives the journal's diary and notes screens from saved entry ids. Entries picked up through
 * GameData.SaveDiary are listed by title ten to a chapter page, and the last one picked up opens
 * at once. Reading an entry clears its unread mark in the preferences, and long details are split
 * into pages. Each test boots the menu and then swaps in small JSON text assets, so that titles
 * and details read predictably as "Title n" and "Details n".
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class JournalTests : MenuTestBase
    {
        /// <summary>
        /// Builds {"Entries":[...]} with one entry per id, each id written as a string, and gives
        /// the asset the name passed in. The entries are joined with commas, so passing no ids
        /// gives an empty list.
        /// </summary>
        static TextAsset Text(string name, params int[] ids)
        {
            string entries = string.Join(",", ids.Select(id => "{\"id\":\"" + id + "\",\"Title\":\"Title " + id + "\",\"Details\":\"Details " + id + "\"}"));
            return new TextAsset("{\"Entries\":[" + entries + "]}") { name = name };
        }

        /// <summary>
        /// Replaces the texts on the GameData.Current that the boot leaves: the diary holds ids 3,
        /// 5 and 7, and the notes hold only id 1.
        /// </summary>
        void BootWithTexts()
        {
            Boot();
            GameData.Current.DiaryTexts = new List<TextAsset> { Text("DiaryEnglish", 3, 5, 7) };
            GameData.Current.NoteTexts = new List<TextAsset> { Text("NotesEnglish", 1) };
        }

        [Fact]
        public void PickedUpEntriesAreListedUnreadAndTheLastOneOpensAtOnce()
        {
            BootWithTexts();
            GameData.Current.SaveDiary(3);
            GameData.Current.SaveDiary(5);
            Click("DiaryButton");

            // Each title button has its unread mark as child 0 and its title label as child 1, as
            // the asserts below read them.
            List<WW_JournalEntryButton> titles = LevelLoader.Current.Journal.GetComponent<JournalEventHandler>().Titles;
            Assert.Equal("Title 3", titles[0].transform.GetChild(1).GetComponent<UILabel>().text);
            Assert.Equal("Title 5", titles[1].transform.GetChild(1).GetComponent<UILabel>().text);
            // Only two ids were picked up, so the third slot is hidden even though the text also
            // has entry 7.
            Assert.False(titles[2].gameObject.activeSelf);
            Assert.Equal("1", Find("PageNumber").GetComponent<UILabel>().text);
            // Entry 5, saved last, is opened at once, so its unread mark is already gone while
            // entry 3's mark still shows.
            Assert.Equal("Details 5", Find("Details").GetComponent<UILabel>().text);
            Assert.False(titles[1].transform.GetChild(0).gameObject.activeSelf);
            Assert.True(titles[0].transform.GetChild(0).gameObject.activeSelf);

            // The click is sent the way UICamera would send it, with the title selected first.
            UICamera.selectedObject = titles[0].gameObject;
            titles[0].SendMessage("OnClick");
            Assert.Equal("Details 3", Find("Details").GetComponent<UILabel>().text);
            Assert.False(titles[0].transform.GetChild(0).gameObject.activeSelf);
            // Reading saves 1 under a key built from chapter 0 and the entry id, and the diary
            // then reports the entry as no longer new.
            Assert.Equal(1, PlayerPrefs.GetInt("Chapter0_Diary3"));
            Assert.False(GameData.Current.Diary.IsEntryNew(3));
        }

        [Fact]
        public void AnEmptyJournalShowsItsNoEntriesMessage()
        {
            BootWithTexts();
            Click("NotesButton");
            // The notes text has entry 1, but none was saved, so the notes screen shows its
            // NoProfile label, localised by the NO_NOTES key, and selects Back.
            Assert.NotNull(Find("NoProfile"));
            Assert.Equal("NO_NOTES", Find("NoProfile").GetComponent<UILocalize>().key);
            Assert.Equal("BackButton", Selected);
        }

        [Fact]
        public void TheJournalListsTheProfilesEntriesTenAChapterAndOpensOnTheLastOnesChapter()
        {
            BootWithTexts();
            // Fourteen entries, ids 0 to 13; player 1's entry 11 must not appear in player 2's
            // list.
            GameData.Current.DiaryTexts = new List<TextAsset> { Text("DiaryEnglish", Enumerable.Range(0, 14).ToArray()) };
            SavedSettings.PlayerId = 1;
            GameData.Current.SaveDiary(11);
            SavedSettings.PlayerId = 2;
            // Player 2 saves 13 first and then 0 to 10, twelve entries in pick-up order; saving 13
            // again adds no duplicate.
            foreach (int id in new[] { 13, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }) GameData.Current.SaveDiary(id);
            GameData.Current.SaveDiary(13);

            PauseDiary diary = GameData.Current.PauseDiary;
            diary.MakeIdList();
            // Chapters hold ten in pick-up order: 13 and 0 to 8 fill chapter 0, 9 and 10 go to
            // chapter 1, and chapter 2 stays empty.
            Assert.Equal(new[] { "13", "0", "1", "2", "3", "4", "5", "6", "7", "8" }, diary.CurrentChapters[0].Entries.Select(e => e.id));
            Assert.Equal(new[] { "9", "10" }, diary.CurrentChapters[1].Entries.Select(e => e.id));
            Assert.Empty(diary.CurrentChapters[2].Entries);

            // Saving 10 again changes no list but makes it the last entry, so the journal opens on
            // page "2", counted from one, and shows its details.
            GameData.Current.SaveDiary(10);
            Click("DiaryButton");
            Assert.Equal("2", Find("PageNumber").GetComponent<UILabel>().text);
            Assert.Equal("Details 10", Find("Details").GetComponent<UILabel>().text);
        }

        [Fact]
        public void LongDetailsArePagedAtASpaceEvenOneCharacterOverThePage()
        {
            BootWithTexts();
            // 122 copies of "abcd " plus "x" make 611 characters, one more than the 610 a page
            // holds, as the spaceless entry shows.
            string details = string.Concat(Enumerable.Repeat("abcd ", 122)) + "x";
            GameData.Current.DiaryTexts = new List<TextAsset> { new TextAsset("{\"Entries\":[{\"id\":\"1\",\"Title\":\"T\",\"Details\":\"" + details + "\"},{\"id\":\"2\",\"Title\":\"U\",\"Details\":\"" + new string('x', 1300) + "\"}]}") { name = "DiaryEnglish" } };
            GameData.Current.SaveDiary(1);
            GameData.Current.SaveDiary(2);
            // Entry 2, 1300 x's with no space, was saved last and so opens first.
            Click("DiaryButton");

            // Text with no space, as Chinese is, is cut after a page's length.
            Assert.Equal(new string('x', 610) + "[-]", Find("Details").GetComponent<UILabel>().text);
            Click("DetailsNextPageButton");
            Click("DetailsNextPageButton");
            // Two pages on, the third page holds the last 88 characters and opens with the
            // [000000] colour tag, because the previous page was closed with [-].
            Assert.Equal("[000000]" + new string('x', 88), Find("Details").GetComponent<UILabel>().text);
            WW_JournalEntryButton first = LevelLoader.Current.Journal.GetComponent<JournalEventHandler>().Titles[0];
            UICamera.selectedObject = first.gameObject;
            first.SendMessage("OnClick");
            // For entry 1 the cut falls back to the last space before the limit: 121 whole "abcd "
            // chunks plus "abcd" give 609 characters, and the space at index 609 is dropped.
            Assert.Equal(details.Substring(0, 609) + "[-]", Find("Details").GetComponent<UILabel>().text);
            // With a second page to show, the selection moves to the next-page button.
            Assert.Equal("DetailsNextPageButton", Selected);
            Click("DetailsNextPageButton");
            // The second page holds only the trailing "x" and is the last one, so Previous is
            // enabled and Next is disabled.
            Assert.Equal("[000000]x", Find("Details").GetComponent<UILabel>().text);
            Assert.True(Find("DetailsPrevPageButton").GetComponent<UIImageButton>().isEnabled);
            Assert.False(Find("DetailsNextPageButton").GetComponent<UIImageButton>().isEnabled);
        }
    }
}
