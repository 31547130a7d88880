using System.Collections;
using UnityEngine;

[System.Serializable]
public class Ch1_scr2_leftcorner_switch_use : TriggerSwitchUse
{
	public TriggerDoor doorTrigger;

	public Ch1_scr2_leftcorner_switch_use() : base()
	{
	}

	public override void SwitchUp(bool forced)
	{
		doorTrigger.needItemToActivate = false;
		doorTrigger.openDoor(forced);
		// Flags the door as save-restored so it stays open.
		doorTrigger.loadedFromSavedState = true;
		StartCoroutine(waitThenLeave());

	}

	public virtual IEnumerator waitThenLeave()
	{
		yield return new WaitForSeconds(0.5f);
		// The half-second wait lets the door open before the player is ejected and the switch goes
		// inactive.
		// A lever restored from a save or set up at the start holds no ghost to eject.
		if (GetComponent<TriggerSwitch>().isPossessed)
			GetComponent<TriggerSwitch>().leavePossessedItem(false);
		Player.disableInputAndCollision(false);
		GetComponent<TriggerSwitch>().isActive = false;
	}

	public override void SwitchDown(bool forced)
	{

	}
}
