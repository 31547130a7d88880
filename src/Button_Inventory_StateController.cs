/*
 * Shows or hides a glow by broadcasting FadeIn or FadeOut to the glow object and its children; no
 * receiver is required.
 */
using UnityEngine;

public class Button_Inventory_StateController : MonoBehaviour
{
    public GameObject Glow;

    private bool _isInUseState;

    public void ShowGlow()
    {
        Glow.BroadcastMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
    }

    public void HideGlow()
    {
        Glow.BroadcastMessage("FadeOut", SendMessageOptions.DontRequireReceiver);
    }
}
