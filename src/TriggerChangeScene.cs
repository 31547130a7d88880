using System;
using UnityEngine;

/// <summary>
/// A scene exit. Used by the player's button or by a script, it saves the scene, records the door
/// of the next scene where Elena arrives and goes there through the transition scene with the
/// saving text. In the scene it leads to, the exit whose myDoorId is the saved door is where she
/// starts; a death brings her back to it too.
/// </summary>
[Serializable]
public class TriggerChangeScene : TriggerBasic
{
	public int myDoorId;
	public string sceneToLoad;
	public int doorIdInNextScene;
	public string myButtonText = "TRIGGER_CHANGESCENE";
	
	public override void Start() {
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors(myButtonText, myButton);
		if (myDoorId == SavedSettings.DoorId && Player.humanFormObject) {
			Vector3 pos = Player.humanFormObject.transform.position;
			pos.x = transform.position.x;
			pos.y = transform.position.y;
			Player.humanFormObject.transform.position = pos;
		}
	}
	
	public override void activateTrigger() {
		base.activateTrigger();
		isActive = false;
		Player.disableInputAndCollision(true);
		SavedSettings.DoorId = doorIdInNextScene;
		PlayerPrefs.SetInt("Player" + SavedSettings.PlayerId + "_DoorId", doorIdInNextScene);
		SaveLoadObjectState.saveAllAndClean(true);
		WW_TransitionScene.transitiningTo(sceneToLoad, WW_TransitionScene.SAVING);
	}
}
