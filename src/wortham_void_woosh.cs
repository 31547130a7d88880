/*
 * After the dialog ends, waits 1.5 s, then plays the particles and the audio on particlesObj. It
 * hides Wortham 1 s later and triggers the scene change after 3 more seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class wortham_void_woosh : TriggerDialogFinished {
	
	
	public ParticleSystem particles;
	public GameObject particlesObj;
	public TriggerChangeScene nextScene;
	public GameObject worthamObj;
	
	public override void dialogFinished() {
		
		
		StartCoroutine(performWithYield());
		
	}
	
	public virtual IEnumerator performWithYield() {
		
		yield return new WaitForSeconds(1.5f);
		particles.Play(true);
		particlesObj.audio.Play();
		yield return new WaitForSeconds(1.0f);
		
		worthamObj.SetActive(false);
		
		yield return new WaitForSeconds(3.0f);
		
		nextScene.activateTrigger();
		
	}
	
}
