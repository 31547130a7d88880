using UnityEngine;

/// <summary>
/// Elena, the player: a human body and a ghost form. The form in play is activeFormObject; the
/// camera shows the layers of visibleInHuman while she is human.
/// </summary>
public class Player : MonoBehaviour
{
    public static GameObject activeFormObject;

    /// <summary>
    /// Triggers may fire again only from this time on; leaving a pause puts it nextTriggTimePause
    /// ahead, so the button that closed the pause does not also fire a trigger.
    /// </summary>
    public static float nextTriggTime;
    public static float nextTriggTimePause = 0.5f;

    public LayerMask visibleInHuman = -1;
}
