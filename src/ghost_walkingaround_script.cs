/*
 * Forwards turn calls to the linked ghost dialog trigger, calling moveGhost with true.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ghost_walkingaround_script : MonoBehaviour
{
    public ch1_gh2_moving_ghost_dialog ghostTrigg;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void turn()
    {
        ghostTrigg.moveGhost(true);
    }
}
