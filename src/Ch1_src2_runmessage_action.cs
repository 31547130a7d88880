/*
 * When performed, makes the linked run-message save object show its message.
 */
using UnityEngine;

using System;

[Serializable]
public class Ch1_src2_runmessage_action : WW_Game_Action
{
    public Ch1_scr2_runmessage_save trigger;

    public override void perform()
    {
        trigger.showMessage();
    }
}
