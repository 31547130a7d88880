/*
 * Records the bench's progress as pipe-separated fields: the "moved" event saves "y|n" and the
 * "placed" event saves "y|y".
 */
using System;

[System.Serializable]
public class ch2_garden_bench_save : SavedData
{
	public override void  dispatchEvent(string evt)
	{
		base.dispatchEvent(evt);
		if (evt == "moved")
		{
			stringToSave = "y|n";
		} else if (evt == "placed")
		{
			stringToSave = "y|y";
		}
	}
	
	
	public override void  loadMyState(string[] arr)
	{
		if (!(arr[0] == "y"))
		{
			if (arr[1] == "y")
			{
			}
		}
	}
}
