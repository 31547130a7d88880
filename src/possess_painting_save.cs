/*
 * Saves "y" when the "done" event arrives. On load, it marks both doors as set by the save before
 * turning the painting, without reading the loaded values.
 */
using System;
using UnityEngine;

[System.Serializable]
public class possess_painting_save : SavedData
{
    public possess_painting triggerPossesPainting;

    public override void dispatchEvent(string evt)
    {
        base.dispatchEvent(evt);
        if (evt == "done")
        {
            stringToSave = "y";
        }
    }

    public override void loadMyState(string[] arr)
    {
        triggerPossesPainting.leftDoor.doorManipilatedViaSave = true;
        triggerPossesPainting.rightDoor.doorManipilatedViaSave = true;
        triggerPossesPainting.turnedPainting(true);
    }
}
