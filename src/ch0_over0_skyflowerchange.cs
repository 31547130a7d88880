/*
 * On the first frame after Start, this picks which skyflower dialog the TriggerDialog on the same
 * object shows and whether the garden door is open, using the dialog's saved state and the
 * inventory. The branches are tested in order, so a saved SKYFLOWER3 state wins over holding the
 * bouquet, and the bouquet wins over a single flower. When a dialog ends, dialogFinished records
 * SKYFLOWER2 or SKYFLOWER3 and hands control back to the player. openDoor turns on the
 * scene-change trigger or the door trigger, never both, and swaps the door sprite to match.
 */
using System;
using UnityEngine;

[Serializable]
public class ch0_over0_skyflowerchange : TriggerDialogFinished
{
    public GameObject skyflower;

    public TriggerChangeScene changeSceneTrig;

    public tk2dSprite gardenDoorSprite;

    public GameObject gardenDoorSound;

    public TriggerDoor triggerDoor;

    /// <summary>
    /// Set in Start and cleared on the first Update, so the state check runs once, after Start has
    /// fetched diag.
    /// </summary>
    private bool started;

    private TriggerDialog diag;

    private bool doorAlreadyOpen;

    public virtual void Start()
    {
        started = true;
        diag = GetComponent<TriggerDialog>();
    }

    public virtual void Update()
    {
        if (started)
        {
            started = false;

            if (diag.saveMe.getState() == "SKYFLOWER3")
            {
                Debug.Log(("SKYFLOWER state 1, " + diag.saveMe.getState()));
                skyflower.SetActive(false);
                openDoor(true);
            }
            else if (Inventory.getInvItem(ItemPickup.itemType.FLOWERBOUQUET.ToString(), true))
            {
                SteamManager.UnlockAchievement(SteamStatsAndAchievements.Achievement_ID.ACHIEVEMENT_6.ToString());
            	
                Debug.Log(("SKYFLOWER state 2, " + diag.saveMe.getState()));
                diag.dialogID = "SKYFLOWER3";
                diag.needItemToActivate = true;
                diag.itemUsedToActivate = ItemPickup.itemType.FLOWERBOUQUET.ToString();
                diag.FinishDiagItemYes = this;
                openDoor(true);
            }
            else if (Inventory.getInvItem(ItemPickup.itemType.FLOWER1.ToString(), true) || Inventory.getInvItem(ItemPickup.itemType.FLOWER2.ToString(), true))
            {
                Debug.Log(("SKYFLOWER state 3, " + diag.saveMe.getState()));
                diag.dialogID = "SKYFLOWER2A";
                openDoor(true);
            }
            else if (SavedData.getSavedValue(277)[0] == "skyflower" && diag.saveMe.getState() != "SKYFLOWER2")
            {
                Debug.Log("SKYFLOWER state 4, ");
                diag.dialogID = "SKYFLOWER2";
                diag.FinishDiag = this;
            }
            else if (string.IsNullOrEmpty(diag.saveMe.getState()) || diag.saveMe.getState() == "SKYFLOWER")
            {
                Debug.Log(("SKYFLOWER state 5, " + diag.saveMe.getState()));
                diag.dialogID = "SKYFLOWER";
                diag.saveMe.saveState("SKYFLOWER");
                openDoor(false);
            }
            else if (diag.saveMe.getState() == "SKYFLOWER2")
            {
                Debug.Log(("SKYFLOWER state 6, " + diag.saveMe.getState()));
                diag.dialogID = "SKYFLOWER2";
                openDoor(true);
            }

            Debug.LogWarning(diag.dialogID + ">" + diag.saveMe.getState() + "<");
        }
    }

    /// <summary>
    /// Only the SKYFLOWER2 dialog opens the door here. doorAlreadyOpen stops the sound and the save
    /// from repeating when Update has already opened the door.
    /// </summary>
    public override void dialogFinished()
    {
        if (diag.dialogID == "SKYFLOWER2")
        {
            Debug.LogWarning("Skyflower opens door");
            if (!doorAlreadyOpen)
            {
                openDoor(true);
                gardenDoorSound.audio.Play();
                diag.saveMe.saveState("SKYFLOWER2");
            }
        }
        else if (diag.dialogID == "SKYFLOWER3")
        {
            diag.saveMe.saveState("SKYFLOWER3");
        }

        Player.disableInputAndCollision(false);
    }

    public virtual void openDoor(bool open)
    {
        doorAlreadyOpen = open;
        changeSceneTrig.isActive = open;
        triggerDoor.isActive = !open;

        if (open)
        {
            gardenDoorSprite.SetSprite("open");
        }
        else
        {
            gardenDoorSprite.SetSprite("closed");
        }
    }
}
