/*
 * The linked scene-change object is hidden on the first Update unless useDoor has already run, and
 * shown whenever the door is used, so a use before that first frame still counts.
 */
using System;
using UnityEngine;

[Serializable]
public class ch0_over1_openConservatoryLock : TriggerDoorUse
{
    public GameObject changeSceneConsDoor;

    private bool usedDoor;

    private bool started;

    public virtual void Update()
    {
        if (!started)
        {
            started = true;
            if (!usedDoor) changeSceneConsDoor.SetActive(false);
        }
    }

    public override void useDoor()
    {
        usedDoor = true;
        changeSceneConsDoor.SetActive(true);
    }
}
