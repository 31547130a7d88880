/*
 * Journal entry button: setting Entry writes its title to the UILabel on child 1, and Left or
 * Right fire name-suffixed actions instead of moving selection.
 */
using UnityEngine;


public class WW_JournalEntryButton : WW_Button
{
    JournalEntry _entry;

    public JournalEntry Entry
    {
        get 
        {
            return _entry; 
        }
        set 
        { 
            _entry = value;
            transform.GetChild(1).GetComponent<UILabel>().text = _entry.Title;
        }
    }
    

	public override void LeftPressed()
	{
        WwUIEventHandler.DoAction(name + "Left");
	}

	public override void RightPressed()
	{
        WwUIEventHandler.DoAction(name + "Right");
	}
}
