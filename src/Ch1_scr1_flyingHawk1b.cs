/*
 * On first entry, deactivates itself, turns form switching back off, logs the entry and destroys
 * itself; later entries return false.
 */
using System;
using UnityEngine;

[Serializable]
public class Ch1_scr1_flyingHawk1b : TriggerBasic
{
	public Ch1_scr1_flyingHawk1b()
	{
	}

	public override bool triggerEnter ()
	{
		if (!triggerEntered) {
			isActive = false;
			Player.canSwitchForm = false;
			Debug.Log ("(+)triggerEnter" + " (" + GetType ().ToString () + ")");
			destroy ();
			return true;
		} else {
			return false;
		}
	}
}
