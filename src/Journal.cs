using System.Collections.Generic;

/// <summary>
/// The text of one journal in one language, read from the JSON TextAssets "Diary"+Language and
/// "Notes"+Language: {"Entries":[{"id":"0","Title":"...","Details":"..."}, ...]}.
/// </summary>
public class Journal
{
    public List<JournalEntry> Entries;
}

/// <summary>
/// One page of the journal screen: at most ten entries.
/// </summary>
public class JournalChapter
{
    public List<JournalEntry> Entries;
}

public class JournalEntry
{
    public string id;
    public string Title;
    public string Details;
}
