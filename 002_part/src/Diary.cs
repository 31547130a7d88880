/// <summary>
/// Diary entries are saved by GameData.SaveDiary under the "Diary" keys.
/// </summary>
public abstract class Diary : JournalType
{
    protected Diary()
    {
        Title = "DIARY";
        Kind = "Diary";
    }

    public override bool IsEntryNew(int id)
    {
        return IsUnread(id.ToString());
    }

    public override void MarkAsRead(string id)
    {
        SetRead(id);
    }

    protected override string LoadText()
    {
        return GameData.Current.LoadDiaryText();
    }
}

/// <summary>
/// The diary of the main menu: every entry found on this device, in journal order.
/// </summary>
public class MenuDiary : Diary
{
    public override void MakeIdList()
    {
        MakeFoundList();
    }
}

/// <summary>
/// The diary shown in game: the current profile's entries in pickup order, by chapter.
/// </summary>
public class PauseDiary : Diary
{
    public override void MakeIdList()
    {
        MakeProfileList();
    }
}
