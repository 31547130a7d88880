/*
 * Fades a widget's alpha toward 0 or 1 at AlphaDelta per second after FadeIn or FadeOut is called,
 * for example by a broadcast message.
 */
using UnityEngine;

public class FadeInFadeOut : MonoBehaviour
{
    private static float AlphaDelta = 1.5f;

    private bool _isActive;
    private float _targetAlpha;
    private float _currentAlpha;

    public UIWidget WidgetToFade;

    private Color _color;

    private void Start()
    {
        // Starting from the widget's own alpha means the first fade begins where the widget
        // already is.
        _color = WidgetToFade.color;
        _targetAlpha = _color.a;
        _currentAlpha = _color.a;
    }

    private void Update()
    {
        if (!_isActive)
            return;

        _currentAlpha = Mathf.MoveTowards(_currentAlpha, _targetAlpha, AlphaDelta * Time.deltaTime);

        _color.a = _currentAlpha;
        WidgetToFade.color = _color;

        // Update stops changing the widget once the target is reached, until the next fade call.
        if (_currentAlpha == _targetAlpha)
            _isActive = false;
    }

    public void FadeIn()
    {
        _targetAlpha = 1;
        _isActive = true;
    }

    public void FadeOut()
    {
        _targetAlpha = 0;
        _isActive = true;
    }
}
