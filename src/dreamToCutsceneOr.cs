/*
 * Two seconds after a dialog ends, checkObject decides the path. While it is active, it is
 * switched off, state is saved, the screen darkens and videoScene loads. Otherwise input, the
 * camera follow, the dream triggers and the move message are restored.
 */
using UnityEngine;
using System.Collections;

public class dreamToCutsceneOr : TriggerDialogFinished {

	public GameObject checkObject;
	public string videoScene;

	public start_dream_dialog dreamTriggers;
	
	public GameObject elenaMoveMsg;
	
	public override void dialogFinished(){
		StartCoroutine(goAfterPause());
	}

	public virtual IEnumerator goAfterPause(){
		
			yield return new WaitForSeconds(2f);
			
	if (checkObject.activeInHierarchy){
		Debug.Log (":GAME Starting cutscene now...", gameObject);
		// checkObject is switched off before saveAllAndClean runs, so a later call finds it
		// inactive and takes the else branch.
		checkObject.SetActive(false);
		SaveLoadObjectState.saveAllAndClean(true);
   			MyCamera.darkenCamera(1, 999, 2, 1, 0);
			yield return new WaitForSeconds(2.5f);
			WW_TransitionScene.transitiningTo(videoScene, WW_TransitionScene.HIDE_TRANSITION_IMAGE);
		}	else {
			
			Debug.Log (":GAME Cutscene already played. Release Elena to move.", gameObject);
			Player.disableInputAndCollision(false);
			MyCamera.objectToFollow = Player.activeFormObject;
			dreamTriggers.enableTriggers();
			elenaMoveMsg.SetActive(true);
	
		}
	}

}
