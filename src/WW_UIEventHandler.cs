/*
 * Base for screen handlers that forward directional, enter and cancel input to the selected
 * Pressable, falling back to InitialPressable when none is set. Each input first passes a shared
 * throttle: a controller press blocks further input for 0.25 seconds, while other presses add no
 * delay. Subclasses override the DoAction overloads to react to named actions.
 */
using UnityEngine;

public abstract class WW_UIEventHandler : MonoBehaviour {

	public Pressable CurrentPressable;
	public Pressable InitialPressable;
    /// <summary>
    /// Static, so all handlers share one throttle; input that arrives before this time is ignored.
    /// </summary>
    public static double lastPressTime = 0;
	
	public virtual void DoAction(string actionName) {	}

	public virtual void DoAction(string actionName, float val) { }

	public void CheckPressable()
	{
	    if (CurrentPressable == null)
	        CurrentPressable = InitialPressable;
	}

    public void DownPressed()
    {
        DownPressed(false);
    }
	
	public void DownPressed(bool controller) {
	    if (checkTimer(controller))
	    {
	        CheckPressable();
	        CurrentPressable.DownPressed();
	    }
	}

    public void UpPressed()
    {
        UpPressed(false);
    }

	public void UpPressed(bool controller)
	{
	    if (checkTimer(controller))
	    {
	        CheckPressable();
	        CurrentPressable.UpPressed();
	    }
	}
	
	public void RightPressed() {
        RightPressed(false);
	}

	public void RightPressed(bool controller) {
	    if (checkTimer(controller))
	    {
	        CheckPressable();
	        CurrentPressable.RightPressed();
	    }
	}
	
	public void LeftPressed() {
        LeftPressed(false);
	}

	public void LeftPressed(bool controller) {
        if (checkTimer(controller))
	    {
	        CheckPressable();
	        CurrentPressable.LeftPressed();
	    }
	}

    public void CancelPressed()
    {
        CancelPressed(false);
    }
	
	public void CancelPressed(bool controller)
	{
	    if (checkTimer(controller))
	    {
	        CheckPressable();
	        CurrentPressable.CancelPressed();
	    }
	}

    public void EnterPressed()
    {
        EnterPressed(false);
    }

	public void EnterPressed(bool controller)
	{
	    if (checkTimer(controller))
	    {
	        CheckPressable();
	        CurrentPressable.EnterPressed();
	    }
	}

    /// <summary>
    /// A controller press at t = 10.0 sets the limit to 10.25, so presses before then return false.
    /// A non-controller press sets the limit to the current time and so blocks nothing after it.
    /// </summary>
    private bool checkTimer(bool controller)
    {
        if (Time.time < lastPressTime)
            return false;

        if (controller)
            lastPressTime = Time.time + 0.25;
        else
            lastPressTime = Time.time;

        return true;
    }


    /// <summary>
    /// Applies the same 0.25-second lockout without any press.
    /// </summary>
    public static void resetTimer()
    {
        lastPressTime = Time.time + 0.25;
    }
}
