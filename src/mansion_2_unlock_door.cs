/*
 * Using the door shows an unlocked message, plays a sound, enables the scene-change object and
 * hides this door's object.
 */
using System;
using UnityEngine;

[Serializable]
public class mansion_2_unlock_door : TriggerDoorUse
{
	public GameObject linkToChangeSceneObj;
	public AudioSource audioSc;
	
	public override void useDoor()
	{
		ScreenMessages.showShortMessage( "TRIGGER_DOOR_UNLOCKED" );
		audioSc.Play (); 
		linkToChangeSceneObj.SetActive (true);
		this.gameObject.SetActive (false);
	}
}
