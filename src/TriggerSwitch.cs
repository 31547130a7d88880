/*
 * Keeps a two-state switch in step across its sprite, glow, saved data, a linked TriggerSwitchUse
 * and sounds. A human use toggles it, while possession reads ghost up/down input throttled by
 * Player.nextTriggTime; both paths end in TriggerSwitchUp or TriggerSwitchDown. Those set
 * switchState, swap the sprite using the letter cached by loadSwitchSprite, flip the glow
 * vertically and pass the forced flag to switchAction. Only unforced calls play sounds.
 */
using HutongGames.PlayMaker;

using UnityEngine;

[System.Serializable]
public class TriggerSwitch : TriggerPossess {	
	
	
	public bool startWithSwitchUp;
	char switchSpriteID = 'A';
 
	[HideInInspector]
	public bool switchState; //true = UP!
		
		
		
	public tk2dSprite sprite;
	
	public TriggerSwitchUse switchAction;
	public bool switchCanBeUp = true;
	public bool switchCanBeDown = true;

	// switch sound
		public AudioClip[] switchAudioClips;
	
	
	// button sounds (good for level exit) - use one of these or neither
		public AudioSource triggerAudioSource;
		public AudioClip triggeredUpAudio;
		public AudioClip triggeredDownAudio;
	
	private SavedData mySavedData;
	
	

	public override void  Start (){	
		cameraFollowObj = this.transform.parent.gameObject;
		
		base.Start();
		
		mySavedData = this.GetComponent(typeof(SavedData)) as SavedData;
		
		// A fresh start forces the configured state with forced set to true, which updates the
		// visuals, saved data and switchAction but plays no sound.
		if (!loadedFromSavedState){
			if (startWithSwitchUp){
				TriggerSwitchUp(true);
			} else {
				TriggerSwitchDown(true);
			}
		}
		
	}
	
	public override void humanUsesItem(){
		if (switchState){
			TriggerSwitchDown();
		} else {
			TriggerSwitchUp();
		}

		
	}
	
	
	public override void  whilePossessed (){
		
		base.whilePossessed();
		
		if (Time.time < Player.nextTriggTime) return;
		
		// Up is checked before down, and the cooldown is set only when the pressed direction
		// differs from the current state, so holding the current direction does nothing.
		if (HandlePlayerInput.FORCE_UP_GHOST != 0){
			if (!switchState){
				TriggerSwitchUp();
				
				Player.nextTriggTime = Time.time + Player.nextTriggTimePause;
			}
		} else if (HandlePlayerInput.FORCE_DOWN_GHOST != 0){
			if (switchState){
				TriggerSwitchDown();
				
				Player.nextTriggTime = Time.time + Player.nextTriggTimePause;
			}
		}
		
	}
	
	public virtual void TriggerSwitchUp(){
		TriggerSwitchUp(false);
	}
	
	
	
	public virtual void TriggerSwitchUp(bool forced){
		
		// When switchCanBeUp is false the call does nothing and switchState is left unchanged.
		if (switchCanBeUp){
			
			Debug.Log(":TRIGGERS Switch up![" + forced +"] {" + isPossessed +"}");
			switchState = true;
			

			if (mySavedData) mySavedData.dispatchEvent("up");

			
			
			if (loadSwitchSprite()){
				sprite.SetSprite(switchSpriteID + "_switch_on");
			}
			
			Vector3 glowScale = glowSpriteAniGO.transform.localScale;
			// The glow is mirrored vertically: -1 when up, 1 when down.
			glowScale.y = -1;
			glowSpriteAniGO.transform.localScale = glowScale;
			
			if (switchAction) switchAction.SwitchUp(forced);
			
			
			
			if (!forced) {
				//SOUND
				
				playSwitchSound();
				
				
				if (triggerAudioSource && triggeredUpAudio){
					triggerAudioSource.clip = triggeredUpAudio;
					triggerAudioSource.Play();
				}
			}
			
			
			
		}
		
		
		
	}
	
	
	public virtual void TriggerSwitchDown(){
		TriggerSwitchDown(false);
	}
	
	public virtual void TriggerSwitchDown(bool forced){
		
		if (switchCanBeDown){

			Debug.Log(":TRIGGERS Switch down![" + forced +"] {" + isPossessed +"}");
			switchState = false;
	

			if (loadSwitchSprite()){
				sprite.SetSprite(switchSpriteID + "_switch_off");
			}
			
			Vector3 glowScale = glowSpriteAniGO.transform.localScale;
			glowScale.y = 1;
			glowSpriteAniGO.transform.localScale = glowScale;
			
			if (mySavedData) mySavedData.dispatchEvent("down");
			
			if (switchAction) switchAction.SwitchDown(forced);
			
	
			if (!forced) {
					//SOUND

				playSwitchSound();

			
				if (triggerAudioSource && triggeredDownAudio){
					triggerAudioSource.clip = triggeredDownAudio;
					triggerAudioSource.Play();
				}
			}
			

		}
		
	}
	
	public virtual void playSwitchSound(){
			// With no clips configured, no switch sound plays.
			if (switchAudioClips.Length > 0){
				audioSourceLink.clip = switchAudioClips[Random.Range(0, switchAudioClips.Length)];
				audioSourceLink.Play();
			}
			
	}

	
		
	/**ObjectSelector special, gets the id (letter) of the sprite for easy inverting switch sprite
	 */
	public virtual bool loadSwitchSprite(){
		
			// Caches the first letter of the current sprite name so the on/off sprite keeps its
			// variant; a sprite named B_switch_off gives 'B', and SetSprite then receives
			// B_switch_on.
			string myName = sprite.GetCurrentSpriteDef().name;	
			switchSpriteID = myName[0];

		return (switchSpriteID.ToString().Length > 0);
		
		
	}
	
	
}
