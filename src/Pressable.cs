/*
 * Abstract base for controller-navigable UI elements: six neighbour links, set per instance, that
 * subclasses move selection to, plus the hover, click and per-key handlers each subclass must
 * implement.
 */
using UnityEngine;

public abstract class Pressable : MonoBehaviour 
{
    public Pressable PressableOnLeft;
    public Pressable PressableOnRight;
    public Pressable PressableOnUp;
    public Pressable PressableOnDown;
    public Pressable PressableEscape;
    public Pressable PressableEnter;
	
    public abstract void ControllerHover(bool isHover);

    public abstract void ControllerClick();    

    public abstract void LeftPressed();

    public abstract void RightPressed();

    public abstract void UpPressed();

    public abstract void DownPressed();

    public abstract void CancelPressed();

    public abstract void EnterPressed();

}
