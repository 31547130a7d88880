/*
 * Controller and pointer glue for an NGUI slider: each change reported by onChange is forwarded as
 * the name action with the new value. Left and Right step the value. Enter or Cancel fire Save or
 * Cancel actions before leaving to the Enter neighbour.
 */
using UnityEngine;

public class WW_SliderButton: Pressable
{
    public WW_UIEventHandler WwUiEventHandler;
    UISlider _mSlider;
    public AudioClip AudioClip;
	
	void Awake()
	{
		_mSlider = transform.GetComponent<UISlider>();
		EventDelegate.Add(_mSlider.onChange, OnChange);
	}
	
	public void OnChange()
	{
		WwUiEventHandler.DoAction(name, _mSlider.value);
		
		// Check selected object to play sound
		if(UICamera.selectedObject == gameObject)
		{
			// Sound plays only when this slider is the selected object, at a volume equal to the
			// slider value, so changes made elsewhere stay silent.
			NGUITools.PlaySound(AudioClip, _mSlider.value, 1f);
		}
	}
	
	void OnSelect(bool isSelected)
	{
		if(isSelected)
		{
			WwUiEventHandler.CurrentPressable = this;

            WwUiEventHandler.DoAction(name + "Selected", 1f);
		}
		else 
		{
			WwUiEventHandler.DoAction(name + "Selected", 0f);
		}	
	}
	
	
	/// <summary>
	/// Controller hover does nothing here; selection state is reported only through OnSelect.
	/// </summary>
	public override void ControllerHover(bool isHover)
	{
		
	}
	
    public override void ControllerClick()
    {
        if (PressableEnter != null)
        {
            UICamera.selectedObject = PressableEnter.gameObject;
        } 
    }
	
	public override void LeftPressed ()
	{
		// With 5 steps the increment is 1/4 = 0.25; with 0 or 1 steps it is 0.125.
		float step = _mSlider.numberOfSteps > 1 ? 1f / (_mSlider.numberOfSteps - 1) : 0.125f;
		
		_mSlider.value = _mSlider.value - step;	
	}
	
	public override void RightPressed ()
	{
		float step = _mSlider.numberOfSteps > 1 ? 1f / (_mSlider.numberOfSteps - 1) : 0.125f;
		
		_mSlider.value = _mSlider.value + step;
	}

    public override void UpPressed()
    {
        if (PressableOnUp != null)
            UICamera.selectedObject = PressableOnUp.gameObject;
    }

    public override void DownPressed()
    {
        if (PressableOnDown != null)
            UICamera.selectedObject = PressableOnDown.gameObject;
    }
	
	public override void CancelPressed ()
	{
		WwUiEventHandler.DoAction(name + "Cancel");
		
		ControllerClick();
	}

    public override void EnterPressed()
    {
		WwUiEventHandler.DoAction(name + "Save");
		
        ControllerClick();
    }
}
