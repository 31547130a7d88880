/*
 * Safe zone for a following bush monster: entering tells followerObj the player is safe, and
 * leaving clears that. triggerEntered makes each report happen only on a real state change, and
 * the return value says whether it did. Start replaces the base Start and only sets myButton.
 */
using System;

[System.Serializable]
public class ch2_garden_bush_safezone : TriggerBasic
{
	public ch2_garden_bush_monster followerObj;
	
	public override void  Start()
	{
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
	}
	
	
	public override bool triggerEnter()
	{
		if (!triggerEntered)
		{
			triggerEntered = true;
			if (followerObj)
			{
				followerObj.elenaEntered();
			}
			UnityEngine.Debug.Log(":TRIGGERS (+)triggerEnter" + " (" + this.GetType().ToString() + ") [" + myButton + "] {" + ObjParentAndName + "}");
			return true;
		}
		return false;
	}
	
	
	public override bool triggerExit()
	{
		if (triggerEntered)
		{
			triggerEntered = false;
			if (followerObj)
			{
				followerObj.elenaExited();
			}
			UnityEngine.Debug.Log(":TRIGGERS (-)triggerExit" + " (" + this.GetType().ToString() + ") [" + myButton + "] {" + ObjParentAndName + "}");
			return true;
		}
		return false;
	}
}
