/*
 * A popup toggle: each click flips the open flag and fires the name action. While it is open, Up,
 * Down and Cancel are ignored, so selection stays on the popup.
 */
using UnityEngine;

[AddComponentMenu("WW/Popup")]
public class WW_PopupButton : WW_Button
{
    private bool _isSelected;
	
	void OnEnable()
	{
		// Re-enabling always starts closed, even if the object was hidden while open.
		_isSelected = false;
	}
	
    void OnClick()
    {
		if(_isSelected)
		{
			_isSelected = false;
		}
		else 
		{
			_isSelected = true;	
		}
		
        WwUIEventHandler.DoAction(name);
    }
	
	public override void UpPressed()
    {
		if(_isSelected)
		    return;
		
        if (PressableOnUp != null && PressableOnUp.gameObject.activeInHierarchy)
            UICamera.selectedObject = PressableOnUp.gameObject;
    }

    public override void DownPressed()
    {
		if(_isSelected)
		    return;
		
        if (PressableOnDown != null && PressableOnDown.gameObject.activeInHierarchy)
            UICamera.selectedObject = PressableOnDown.gameObject;
    }
	
	public override void CancelPressed()
    {
		if(_isSelected)
		  return;
		
        if (PressableEscape != null && PressableEscape.gameObject.activeInHierarchy)
            UICamera.selectedObject = PressableEscape.gameObject;
		
		WwUIEventHandler.DoAction(name + "Cancel");
    }
}
