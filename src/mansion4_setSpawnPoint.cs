using System;
using UnityEngine;

[Serializable]
public class mansion4_setSpawnPoint : WW_Game_Action
{
    public TriggerChangeScene respawnDoorAfterDeath;

    public override void perform()
    {
        Debug.Log(":GAME Setting spawn point to top of stair, mansion4");
        // Key built as "Player<id>_DoorId"; stores which door the player respawns at after death.
        PlayerPrefs.SetInt(("Player" + SavedSettings.PlayerId) + "_DoorId", respawnDoorAfterDeath.myDoorId);
    }
}
