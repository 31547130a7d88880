/*
 * Runs the base music trigger only while keyObject is active in the hierarchy.
 */
using UnityEngine;

[System.Serializable]
public class TriggerMusicChange_MarcusRoom : TriggerMusicChange
{
	public GameObject keyObject;
	
	public override bool  triggerEnter (){
		if (keyObject.activeInHierarchy && base.triggerEnter()) return true;
		else return false;
	}
}
