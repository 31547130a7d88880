using System;

[Serializable]
public class Ch1_scr1_anastasio_save : SavedData
{
	public Ch1_scr1_anastasio_save()
	{
	}

	/*
	 *
	 *
	* THIS OVERRIDING FUNCTION MAPS EVENTS TO THE STRINGS TO SAVE
	*
	*/
	public override void  dispatchEvent (string evt)
	{
		base.dispatchEvent (evt);
		// "y" records the ghost scene as done; any other event leaves stringToSave unchanged.
		if (evt == "done") {
			stringToSave = "y";
		}
	}

	/// <summary>
	/// Any restored state counts as done, so the array contents are ignored and the dialog is
	/// marked as having its item.
	/// </summary>
	public override void  loadMyState (string[] arr)
	{
		var trig = GetComponent<TriggerDialog> ();
		trig.haveNeededItem = true;
	}
}
