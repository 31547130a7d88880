/*
 * Chains dialogs. When this dialog finishes, the next dialog starts after a 0.8-second pause; if
 * no next dialog is set, player input and collision are turned back on instead.
 */
using System;
using UnityEngine;

[Serializable]
public class ch0_over2_dialog2ghosts_next : TriggerDialogFinished
{
    public TriggerDialog nextDialog;

    public ch0_over2_dialog2ghosts_next()
    {
    }

    public override void dialogFinished()
    {
        if ((nextDialog != null)) StartCoroutine(nextDiagStart());
        else Player.disableInputAndCollision(false);
    }

    public virtual System.Collections.IEnumerator nextDiagStart()
    {
        yield return new WaitForSeconds(0.8f);
        nextDialog.activateTrigger();
    }
}
