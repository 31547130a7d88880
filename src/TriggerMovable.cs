using System;
using UnityEngine;

/// <summary>
/// Crate the human can push and the ghost can possess; the physical body is a sibling of this
/// trigger under the same parent.
/// </summary>
[Serializable]
public class TriggerMovable : TriggerPossess
{
	public bool canMoveUpAndDown=false;
	[HideInInspector]
	public GameObject reactArea;	//the crate body, tested against floor switches
	private bool pushing=false;
	public AudioSource draggFloorAudio;
	public Vector3 movablePosition;
	public bool readInput=true;
	
	//------------------
	// INIT
	//------------------ 	
	public override void Start() {
		
		//find BoxCollider within parent object - bboth mine root is finally used as a rigididy body and action area
		foreach (Transform t in this.transform.parent) {
			GameObject g = t.gameObject;
			if(g.GetComponent<BoxCollider>())
			{
				// The first sibling with a BoxCollider becomes both the camera target and the
				// moved body; sibling order decides which one is picked.
				cameraFollowObj = g;
				break;
			}
		}
		if (!cameraFollowObj) Debug.LogError("This movable doesn't have BoxCollider attached (couldn't find it)!"+this.transform.parent.gameObject.name,this.gameObject);
		reactArea = cameraFollowObj;
		
		//-------------
		movablePosition = this.transform.parent.gameObject.transform.position; //for play sound dependign on movment		
		//-------------
		
		base.Start();
		
		//create buttonMsg
		myButton = interactBtnHuman+"";
	    // The prompt uses the human button, since pushing is a human action.
	    myButtonMsg = ScreenMessages.getFormatedMessageWithColors(msgHuman, myButton);
		
		//vars
		pushing = false;
		// The rectangle-only rule is logged, not enforced; a circle area still runs.
		if (sensitivityArea == sensitivityAreaOpts.circle) {
			Debug.LogError ("Sorry, TriggerMovable supports only 'rectangle' as it 'sensitivity area'. In object: "+this.transform.root.gameObject.name);
		}
	}

	/// <summary>
	/// The drag sound plays while the parent moves more than 0.007 units per physics step in XY,
	/// and stops otherwise.
	/// </summary>
	public override void FixedUpdate(){
		Vector3 movableNewPos = this.transform.parent.gameObject.transform.position;
						
		// With no clip, the else branch never runs either, so Stop is skipped.
		if(draggFloorAudio.clip)
		if(Vector2.Distance(new Vector2(movableNewPos.x,movableNewPos.y),new Vector2(movablePosition.x,movablePosition.y))>0.007f)
		{
			
			if(!draggFloorAudio.isPlaying) {
				draggFloorAudio.Play();
			}
		}
		else
		{
			draggFloorAudio.Stop();
		}		
		// The position is stored every step, so the threshold compares consecutive frames, not
		// distance from the start.
		movablePosition=movableNewPos;
	}
	
	//------------------
	// dispatched by HandlePlayerInput
	//------------------	
	public override void activateTriggerHuman(){
		//-
		//-start pushing
		//-
		if (pushing==false){
			//let player know, that we remove these first message
			ScreenMessages.removeMessages();
			
			// The flag toggles: the first press grabs the crate, the second releases it.
			pushing=true;//set flag
			Player.dragObject = this.transform.parent.gameObject;	
			
			//-show next button to push it up
			myButtonMsg = ScreenMessages.getFormatedMessageWithColors(msgHumanWhileUsing, myButton);
			// The push prompt replaces the earlier message that removeMessages cleared.
			ScreenMessages.showInstruction(this,true);
			
			//-change player spped
			Player.speed = Player.speed_pushpull;			
		}
		//-
		//-sid pushing - deactivateTrigger
		//-		
		else if (pushing==true){
			// Start is called again after release to rebuild the human prompt and reset pushing;
			// it also searches for the collider once more.
			deactivateTrigger();
			Start();
			ScreenMessages.showInstruction(this,true);
		}		
	}
	
	//------------------
	// player has deactivated this thing
	//------------------
	public override void deactivateTrigger(){
		// Walking speed is restored before the base class clears the drag object and velocity.
		pushing=false;
		Player.speed = Player.speed_walk;		
		base.deactivateTrigger();
	}
	
	//------------------
	// 	when possesed, trigger calls this method
	//------------------
	public override void activateTriggerGhost(){	
		// dragObject must be set before the base runs, because whilePossessed writes velocity
		// through it.
		Player.dragObject = this.transform.parent.gameObject;	//show also this object for 'ghost control forces'
		
		base.activateTriggerGhost();
	}
	
	//--------------------
	//- when a movable is highlisted - allow player to interact via O button instead of arrow keys
	//--------------------	
	public override bool triggerEnter(){		
		base.triggerEnter();
		
		(HandlePlayerInput.Current.VirtualController.GetComponent<VirtualController>()).InspectButton.SwitchToUseButton();

		// Returns false even after the base handled the entry, so callers never treat a crate
		// entry as consumed.
		return false;
	}
	//--------------------
	//-movable objects will be dragged by the player!	
	//--------------------
	public override void whilePossessed(){
		// With readInput false the ghost cannot steer the crate, and the base's leave checks are
		// skipped too.
		if(!readInput) return;
		
		if(HandlePlayerInput.FORCE_LEFT_GHOST!=0)
		{
			// Left moves the parent body, while right and stop move dragObject; both are the
			// parent after activateTriggerGhost.
			float x =-0.5f;
			Vector3 newVelocity = this.transform.parent.gameObject.rigidbody.velocity;
			newVelocity.x = x;
			this.transform.parent.gameObject.rigidbody.velocity = newVelocity;
		}
		else if(HandlePlayerInput.FORCE_RIGHT_GHOST!=0)
		{
			float x = 0.5f;
			Vector3 newVelocity = Player.dragObject.rigidbody.velocity;
			newVelocity.x = x;
			Player.dragObject.rigidbody.velocity = newVelocity;
		}
		else
		{
			Vector3 newVelocity = Player.dragObject.rigidbody.velocity;
			newVelocity.x = 0;
			Player.dragObject.rigidbody.velocity = newVelocity;
		}
		
		// With canMoveUpAndDown off, vertical velocity is forced to zero every frame.
		if(canMoveUpAndDown)
		if(HandlePlayerInput.FORCE_UP_GHOST!=0)
		{
			float y = 0.5f;
			Vector3 newVelocity = Player.dragObject.rigidbody.velocity;
			newVelocity.y = y;
			Player.dragObject.rigidbody.velocity = newVelocity;
		}
		else if(HandlePlayerInput.FORCE_DOWN_GHOST!=0)
		{
			float y = -0.5f;
			Vector3 newVelocity = Player.dragObject.rigidbody.velocity;
			newVelocity.y = y;
			Player.dragObject.rigidbody.velocity = newVelocity;
		}
		else
		{
			Vector3 newVelocity = Player.dragObject.rigidbody.velocity;
			newVelocity.y = 0;
			Player.dragObject.rigidbody.velocity = newVelocity;
			
		}		
		else
		{
			Vector3 newVelocity = Player.dragObject.rigidbody.velocity;
			newVelocity.y = 0;
			Player.dragObject.rigidbody.velocity = newVelocity;
			
		}

		// The base runs last so the leave keys are still checked after the velocity is set.
		base.whilePossessed();
	}
}
