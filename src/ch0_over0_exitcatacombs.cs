/*
 * When performed, a coroutine waits two seconds and then fires the linked note trigger, but only
 * if that note is still active.
 */
using System;
using UnityEngine;

[Serializable]
public class ch0_over0_exitcatacombs : WW_Game_Action
{
    public TriggerNote note;

    public ch0_over0_exitcatacombs()
    {
    }

    public override void perform()
    {
        StartCoroutine(readNote());
    }

    public virtual System.Collections.IEnumerator readNote()
    {
        yield return new WaitForSeconds(2f);
        if (note.isActive) note.activateTrigger();
    }
}
