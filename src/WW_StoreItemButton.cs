/*
 * Store item button whose Left and Right skip disabled items, and whose Enter fires the name
 * action with StoreItemId rather than a click.
 */
using System.Linq;
using UnityEngine;

public class WW_StoreItemButton : WW_Button
{
	public int StoreItemId;
	
	public GameObject TransparentPanel;
	
    public override void LeftPressed()
    {
		Pressable nextPressable = PressableOnLeft;
		
        // The walk follows each neighbour's own link in the same direction and stops at a null or
        // inactive one. With A, then B disabled, then C, Left from A selects C; with no enabled
        // item the selection stays. Each visited neighbour needs a UIButton.
        while(nextPressable != null && nextPressable.gameObject.activeInHierarchy)
		{
			if(nextPressable.GetComponent<UIButton>().isEnabled)
			{				
                UICamera.selectedObject = nextPressable.gameObject;
				break;
			}
			
			nextPressable = nextPressable.PressableOnLeft;
		}
    }

    public override void RightPressed()
    {
        Pressable nextPressable = PressableOnRight;
		
        while(nextPressable != null && nextPressable.gameObject.activeInHierarchy)
		{
			if(nextPressable.GetComponent<UIButton>().isEnabled)
			{
                UICamera.selectedObject = nextPressable.gameObject;
				break;
			}
			
			nextPressable = nextPressable.PressableOnRight;
		}
    }
	
	public void DisableButton()
	{
		GetComponent<UIButton>().isEnabled = false;
		
		//Transparent panel which prevents from button to be clickable
		TransparentPanel.SetActive(true);
	}
	
	public void EnableButton()
	{
		GetComponent<UIButton>().isEnabled = true;
		
		TransparentPanel.SetActive(false);
	}
	
	public override void EnterPressed ()
	{
		WwUIEventHandler.DoAction(name, StoreItemId);
	}
}
