using System.Collections.Generic;
using UnityEngine;

public abstract class JournalType
{
    public string Title;

    public Journal Journal;
    public List<JournalChapter> CurrentChapters;

    public void ChangeText(string text) {
        // Replaces the whole parsed Journal on each language change.
        Journal = OuyaSDK_LitJson.JsonMapper.ToObject<Journal>(text);
    }

    /// <summary>
    /// This always appends, so i must equal the chapter count before the call; otherwise index i
    /// points at another chapter or is out of range.
    /// </summary>
    public void InitChapter(int i) { 
        CurrentChapters.Add(new JournalChapter());
        if(CurrentChapters[i].Entries==null) {
            CurrentChapters[i].Entries = new List<JournalEntry>();
        }
    }

    /// <summary>
    /// Lists the current profile's entries in pickup order, each in the chapter it was saved in.
    /// The text is read at the first listing; a language change replaces it through ChangeText.
    /// Seven chapters exist at least, so the journal screen can always look one page past the last
    /// it shows.
    /// </summary>
    public virtual void MakeIdList() {
        if(Journal == null) {
            string text = LoadText();
            if(text != null) ChangeText(text);
        }
        CurrentChapters = new List<JournalChapter>();
        for(int i=0;i<7;i++) InitChapter(i);
        if(Journal == null || Journal.Entries == null) return;

        string player = "Player"+SavedSettings.PlayerId;
        int count = PlayerPrefs.GetInt(player+Kind+"Count", 0);
        for(int n=0;n<count;n++) {
            string id = PlayerPrefs.GetInt(player+"_"+Kind+"Id"+n).ToString();
            JournalEntry entry = Journal.Entries.Find(e => e.id == id);
            if(entry == null) continue;
            int chapter = PlayerPrefs.GetInt(player+"_"+Kind+id+"_Chapter");
            while(CurrentChapters.Count < chapter+2) InitChapter(CurrentChapters.Count);
            CurrentChapters[chapter].Entries.Add(entry);
        }
    }

    /// <summary>
    /// Pickup stores 2 under "Chapter0_"+Kind+id: the entry is unread until MarkAsRead stores 1.
    /// </summary>
    public virtual bool IsEntryNew(int index) {
        return PlayerPrefs.GetInt("Chapter0_"+Kind+index, 0) == 2;
    }

    public virtual void MarkAsRead(string id) {
        if(PlayerPrefs.GetInt("Chapter0_"+Kind+id, 0) == 2) {
            PlayerPrefs.SetInt("Chapter0_"+Kind+id, 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// "Diary" or "Note": the word in the PlayerPrefs keys that GameData.SaveDiary/SaveNote write.
    /// </summary>
    protected string Kind;

    protected abstract string LoadText();
}
