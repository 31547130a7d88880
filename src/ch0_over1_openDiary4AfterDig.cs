/*
 * When performed, this waits two seconds, then reads saved-data slot 156. It fires the linked note
 * only if the slot's first entry is not NA and the note is still active.
 */
using System;
using UnityEngine;

[Serializable]
public class ch0_over1_openDiary4AfterDig : WW_Game_Action
{
    public TriggerNote noteLink;

    public ch0_over1_openDiary4AfterDig()
    {
    }

    public override void perform()
    {
        StartCoroutine(readNote());
    }

    public virtual System.Collections.IEnumerator readNote()
    {
        yield return new WaitForSeconds(2f);
        UnityScript.Lang.Array retArr = ((UnityScript.Lang.Array)(System.Array)SavedData.getSavedValue(156));
        if (!object.Equals(retArr[0], "NA") && noteLink.isActive) noteLink.activateTrigger();
    }
}
