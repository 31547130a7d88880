using System;
using UnityEngine;

[Serializable]
public class Ch1_scr1_cavein_save : SavedData
{
	public Ch1_scr1_cavein_save()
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
		// Base dispatchEvent is not called here, unlike the ghost save; only "done" maps to "k".
		if (evt == "done") {
			stringToSave = "k";
		}
	}

	/*
	 *
	 *
	* THIS OVERRIDING FUNCTION LOADS THE STATE OF THE GRAPHICS AFTER SCENE EVENT
	*
	*/
	public override void  loadMyState (string[] arr)
	{
		// Puts the rubble at endY and turns the trigger off, so Start skips moving it to startY
		// and the cave-in cannot play again.
		var triggerScript = GetComponent<Ch1_scr1_caveinTrigger> ();
		var graphicsPos = triggerScript.caveinGraphics.transform.localPosition;
		graphicsPos.y = triggerScript.endY;
		triggerScript.caveinGraphics.transform.localPosition = graphicsPos;
		triggerScript.isActive = false;
	}
}
