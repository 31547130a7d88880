/*
 * When the dialog ends, starts the flying hawk's exit coroutine, then dispatches "done" to saved
 * data.
 */
using UnityEngine;

using System;

[Serializable]
public class ch1_well_FH_gone : TriggerDialogFinished
{
    public ch1_well_flynghawkghost flyingHawkScript;

    // 1 execute script that flying hawk finished
    public override void dialogFinished()
    {
        StartCoroutine(flyingHawkScript.flyingHawkOut());

        this.GetComponent<SavedData>().dispatchEvent("done");
    }
}
