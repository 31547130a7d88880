/*
 * When a dialog finishes, darkens the camera, waits 2.5 seconds and then transitions to voidScene
 * without the transition image.
 */
using UnityEngine;
using System.Collections;

public class goToVoid : TriggerDialogFinished {

	public string voidScene;
	

	
	public override void dialogFinished(){
		StartCoroutine(goAfterPause());
	}

	public virtual IEnumerator goAfterPause(){
		MyCamera.darkenCamera(1, 999, 2, 1, 0);
   		yield return new WaitForSeconds(2.5f);
   		WW_TransitionScene.transitiningTo(voidScene, WW_TransitionScene.HIDE_TRANSITION_IMAGE);
	}

}
