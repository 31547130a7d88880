/*
 * Fades one AudioSource out and can then destroy its own game object. StartFadeDown sets the fade
 * state only while the source is playing. FixedUpdate then calls FadeDown on each physics step
 * until the volume reaches zero, and at that point the source stops.
 */
using UnityEngine;

[System.Serializable]
public class FancyAudioSource : MonoBehaviour
{
	public AudioSource audioSource;
	
	private float maxVolume;
	
	private Stem.FadeState myFadeState;
	private float fadeFactor=0.5f;
	
	private bool destroyOnStop = false;
	public virtual void  Start (){
		maxVolume = audioSource.volume;
	}
	
	public virtual void  StartFadeDown ( bool killWhenDone  ){
		destroyOnStop = killWhenDone;
		// Kept across scene loads so the fade can finish after a level change.
		if (destroyOnStop) DontDestroyOnLoad(this.gameObject);
		if (audioSource.isPlaying) {
			myFadeState = Stem.FadeState.FadeDown;
			Debug.Log ("yo homie");
		}
	}
	
	public virtual void  FadeDown (){
		if (audioSource.volume > 0) audioSource.volume -= fadeFactor*Time.deltaTime;
		else {
			myFadeState = Stem.FadeState.Chill;
			audioSource.Stop();
			if (destroyOnStop) {
				Debug.Log (transform.name + " killed by fancy audio source ");
				Object.Destroy(gameObject);
			}
		}
	}
	
	public virtual void  FixedUpdate (){
		Debug.Log ("updating " + audioSource.volume);
		if (myFadeState == Stem.FadeState.FadeDown) FadeDown();
	}
}
