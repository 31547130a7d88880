/*
 * Fades a red and a blue glow sprite and swaps a button's sprite and transition animation between
 * two forms. ShowGlow and HideGlow only set a target alpha; Update moves each glow toward its
 * target at AlphaDelta per second and writes it to the sprite.
 */
using UnityEngine;

public class Button_ChangeForm_StateController : MonoBehaviour
{
    public UIButton Button;
    public UISpriteAnimation Animation;
    public UISprite RedGlow;
    public UISprite BlueGlow;

    /// <summary>
    /// Alpha change per second, so a full fade from 0 to 1 takes about 0.67 s.
    /// </summary>
    private static float AlphaDelta = 1.5f;

    /// <summary>
    /// Targets and current alphas are static, so every instance of this component shares one pair
    /// of glow states.
    /// </summary>
    private static float _redGlowTargetAlpha = 0;
    private static float _blueGlowTargetAlpha = 0;

    private static float _redGlowCurrentAlpha = 0;
    private static float _blueGlowCurrentAlpha = 0;

    /// <summary>
    /// One white color is reused for both glows, and only its alpha is rewritten before each
    /// assignment.
    /// </summary>
    private static Color _color = new Color(1, 1, 1, 0);

    private void Update()
    {
        if (_redGlowCurrentAlpha != _redGlowTargetAlpha)
        {
            _redGlowCurrentAlpha = Mathf.MoveTowards(_redGlowCurrentAlpha, _redGlowTargetAlpha, AlphaDelta * Time.deltaTime);
            _color.a = _redGlowCurrentAlpha;
            RedGlow.color = _color;
        }

        if (_blueGlowCurrentAlpha != _blueGlowTargetAlpha)
        {
            _blueGlowCurrentAlpha = Mathf.MoveTowards(_blueGlowCurrentAlpha, _blueGlowTargetAlpha, AlphaDelta * Time.deltaTime);
            _color.a = _blueGlowCurrentAlpha;
            BlueGlow.color = _color;
        }
    }

    public void ShowGlow(bool isRed)
    {
        if (isRed)
            _redGlowTargetAlpha = 1;
        else
            _blueGlowTargetAlpha = 1;
    }

    public void HideGlow(bool isRed)
    {
        if (isRed)
            _redGlowTargetAlpha = 0;
        else
            _blueGlowTargetAlpha = 0;
    }

    public void SwitchToHumanButton()
    {
        Button.normalSprite = "HUD_SpectralButton_HumanForm_Default";
        Animation.namePrefix = "ANI_SpectralTransition_EngageSpectral_";
        Animation.enabled = true;
        Animation.Reset();
    }

    public void SwitchToSpectralButton()
    {
        Button.normalSprite = "HUD_SpectralButton_SpectralForm_Default";
        Animation.namePrefix = "ANI_SpectralTransition_DisengageSpectral_";
        Animation.enabled = true;
        Animation.Reset();
    }
}
