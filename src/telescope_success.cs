/*
 * When performed, this starts the linked secret door's opening coroutine on this component, not on
 * the door itself.
 */
using System;

[Serializable]
public class telescope_success : WW_Game_Action
{
    public secret_door_open doorStartOpenScript;

    public override void perform()
    {
        pauseAndGo();
    }

    public virtual void pauseAndGo()
    {
        StartCoroutine(doorStartOpenScript.doorStartOpening());
    }
}
