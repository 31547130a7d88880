/*
 * Keeps the run message's saved state: dispatching an event stores "done", and loading a saved
 * state turns off the sibling Ch1_scr2_runmessage so the message does not show again.
 */
using UnityEngine;

using System;

[Serializable]
public class Ch1_scr2_runmessage_save : SavedData
{
    public override void dispatchEvent(string evt)
    {
        base.dispatchEvent(evt);

        // this is SHARED save script
        // let this script know what to do here
        stringToSave = "done";
    }

    /// <summary>
    /// The loaded values in arr are not read, so loading any saved state hides the message.
    /// </summary>
    public override void loadMyState(string[] arr)
    {
        hideMessage();
    }

    public virtual void hideMessage()
    {
        Debug.Log(":TRIGGER Already showed runmessage, HIDE NOW.");

        Ch1_scr2_runmessage myT = this.GetComponent<Ch1_scr2_runmessage>();
        myT.isActive = false; //hide message
    }

    public virtual void showMessage()
    {
        Debug.Log(":TRIGGER Show runmessage now.");

        Ch1_scr2_runmessage myT = this.GetComponent<Ch1_scr2_runmessage>();
        myT.isActive = true;
    }
}
