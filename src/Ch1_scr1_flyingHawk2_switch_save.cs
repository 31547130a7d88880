/*
 * When its event fires, this records the flag as done. On load it forces the sibling switch up,
 * removes the three dialogs and the extra trigger, and hides the hawk object.
 */
using UnityEngine;

[System.Serializable]
public class Ch1_scr1_flyingHawk2_switch_save : SavedData
{
	public TriggerDialog dialog1;
	public TriggerBasic dialog1Component;
	public TriggerDialog dialog2;
	public TriggerDialog dialog3;
	public GameObject flyingHawk;

	public Ch1_scr1_flyingHawk2_switch_save() : base()
	{
	}
	public override void dispatchEvent(string evt)
	{
		base.dispatchEvent(evt);
		// Every event, whatever its name, stores the same value.
		stringToSave = "done";
	}

	public override void loadMyState(string[] arr)
	{
		var sw = GetComponent<TriggerSwitch>();
		Debug.LogWarning("GOT IT!" + gameObject.name);
		// Marked as restored, so the switch's Start leaves it up.
		sw.loadedFromSavedState = true;
		sw.TriggerSwitchUp(true);
		dialog1.destroy();
		dialog1Component.destroy();
		dialog2.destroy();
		dialog3.destroy();
		flyingHawk.SetActive(false);

	}
}
