/*
 * When performed, this shows the linked message and gives input and collision back to the player.
 */
using System;

[Serializable]
public class telescope_fail : WW_Game_Action
{
    public TriggerMessage triggMsg;

    public override void perform()
    {
        triggMsg.activateTrigger();
        Player.disableInputAndCollision(false);
    }
}
