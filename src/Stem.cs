/*
 * Holds one music layer's AudioSource together with its volume limits and fade state. MusicManager
 * sets the fields and calls FadeUp or FadeDown on each physics step while fadeState asks for it.
 */
using UnityEngine;

[System.Serializable]
public class Stem
{
 	public float initVolume;
 	public float maximumVolume;
 	
 	public AudioSource audioSource;

	[System.Serializable]
	public enum FadeState{
		Chill,
		FadeUp,
		FadeDown
	}
	
	public FadeState fadeState;
	
	public float fadeFactor;
	
	public Stem ()
	{
		fadeState = FadeState.Chill;
	}
	
	public virtual bool isPlaying (){
		return audioSource.isPlaying;
	}
	
	public virtual  void  UpdateVolumeLevel ( float newVolumeMod  ){
		// initVolume is the source's volume at Awake, and newVolumeMod scales it. For example,
		// initVolume 0.8 with a mod of 0.5 gives 0.4.
		maximumVolume = initVolume*newVolumeMod;
		if (audioSource.isPlaying) audioSource.volume = maximumVolume;
		fadeFactor = maximumVolume;
	}
	
	public virtual  void  StartFadeUp (){
		if (!audioSource.isPlaying) {
			audioSource.enabled = true;
			audioSource.volume = 0;
			audioSource.Play();
		}
		fadeState = FadeState.FadeUp;	
	}
	
	public virtual  void  FadeUp (){
		// With fadeFactor equal to maximumVolume, a fade up from silence takes about 1.25 seconds,
		// and FadeDown's 0.4 rate takes about 2.5 seconds.
		if (audioSource.volume < maximumVolume) audioSource.volume += fadeFactor*Time.deltaTime * .8f;
		else {
			fadeState = FadeState.Chill;
		}
	}
	
	public virtual  void  FadeDown (){
		if (audioSource.volume > 0) audioSource.volume -= fadeFactor*Time.deltaTime * .4f;
		else {
			fadeState = FadeState.Chill;
			audioSource.enabled = true;
			audioSource.Stop();
		}
	}
	
	public virtual  void  StartInstant (){
		audioSource.volume = maximumVolume;
		audioSource.Play();
	}
	
	public virtual  void  StartFadeDown (){
		if (audioSource.isPlaying) {
			fadeState = FadeState.FadeDown;
		}
	}
	
	public virtual  void  SyncTo ( Stem toSyncTo  ){
		audioSource.timeSamples = toSyncTo.audioSource.timeSamples;
	}
}
