/*
 * Plays a randomly picked clip while the player is inside this trigger, with the volume set every
 * frame from soundCurve by how close the active player form is to the centre. Start derives the
 * area's extent from the transform's scale. triggerEnter picks the clip on first entry, and
 * LateUpdate starts, adjusts or stops the shared audioSourceLink.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[System.Serializable]
public class TriggerSoundArea : TriggerBasic
{
	
	
	public AudioClip[] soundClips;
	public AnimationCurve soundCurve = AnimationCurve.Linear(0, 0, 1, 1);
	

	
	public bool horizontalOnly;
	public bool verticalOnly;
	
	float halfXSize = 0.0f;
	float halfYSize = 0.0f;
	
		
	public override void Start()
	{

		
				halfXSize = this.transform.localScale.x/2; 
				halfYSize = this.transform.localScale.y/2;
		
				// horizontalOnly is checked first, so if both flags are set the area behaves as
				// horizontal only.
				if (horizontalOnly){
					sensitivityRadius = halfXSize;
				} else if (verticalOnly){
					sensitivityRadius = halfYSize;
				} else {
					// Example: a scale of 6 by 8 gives halves of 3 and 4, so the radius is 5.
					sensitivityRadius = Mathf.Sqrt(halfXSize*halfXSize + halfYSize*halfYSize); //smallest enscribing circle
				}
	
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		

		
		if (soundClips.Length == 0){
			Debug.LogError("Assign at least 1 audio clip to TriggerSoundArea (GameObject:" + gameObject.name + ")", gameObject);
		}

	}
	
		
	public override void LateUpdate ()
	{
		
		if (triggerEntered && isActive && Player.activeFormObject){
		
			float dist =0.0f;
			float vol=0.0f;
			if (horizontalOnly){
				
				dist =  Mathf.Abs(this.transform.position.x - Player.activeFormObject.transform.position.x);
				// Distance is normalised so the centre maps to curve time 1 and the edge to 0;
				// with a half width of 3, a player 1.5 units away evaluates the curve at 0.5.
				vol = soundCurve.Evaluate(1- dist / halfXSize);
				
			} else if (verticalOnly) {
				dist =  Mathf.Abs(this.transform.position.y - Player.activeFormObject.transform.position.y);
				vol = soundCurve.Evaluate(1- dist / halfYSize);
			} else {
				dist = Vector2.Distance(this.transform.position, Player.activeFormObject.transform.position);
				vol = soundCurve.Evaluate(1- dist / sensitivityRadius);
			}
	
			
			
			if (!audioSourceLink.isPlaying ) {
		
				audioSourceLink.Play();
			
			}
			
			
			audioSourceLink.volume =  vol;
	
	} else {
		audioSourceLink.Stop();
		}
		
	}
	
	
	public override bool triggerEnter()
	{


		
		if (!triggerEntered){
			Debug.Log(":TRIGGERS (+)triggerEnter" + " (" + this.GetType() + ")");
			triggerEntered = true;
			
			fetchNewClip();

			
			
			return true;
		} else {
			return false; //triper already entered
		}
		
	}
	
	
	public virtual void fetchNewClip(){
		audioSourceLink.clip = soundClips[Random.Range(0, soundClips.Length)];
	}
	
	
	public override void deactivateTrigger()
	{
		audioSourceLink.Stop();
		base.deactivateTrigger();
	}


}
