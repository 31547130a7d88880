/*
 * Saves "y" once the crypt trigger dispatches "done"; loading deactivates that trigger, whatever
 * the array holds.
 */
using UnityEngine;
using System;

[Serializable]
public class Ch1_scr2_marcus1_save : SavedData
{
    public override void dispatchEvent(string evt)
    {
        base.dispatchEvent(evt);
        if (evt == "done")
            stringToSave = "y";
    }
   
    public override void loadMyState(string[] arr)
    {
        Ch1_scr2_marcus1 myT = this.GetComponent<Ch1_scr2_marcus1>();
        myT.isActive = false; //hide message
    }
}
