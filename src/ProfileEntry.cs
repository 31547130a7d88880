/// <summary>
/// One saved profile as the load screen lists it.
/// </summary>
public class ProfileEntry
{
    public int Id;
    public string Name;
    public string Scene;
    public string Chapter;

    public ProfileEntry(int id, string name, string sceneName, string chapter)
    {
        Id = id;
        Name = name;
        Scene = sceneName;
        Chapter = chapter;
    }
}
