/*
 * Drives rain effects. makeRainDrops starts the particle system, and makeLighting starts an
 * endless loop that flashes the light and plays a random thunder clip.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WW_rain : MonoBehaviour
{
	

	public float offMin = 10;
	public float offMax = 60;
	public float onMin = 0.8f;
	public float onMax = 1.2f;
	
	public Light l;
	public AudioClip[] Thunder;
	public AudioSource lightingAudioSource;
	public AudioSource rainAudioSource;
	public ParticleSystem rainParticle;
	
	public virtual void  makeLighting (){
		StartCoroutine(light());
	}
	
	public virtual void makeRainDrops(){
		rainParticle.Play();
	}
	
	public virtual IEnumerator light() {
		while(true) {
			yield return new WaitForSeconds (Random.Range (offMin, offMax));
			l.enabled = true;
			// Thunder runs in its own coroutine 0.25 to 1.75 seconds after the flash, so the light
			// loop is not held up.
			StartCoroutine(soundfx());
			yield return new WaitForSeconds (Random.Range (onMin, onMax));
			l.enabled = false;
			}
	}
	
	public virtual IEnumerator soundfx(){ 
		yield return new WaitForSeconds(Random.Range(0.25f,1.75f));
		lightingAudioSource.PlayOneShot(Thunder[Random.Range(0,Thunder.Length)]);}

}
