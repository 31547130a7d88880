/*
 * Shows a hold-to-run hint while the player is inside the trigger. Leaving with the player to the
 * right of the trigger's position saves it as done and deactivates it. Leaving on the other side
 * keeps it active.
 */
using UnityEngine;

using System;

[Serializable]
public class Ch1_scr2_runmessage : TriggerBasic
{
    public override void Start()
    {
        // set button in case of emergency for triggerSuggest
        string msg = "HOLD_TO_RUN";
        // The message key gets a suffix on PC, so HOLD_TO_RUN becomes HOLD_TO_RUN_PC.
        if (HandlePlayerInput.ACTIVE_PLATFORM == HandlePlayerInput.PLATFORM_PC)
            msg += "_PC";
        myButton = HandlePlayerInput.KEY_TRIGGER_NA;
        myButtonMsg = ScreenMessages.getFormatedMessageWithColors(msg);
    }

    public override bool triggerEnter()
    {
        if (base.triggerEnter())
        {
            Debug.Log(":TRIGGERS Show Run Message!");

            return true;
        }
        else
            return false;
    }

    public override bool triggerExit()
    {
        // An exit is handled only after an enter has been recorded; otherwise this returns false.
        if (triggerEntered)
        {
            if (Player.humanFormObject.transform.position.x > this.gameObject.transform.position.x)
            {
                Debug.Log(":TRIGGERS (-)triggerExit Run message via left side." + " (" + this.GetType().ToString() + ") {" + ObjParentAndName + "}", this.gameObject);

                this.GetComponent<SavedData>().dispatchEvent("done"); // once only, then hide and save

                this.isActive = false;
            }

            triggerEntered = false;
            // The entered flag is cleared and the trigger is deactivated on either exit side.
            deactivateTrigger();
            
            return true;
        }
        else
            return false;
    }
}
