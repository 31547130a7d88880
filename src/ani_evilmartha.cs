/*
 * Drives the evil Martha animation and its sounds. Update sets the martha_evil_ani clip speed
 * every frame: 0 while the game is paused, 0.15 when martha2 is set, and 1 otherwise. The other
 * methods play the wind, sounds and camera lock, slow the clip and return the camera, or darken
 * the screen and load the Dream3_video scene.
 */
using UnityEngine;
using System.Collections;

public class ani_evilmartha : MonoBehaviour {

	public bool martha2 = false;
	public GameObject evilWind;
	
	public AudioSource passThroughWorthamSnd;
	public AudioSource fadeOutEvilSnd;
	public AudioSource marthaAppearSnd;
	public AudioSource marthaEvilLoop;
	
	public virtual void Update(){
		if ( SavedSettings.IsGamePaused) animation["martha_evil_ani"].speed = 0;
		else if ( martha2 ) animation["martha_evil_ani"].speed = 0.15f;
		else animation["martha_evil_ani"].speed = 1;
	}
	
	public virtual void passThroughWortham(){
		evilWind.SetActive(true);
		passThroughWorthamSnd.Play();
		// Input and collision stay disabled and the camera keeps following this object until other
		// code changes them, such as startMartha2 handing the camera back to the player's active
		// form.
		Player.disableInputAndCollision(true);
		Player.canLeavePossessedImmediately = false;
		MyCamera.objectToFollow = transform.gameObject;
	}
	
	public virtual void marthaAppear(){
		marthaAppearSnd.Play();
		marthaEvilLoop.Play();
	}
	public virtual void marthaEvilLoopStop(){
		marthaEvilLoop.Stop();
	}
	
	public virtual IEnumerator startMartha2(){
		// Nothing happens unless martha2 is set. Update applies the same 0.15 speed on every frame
		// anyway.
		if ( martha2 ) {
		Debug.Log("Slowing down..");
		animation["martha_evil_ani"].speed = 0.15f;
		
		yield return new WaitForSeconds(3.5f);
		MyCamera.objectToFollow = Player.activeFormObject;
	}
	}
	
	public virtual void marthaDisappearSnd(){
		fadeOutEvilSnd.Play();
	}
	
	//loop back around to repeat the dream
	public virtual IEnumerator repeatDream(){

		    	Debug.Log("repeat dream");
   				MyCamera.darkenCamera(1, 999, 2, 1, 0);
   				yield return new WaitForSeconds(2.5f);
				// State is saved only after the 2.5 second wait, so the darkening runs first and
				// the scene change comes last.
				SaveLoadObjectState.saveAllAndClean(true);
				WW_TransitionScene.transitiningTo("Dream3_video", WW_TransitionScene.HIDE_TRANSITION_IMAGE);

	}
}
