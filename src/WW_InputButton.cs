/*
 * Controller wrapper for a text input that edits the selected player name: Cancel restores the
 * stored name, Enter stores a non-empty entry, and both then move selection to the Enter
 * neighbour.
 */
using System;
using UnityEngine;

[AddComponentMenu("WW/InputButton")]
public class WW_InputButton : Pressable
{
    public WW_UIEventHandler WwUIEventHandler;
	
    public UIInput UIInput;

    void OnSelect(bool isSelected)
    {
        if (isSelected)
        {
            WwUIEventHandler.CurrentPressable = this;
        }
    }

    public override void ControllerHover(bool isSelected)
    {
        SendMessage("OnSelect", isSelected);
    }

    
    public override void ControllerClick()
    {
        if (PressableEnter != null)
        {
            UICamera.selectedObject = PressableEnter.gameObject;
        } 
    }

    public override void LeftPressed()
    {
        // Directions do not change UICamera's selection; they call the neighbour's
        // ControllerHover, and unlike the other buttons there is no active check.
        if(PressableOnLeft != null)
            PressableOnLeft.ControllerHover(true);
    }

    public override void RightPressed()
    {
        if (PressableOnRight != null)
            PressableOnRight.ControllerHover(true);
    }

    public override void UpPressed()
    {
        if (PressableOnUp != null)
            PressableOnUp.ControllerHover(true);
    }

    public override void DownPressed()
    {
        if (PressableOnDown != null)
            PressableOnDown.ControllerHover(true);
    }

    public override void CancelPressed()
    {
        //cancels the entered values for this input field
        UIInput.value = GameData.Current.SelectedPlayerName;
        ControllerClick();
    }

    public override void EnterPressed()
    {
        // An empty entry is not saved, so the previous name stays in GameData.
        if(!UIInput.value.Equals(string.Empty))
            GameData.Current.SelectedPlayerName = UIInput.value;

        ControllerClick();
    }
	
}
