// Stand-in for the PlayMaker visual scripting plug-in: the game's scripts only import its namespace, HutongGames.PlayMaker.
namespace HutongGames.PlayMaker
{
    /// <summary>A PlayMaker state machine. The game uses none of its members; the type makes the imported namespace exist.</summary>
    public class Fsm
    {
    }
}
