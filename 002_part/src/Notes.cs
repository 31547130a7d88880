/// <summary>
/// Notes are saved by GameData.SaveNote under the "Note" keys.
/// </summary>
public abstract class Notes : JournalType
{
    protected Notes()
    {
        Title = "NOTES";
        Kind = "Note";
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
        return GameData.Current.LoadNoteText();
    }
}

/// <summary>
/// The notes of the main menu: every note found on this device, in journal order.
/// </summary>
public class MenuNotes : Notes
{
    public override void MakeIdList()
    {
        MakeFoundList();
    }
}

/// <summary>
/// The notes shown in game: the current profile's notes in pickup order, by chapter.
/// </summary>
public class PauseNotes : Notes
{
    public override void MakeIdList()
    {
        MakeProfileList();
    }
}
