/*
 * Using the door activates the linked telescope trigger instead of opening anything.
 */
using System;

[Serializable]
public class telescope_unlock : TriggerDoorUse
{
    public TriggerTelescope telescopeLink;

    public override void useDoor()
    {
        telescopeLink.isActive = true;
    }
}
