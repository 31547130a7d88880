/*
 * Plays a random clip from dropClipsHere at random intervals, each with a random volume and stereo
 * pan. A countdown, first set in Awake, drops by frame time. When it reaches zero, a clip plays
 * and a new wait between waitTimeMin and waitTimeMax is drawn.
 */
using UnityEngine;

[System.Serializable]
public class WW_ScareAudio : MonoBehaviour
{
	public string dropClips="--- Right bellow here ---";
	
	public AudioClip[] dropClipsHere;
	
	public string timeDescription="--- In seconds: ---";
	public float waitTimeMin;
	
	public float waitTimeMax=1.0f;
	
	public string panDescription="--- From -1.0 to 1.0 ---";
	public float panRangeMin;
	
	public float panRangeMax;
	
	public string volumeDescription="--- From 0.0 - 1.0 ---";
	public float volumeMin=0.5f;
	
	public float volumeMax=1.0f;
	
	public string additionalOptions="--- ---";
	public string dontInterruptDesc="--- New sound only if not already playing: ---";
	public bool dontInterruptSound = false;
	
	
	private float timer;
	
	public virtual void  Awake (){
		timer = Random.Range(waitTimeMin, waitTimeMax);
	}
	public virtual void  Update (){
		timer -= Time.deltaTime;
		if (timer <= 0){
			
			
			
			// When skipped, the timer is not reset, so the check repeats every frame until the
			// current sound ends.
			if (dontInterruptSound && audio.isPlaying) return;
			
			audio.volume = Random.Range(volumeMin, volumeMax);
		
			audio.pan = Random.Range(panRangeMin, panRangeMax);
			
			audio.clip = dropClipsHere[Random.Range(0, dropClipsHere.Length)];
			
			
			
			audio.Play();
			
			timer = Random.Range(waitTimeMin, waitTimeMax);	
		}	
	}
}
