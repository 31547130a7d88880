/*
 * Two seconds after a dialog finishes, activates the nextScene trigger to move to the next scene.
 */
using UnityEngine;
using System.Collections;

public class nextDreamScene : TriggerDialogFinished {


	
	public TriggerChangeScene nextScene;
	
	
	
	
	
	
	
	public override void dialogFinished(){
		StartCoroutine(goAfterPause());
	}

	public virtual IEnumerator goAfterPause() {
	
		yield return new WaitForSeconds ( 2 );
		nextScene.activateTrigger();
	
	
	
	
	
}
}
