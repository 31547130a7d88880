/*
 * Turns the painting when the possessing player pushes right: it ends possession, animates the
 * root object and plays a sound, then a timed coroutine pans the camera to the doors, opens them
 * and hands control back.
 */
using UnityEngine;
using System.Collections;

public class possess_painting : TriggerPossess {
	
	public TriggerDoor leftDoor;
	public TriggerDoor rightDoor;
	public TriggerCrawl crawlTrigger;
	public TriggerMessage trapdoorMessage;
	
	public AudioSource pictureRotateSnd;
	
	public override void Start () {
		cameraFollowObj = transform.parent.gameObject;
		base.Start();
	}
	
	public override void whilePossessed () {
		base.whilePossessed();
		
		if(HandlePlayerInput.FORCE_RIGHT_GHOST != 0)
		{
			isPossessed = false;
			possessable = false;
			showOrHideGlow(isActive);
			
			// Input and collision stay off until the last step of turningPainting, about four
			// seconds later.
			Player.disableInputAndCollision(true);
			
			transform.root.gameObject.animation.Play();
			
			pictureRotateSnd.Play();
			
			StartCoroutine(turningPainting());
		}
	}
	
	public virtual IEnumerator turningPainting()
	{
		yield return new WaitForSeconds(1f);
		
		GetComponent<SavedData>().dispatchEvent("done");
		
		// Each one-second wait gives the camera time on the doors before they open and again
		// after.
		MyCamera.objectToFollow = leftDoor.gameObject;
		
		yield return new WaitForSeconds(1f);
		
		turnedPainting(false);
		
		yield return new WaitForSeconds(1f);
		
		MyCamera.objectToFollow = cameraFollowObj;
		
		yield return new WaitForSeconds(1f);
		
		leavePossessedItem(false);
		Player.disableInputAndCollision(false);
	}
	
	public virtual void turnedPainting (bool forced) {
		
		isActive = false;
		possessable = false;
		
		// Snaps the root back to identity rotation before opening both doors, passing the forced
		// flag through, and swaps which trigger is active.
		transform.root.gameObject.transform.rotation = Quaternion.identity;
		leftDoor.openDoor(forced);
		rightDoor.openDoor(forced);
		
		crawlTrigger.isActive = true;
		trapdoorMessage.isActive = false;
	}
}
