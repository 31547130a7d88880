/*
 * Saves "y" when the "done" event arrives; any other event only reaches the base handler.
 */
using System;

[System.Serializable]
public class ch2_garden_buford2_save : SavedData
{
	public override void  dispatchEvent(string evt)
	{
		base.dispatchEvent(evt);
		if (evt == "done")
		{
			stringToSave = "y";
		}
	}
	
	
	public override void  loadMyState(string[] arr)
	{
	}
}
