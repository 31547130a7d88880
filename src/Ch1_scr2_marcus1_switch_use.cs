/*
 * Opens or closes the linked door when the switch moves up or down, then, if the player is
 * possessing the switch, pulls them out of it.
 */
using UnityEngine;
using System.Collections;

using System;

[Serializable]
public class Ch1_scr2_marcus1_switch_use : TriggerSwitchUse
{
    public TriggerDoor doorTrigger;
    public bool markAsMarcusChasingMe;

    public TriggerPossess possessable;

    public override void SwitchUp(bool forced)
    {
        doorTrigger.openDoor(forced);

        this.StartCoroutine(getOutIfPossessed());
    }

    public override void SwitchDown(bool forced)
    {
        doorTrigger.closeDoor(forced);

        this.StartCoroutine(getOutIfPossessed());
    }

    #region GET OUT AUTOMATICALLY IF POSSESSED (takes time to access possess script)
    public virtual IEnumerator getOutIfPossessed()
    {
        // access ancestor possess trigger, try to get out from there

        TriggerSwitch possTrigg = this.GetComponent<TriggerSwitch>();

        // When the switch is not possessed, the coroutine ends without doing anything.
        if (possTrigg.isPossessed)
        {
            // Normally there is a half-second wait before leaving. With markAsMarcusChasingMe set,
            // it leaves at once and also sets the switch trigger inactive.
            if (!markAsMarcusChasingMe)
                yield return new WaitForSeconds(0.5f);
            else
                possTrigg.isActive = false;

            possTrigg.leavePossessedItem(false);

            // Player input and collision come back only after the possessed item has been left.
            Player.disableInputAndCollision(false);
        }
    }
    #endregion GET OUT AUTOMATICALLY IF POSSESSED (takes time to access possess script)
}
