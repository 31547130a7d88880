/*
 * Selectable text entry that mirrors WW_Button's navigation without a wisp or hover action.
 * Clicking moves selection to the Enter neighbour first and then fires an action named by the
 * object's tag, not its name. Cancel fires the name plus Cancel action.
 */
using UnityEngine;

public class WW_Text : Pressable
{
    public WW_UIEventHandler WwUIEventHandler;

    void OnSelect(bool isOver)
    {
        if(isOver)
        {
            WwUIEventHandler.CurrentPressable = this;
        }
    }

    void OnClick()
    {
        if (PressableEnter != null)
        {
            UICamera.selectedObject = PressableEnter.gameObject;
        } 
				
        WwUIEventHandler.DoAction(gameObject.tag);
    }

    public override void ControllerHover(bool isOver)
    {
        // Controller hover reuses the pointer path, so only selecting sets this as the handler's
        // current target; deselecting does nothing.
        SendMessage("OnSelect", isOver);
    }

    
    public override void ControllerClick()
    {
        SendMessage("OnClick", gameObject, SendMessageOptions.DontRequireReceiver);
    }

    public override void LeftPressed()
    {
        // Direction keys move selection only to a linked neighbour that is active in the
        // hierarchy.
        if (PressableOnLeft != null && PressableOnLeft.gameObject.activeInHierarchy)
            UICamera.selectedObject = PressableOnLeft.gameObject;
    }

    public override void RightPressed()
    {
        if (PressableOnRight != null && PressableOnRight.gameObject.activeInHierarchy)
            UICamera.selectedObject = PressableOnRight.gameObject;

    }

    public override void UpPressed()
    {
        if (PressableOnUp != null && PressableOnUp.gameObject.activeInHierarchy)
            UICamera.selectedObject = PressableOnUp.gameObject;
    }

    public override void DownPressed()
    {
        if (PressableOnDown != null && PressableOnDown.gameObject.activeInHierarchy)
            UICamera.selectedObject = PressableOnDown.gameObject;
    }

    public override void CancelPressed()
    {

        if (PressableEscape != null && PressableEscape.gameObject.activeInHierarchy)
            UICamera.selectedObject = PressableEscape.gameObject;

        WwUIEventHandler.DoAction(name + "Cancel");
    }

    public override void EnterPressed()
    {
        ControllerClick();
    }

}
