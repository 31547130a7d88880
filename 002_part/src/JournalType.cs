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

    public abstract void MakeIdList();
    public abstract bool IsEntryNew(int index);
    public abstract void MarkAsRead(string id);
}
