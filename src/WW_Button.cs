/*
 * Handles pointer and controller input for a general menu button, turning NGUI select and click
 * messages into named actions on the shared event handler. Controller calls reuse the pointer path
 * by sending OnSelect and OnClick to this same object. Direction keys move UICamera's selection to
 * the linked neighbour.
 */
using System;
using UnityEngine;

[AddComponentMenu("WW/Button")]
public class WW_Button : Pressable
{
    public WW_UIEventHandler WwUIEventHandler;

    public WW_Wisp Wisp;
	
    void OnSelect(bool isOver)
    {
        if (isOver)
        {
            // Becoming selected registers this button as the handler's current target and fires
            // the name plus Hover action; on a phone without an active controller it stops there,
            // skipping the OnHover message and the wisp.
            WwUIEventHandler.CurrentPressable = this;
            WwUIEventHandler.DoAction(name + "Hover");
            if (WW_UIEventListener.Current.ActivePlatform.Equals(WW_UIEventListener.Current.PlatformPhone) && !WW_UIEventListener.Current.ActiveController)
            {
                return;
            }

            SendMessage("OnHover", isOver);
        }

        if (Wisp != null)
        {
            if (isOver)
            {
                Wisp.ActivateWisp();
            }
            else
            {
                Wisp.DeActivateWisp();
            }
        }
    }

    void OnClick()
    {
        if (Wisp != null)
        {
            Wisp.DeActivateWisp();
        }
		
		WwUIEventHandler.DoAction(name);

        // After the action, selection moves to the Enter neighbour if one is linked; otherwise it
        // stays here.
        if (PressableEnter != null)
        {
            UICamera.selectedObject = PressableEnter.gameObject;
        } 
    }

    public override void ControllerHover(bool isOver)
    {
        SendMessage("OnSelect", isOver);
    }

    public override void ControllerClick()
    {
        SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    public override void LeftPressed()
    {
        // A missing or inactive neighbour leaves the selection unchanged.
        if(PressableOnLeft != null && PressableOnLeft.gameObject.activeInHierarchy)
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
		
		// The Cancel action fires even when no escape neighbour exists.
		WwUIEventHandler.DoAction(name + "Cancel");
    }

    public override void EnterPressed()
    {
        ControllerClick();
    }
}
