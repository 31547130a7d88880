/*
 * A message trigger that deactivates itself once the player leaves it.
 */
using UnityEngine;

[System.Serializable]
public class ch1_scr1_ouyaDpad : TriggerMessage
{
	public ch1_scr1_ouyaDpad() : base()
	{
	}
	public override bool triggerExit()
	{
		isActive = false;
		return base.triggerExit();
	}
}
