using System;
using UnityEngine;

/*
 * Having this script since I reuse TriggerBasic for this event
 * Instead of creating an abstract class called TriggerBasicReusable
 */
[Serializable]
public class mansion3_unlockMan4door_action : WW_Game_Action
{
	// 1.
	public GameObject trigDoor;
	public GameObject changeScene;

	public override void perform()
	{
		// 1.
		trigDoor.SetActive(false);
		changeScene.SetActive(true);
		active_save save = GetComponent<active_save>();
		// Marks the save as loaded so the door and exit keep this state.
		save.loaded = true;
	}
}
