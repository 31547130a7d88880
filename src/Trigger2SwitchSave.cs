/*
 * Saves a two-switch trigger as used once its done event fires. On load, it deactivates both
 * linked switches and shows them in the on sprite.
 */
using UnityEngine;

[System.Serializable]
public class Trigger2SwitchSave : SavedData {
	
	
	public override void dispatchEvent( string evt ) {
		base.dispatchEvent(evt);
		
		if ( evt == "done" )
			stringToSave = "y";
	}
	
	/// <summary>
	/// Any saved entry means done, so arr is never read here.
	/// </summary>
	public override void loadMyState( string[] arr ) {
		Trigger2Switch trigger = GetComponent<Trigger2Switch>();
		
		trigger.linkToPrimary.isActive = false;
		trigger.linkToSecondary.isActive = false;
		
		trigger.linkToPrimary.GetComponent<tk2dSprite>().SetSprite("A_switch_on"); //beauty matters...
		trigger.linkToSecondary.GetComponent<tk2dSprite>().SetSprite("A_switch_on");//beauty matters...
		
	}
}
