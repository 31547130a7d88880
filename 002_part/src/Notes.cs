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

    public override void MakeIdList()
    {
        ListProfileEntries();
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
/// The notes opened from the main menu.
/// </summary>
public class MenuNotes : Notes
{
}

/// <summary>
/// The notes opened in game, from the pause screen or after a pickup.
/// </summary>
public class PauseNotes : Notes
{
}
