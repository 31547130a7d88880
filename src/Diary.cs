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

    protected override string LoadText()
    {
        return GameData.Current.LoadDiaryText();
    }
}

/// <summary>
/// The diary opened from the main menu.
/// </summary>
public class MenuDiary : Diary
{
}

/// <summary>
/// The diary opened in game, from the pause screen or after a pickup.
/// </summary>
public class PauseDiary : Diary
{
}
