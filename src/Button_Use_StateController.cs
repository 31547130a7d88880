/*
 * Shows or hides a glow by activating or deactivating its object outright, with no fade in
 * between.
 */
using UnityEngine;

public class Button_Use_StateController : MonoBehaviour
{
    public UIButton Button;
    public UISpriteAnimation Animation;
    public GameObject Glow;

    private bool _isInUseState;

    public void ShowGlow()
    {
        Glow.SetActive(true);
    }

    public void HideGlow()
    {
        Glow.SetActive(false);
    }

    public void SwitchToUseButton()
    {
    }

    public void SwitchToInspectButton()
    {
    }
}
