using UnityEngine;

using System;

[Serializable]
public class ch1_well_GH_gone_save : SavedData
{
    public override void dispatchEvent(string evt)
    {
        base.dispatchEvent(evt);
        if (evt == "done")
        {
            // once used, savescript counted as used and hides the trigger
            stringToSave = "y";
        }
    }
    public override void loadMyState(string[] arr)
    {
    }
}
