/*
 * When a dialog finishes, this runs the optional start action at once, waits pauseBeforeNextDialog
 * seconds in a coroutine, then runs the optional end action. After that it starts nextDialog.
 * Either action is skipped when it is unassigned, but nextDialog is triggered every time.
 */
using System;
using UnityEngine;

[Serializable]
public class ch0_over2_elena_dial_next : TriggerDialogFinished
{
    public TriggerDialog nextDialog;

    public float pauseBeforeNextDialog;

    public WW_Game_Action additionalActionStart;

    public WW_Game_Action additionalActionEnd;

    public override void dialogFinished()
    {
        if ((additionalActionStart)) additionalActionStart.perform();
        StartCoroutine(goAfterPause());
    }

    public virtual System.Collections.IEnumerator goAfterPause()
    {
        yield return new WaitForSeconds(pauseBeforeNextDialog);
        if ((additionalActionEnd)) additionalActionEnd.perform();
        nextDialog.activateTrigger();
    }
}
