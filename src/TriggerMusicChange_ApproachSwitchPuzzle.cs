/*
 * Runs the base music trigger only while the linked switch's state is false.
 */
using UnityEngine;

[System.Serializable]
public class TriggerMusicChange_ApproachSwitchPuzzle : TriggerMusicChange
{	
	public TriggerSwitch triggerLink;
	public override bool  triggerEnter (){
		if (triggerLink.switchState == false && base.triggerEnter()) return true;
		else return false;
	}
}
