/*
 * Raising the switch opens the door, flags it as changed via save and disables the possessable. If
 * the possessable is possessed at that moment, a coroutine ejects the ghost after half a second
 * and starts the hawk dialog half a second later. Lowering the switch does nothing.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Ch1_scr1_flyingHawk2_switch : TriggerSwitchUse
{
	public TriggerDoor doorTrigger;
	public TriggerDialog flyingHawkDialog;
	public TriggerPossess possessable;

	public Ch1_scr1_flyingHawk2_switch() : base()
	{
	}
	public override void SwitchUp()
	{
		SwitchUp(false);
	}
	public override void SwitchUp(bool forced)
	{
		doorTrigger.openDoor(forced);
		doorTrigger.doorManipilatedViaSave = true;
		possessable.isActive = false;
		
		// This is checked before possessable is cleared below, and the coroutine only runs after
		// this method returns.
		if (possessable.isPossessed)
			StartCoroutine(waitAndLeave());
		
		possessable.possessable = false;
		Player.canLeavePossessedImmediately = false;
	}

	public virtual IEnumerator waitAndLeave()
	{
		yield return new WaitForSeconds(0.5f);
		possessable.leavePossessedItem(false);
		yield return new WaitForSeconds(0.5f);
		flyingHawkDialog.triggerEnter();
	}

	public override void SwitchDown()
	{
		SwitchDown(false);
	}
	public override void SwitchDown(bool forced)
	{
	}
}
