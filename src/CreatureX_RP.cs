/*
 * A reaction point on a creature's child object that runs optional actions when the creature
 * arrives, on every frame while it is active, and when it leaves. RP_Arrive sets the flag that
 * Update checks before calling RP_Stay, and RP_Leave clears it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CreatureX_RP : MonoBehaviour
{
    public WW_Game_Action actionOnArrive;
    public WW_Game_Action actionOnStay;
    public WW_Game_Action actionOnLeave;

    public CreatureX linkToCreatureParent;

    public int RP_ID;
    private bool isActive;

    public virtual void Awake()
    {
        linkToCreatureParent = transform.parent.gameObject.GetComponent<CreatureX>();
    }

    public virtual void Update()
    {
        if (isActive)
        {
            RP_Stay();
        }
    }

    public virtual bool RP_Arrive()
    {
        Debug.Log(":MONSTER RP_arrive " + RP_ID);
        isActive = true;
        if (actionOnArrive)
        {
            actionOnArrive.perform();
            // The return value tells the caller whether an arrive action ran.
            return true;
        }
        return false;
    }

    public virtual void RP_Stay()
    {
        if (actionOnStay)
        {
            actionOnStay.perform();
        }
    }

    public virtual void RP_Leave()
    {
        isActive = false;
        if (actionOnLeave)
        {
            Debug.Log(":MONSTER RP_Leave " + RP_ID);
            actionOnLeave.perform();
        }
    }
}
