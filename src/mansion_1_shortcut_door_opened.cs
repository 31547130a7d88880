/*
 * When performed, marks active_save as loaded, activates this object and deactivates the door
 * trigger object.
 */
using UnityEngine;

[System.Serializable]
public class mansion_1_shortcut_door_opened : WW_Game_Action {
	
	public GameObject doorTriggerObj;
	
	public override void  perform (){
		active_save saveThis = GetComponent<active_save>();
		saveThis.loaded = true;
		
		gameObject.SetActive(true);
		doorTriggerObj.SetActive(false);
	}
}
