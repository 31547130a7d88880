/*
 * When the player enters its area, shakes the camera with the configured values, optionally
 * darkens the screen, plays its sound and optional particles, and reports "done" to any attached
 * SavedData. With happensOnce set, it then destroys itself, so it fires only once.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerShakeCamera : TriggerBasic
{
	//trigger animation
	public float intensity;
	public float duration;
	public float offset;
	
	public bool happensOnce=true;
	
	public bool alsoDarkenScreen=false;
	
	public ParticleSystem particleEffect;
	
	public TriggerShakeCamera(){
		// The constructor gives offset a starting value of 0.2; the darken call uses half of it.
		offset = 0.2f;
	}

	//------------------
	// INIT
	//------------------
	public override void Start() {
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = "";
	}

	//------------------
	// dispatched by HandlePlayerInput, onInteraction!
	//------------------
	public override bool triggerEnter(){
		if (base.triggerEnter()){
			
			(HandlePlayerInput.Current.VirtualController.GetComponent<VirtualController>()).InspectButton.SwitchToUseButton();
			
			
			MyCamera.shakeCamera(intensity,duration,offset);
			// The darken strength is 15 times the shake intensity, and the duration is split into
			// fifths: intensity 0.1 and duration 5 give strength 1.5, three 1-second phases and
			// offset 0.1.
			if(alsoDarkenScreen)
				MyCamera.darkenCamera(15*intensity,duration/5,duration/5,duration/5,offset/2);
			
			//play sound
			audioSourceLink.Play();
			
			//play particle if any
			if(particleEffect) particleEffect.Play(true);
			
			//save trigger
			SavedData mySaveData = this.GetComponent<SavedData>();
			// SavedData is optional here, so "done" is sent only when the component exists.
			if(mySaveData) mySaveData.dispatchEvent("done");
			//----------
			
			if(happensOnce) destroy();											//destroy trigger
			
			return true;
		}
		return false;
	}
}
