/*
 * Runs the brightness screen. When enabled it becomes the active UI event handler and loads the
 * saved brightness into the slider. Slider moves tint Sprite, and the save, cancel and back
 * actions store the slider value through SavedSettings and GameData.
 */
using UnityEngine;

public class BrightnessEventHandler : WW_UIEventHandler
{
    public UITexture Sprite;
    public UISlider UISlider;
    
    #region Interface
    public void OnEnable()
    {
        UICamera.selectedObject = CurrentPressable.gameObject;
        WW_UIEventListener.Current.WWUIEventHandler = this;
       
        UISlider.value = SavedSettings.BrightnessValue;
    }

    public override void DoAction(string actionName)
    {
        switch (actionName)
        {
            case "BackButton":
            case "BackButtonCancel":
                BackButtonPushed();
                break;
            case "BrightnessSliderCancel":
            case "BrightnessSliderSave":
                SavedSettings.BrightnessValue = UISlider.value;
                GameData.Current.SaveBrightnessValue();
                break;
        }
    }

    public override void DoAction(string actionName, float val)
    {
        switch (actionName)
        {
            case "BrightnessSlider":
                AdjustBrightness(val);
                break;
        }
    }
    #endregion

    #region Implementation
    private void AdjustBrightness(float val)
    {
        // Blends Color.white and Color.black by val, so val 0.25 gives red, green and blue of
        // 0.25. Alpha stays 1 because both colours have alpha 1.
        var redVal = Color.white.r*val + Color.black.r*(1-val);
        var greenVal = Color.white.g*val + Color.black.g*(1-val);
        var blueVal = Color.white.b*val + Color.black.b*(1-val);
        var alphaVal = Color.white.a*val + Color.black.a*(1-val);
        Sprite.color = new Color(redVal, greenVal, blueVal, alphaVal);
    }
    void BackButtonPushed()
    {
        // Saves before leaving. CurrentPressable is reset so that the next OnEnable selects
        // InitialPressable.
        DoAction("BrightnessSliderSave");
        CurrentPressable = InitialPressable;
        LevelLoader.Current.OpenNewGame();
    }
    #endregion
}
