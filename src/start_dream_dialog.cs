/*
 * Runs a timed dream opening from Update. After 1.5 seconds, input is disabled and the camera
 * follows cameraObject. Two seconds later the dialog starts, or input is re-enabled if no dialog
 * is set. perform deactivates the listed possessable triggers, and enableTriggers reactivates
 * them.
 */
using UnityEngine;

//used to start dom dream 1 dialog
public class start_dream_dialog : WW_Game_Action {

	public TriggerDialog dialogLink;
	public GameObject cameraObject;
	public TriggerSwitch[] disablePossessableObjs;

	public override void perform(){
	
	
	Player.holdOffCameraObjectFollowChange = true;
foreach ( TriggerSwitch trig in disablePossessableObjs ) {
									trig.isActive = false;
								}


	
	}
	
	public virtual void enableTriggers(){
	foreach ( TriggerSwitch trig in disablePossessableObjs ) {
									trig.isActive = true;
								}
	
	
	
	}

	private float pause1 = 1.5f;
	private float pause2 = 2;
	
	
	/// <summary>
	/// pause2 counts down only after pause1 reaches zero, so afterPause1 fires once at about 1.5
	/// seconds and afterPause2 once at about 3.5 seconds.
	/// </summary>
	public override void Update () {
		if ( pause1 > 0) {
			pause1 -= Time.deltaTime;
			if (pause1 <= 0) afterPause1();
		} else if ( pause2 > 0 ) {
			pause2 -= Time.deltaTime;
			if (pause2 <= 0) afterPause2();
		}
	}

	public virtual void afterPause1(){
		Player.disableInputAndCollision(true);
		MyCamera.objectToFollow = cameraObject;
		
	}

	public virtual void afterPause2(){
	
	
	if ( dialogLink ) dialogLink.activateTrigger();
	else {
	Debug.Log(":GAME DREAM starts with Dialog - please set a dialog here. Unless testing right now", gameObject);
	Player.disableInputAndCollision (false);
	
	}
	
	}
	


}
