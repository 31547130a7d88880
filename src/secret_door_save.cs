/*
 * Saves the sibling secret_door_open's state as opened or closed. On load, an opened state replays
 * doorOpened with loaded true, so the door shows as open without the camera and input waits.
 */
using System;

[Serializable]
public class secret_door_save : SavedData
{
    public secret_door_save()
    {
    }

    public override void saveState()
    {
        bool doorOpen = GetComponent<secret_door_open>().doorAlreadyOpen;
        if (doorOpen) stringToSave = "opened";else if (!doorOpen) stringToSave = "closed";
        base.saveState();
    }

    public override void loadMyState(string[] arr)
    {
        secret_door_open door = GetComponent<secret_door_open>();
        if (arr[0] == "opened") StartCoroutine(door.doorOpened(true));
    }
}
