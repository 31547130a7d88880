/*
 * Plays the attached audio source while the player is in the trigger. The volume falls linearly
 * with horizontal distance from this object's x: it is 1 at the same x and 0 at sensitivityRadius.
 * Start only checks that the sensitivity area is a rectangle and clears the button and its
 * message.
 */
using HutongGames.PlayMaker;

using UnityEngine;

[System.Serializable]
public class TriggerStatueSound : TriggerBasic{
	
	float dist = 0.0f;
	
	public override void Start()
	{
		
		if (sensitivityArea != TriggerBasic.sensitivityAreaOpts.rectangle){
			Debug.LogError("GhostAmulet works ONLY inside rectangle (sensitivity is however calculated from inscribed circle. " + this.transform.parent.gameObject.name);
		}
		
		float halfXSize = this.transform.localScale.x/2;
		float halfYSize = this.transform.localScale.y/2;
		float   cornerLength = Mathf.Sqrt(halfXSize*halfXSize + halfYSize*halfYSize); //smallest enscribing circle
		
		myButton  = HandlePlayerInput.KEY_TRIGGER_NA;
		myButtonMsg = "";
		
	}
	
	
	
	public override void LateUpdate ()
	{
		
		if (triggerEntered && Player.activeFormObject) {
			dist = Mathf.Abs(this.gameObject.transform.position.x - Player.activeFormObject.transform.position.x);
			
			if (!audioSourceLink.isPlaying ) {
		
				audioSourceLink.Play();
			
			}
			
			// Example: with a radius of 4, a player 1 unit away gets a volume of 0.75.
			audioSourceLink.volume = 1 - dist/sensitivityRadius;
			
			
		}else if (audioSourceLink.isPlaying ) {
			
			audioSourceLink.Stop();
		}
		
	}
	
}
