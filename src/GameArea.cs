/// <summary>
/// Numbered game areas, from the catacombs and mansion rooms to the menu and the ending sections.
/// </summary>
[System.Serializable]
public enum GameArea
{
    Catacombs = 0,
    GuestHouse = 1,
    GuestHouseBasement_Mute = 2,
    Overworld = 3,
    Menu = 4,
    Garden = 5,
    Mansion = 6,
    Conservatory = 7,
    Tunnels = 8,
    Well_Mute = 9,
    Observatory = 10,
    BooRoom = 11,
    EndMansion = 12,
    EndFlyingHawk = 13,
    EndVoid = 14,
}
