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
