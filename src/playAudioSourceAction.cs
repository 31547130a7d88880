/*
 * A game action that plays audioSource when playOrStop is true and stops it otherwise.
 */
using UnityEngine;

public class playAudioSourceAction : WW_Game_Action {

	public AudioSource audioSource;
	
	public bool playOrStop = true;
	
	public override void perform(){
		if (playOrStop) audioSource.Play();
		else audioSource.Stop();
	}


}
