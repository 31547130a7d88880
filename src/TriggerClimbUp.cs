/*
 * Runs a climb onto a dresser. activateTrigger releases the other triggers, freezes the parent's
 * physics body, makes two referenced colliders solid, locks input and plays ClimbUp. When the
 * animation ends, its callback restores input and moves the player forward and onto the dresser
 * top.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerClimbUp : TriggerBasic {
	
	public TriggerClimbUp ()
	{
		}
	// Use this for initialization
	public override void  Start ()
	{
		myButton = HandlePlayerInput.KEY_TRIGGER_UP;
		myButtonMsg = "ppress " + myButton + " to climb up the dresser.";
	}

    // climbing animation has been played, now move Elena up and close the trigger access
    public virtual void onClimbAniFinished()
    {
        Player.disableInputAndCollision(false);
        WW_ManageTriggersEvents.releaseAllActiveTriggers();
		// The 0.15 offset follows the sprite's facing, because scale.x carries the sign: scale.x
		// of 1 gives +0.15 and scale.x of -1 gives -0.15.
		float newX = Player.activeFormObject.transform.position.x + 0.15f * Player.activeAniSpriteAnimator.Sprite.scale.x;
		Player.activeFormObject.transform.position = new Vector3( newX, Player.activeFormObject.transform.position.y, Player.activeFormObject.transform.position.z);
		// The y of references[2] becomes the player's new height, so references needs at least
		// three entries.
		float newY = references[2].transform.position.y;
		Player.activeFormObject.transform.position = new Vector3( Player.activeFormObject.transform.position.x, newY, Player.activeFormObject.transform.position.z);
        // Clearing the callback stops the next animation's completion from running this method
        // again.
        Player.activeAniSpriteAnimator.AnimationCompleted = null;
    }
	
	public override void activateTrigger ()
	{
        WW_ManageTriggersEvents.releaseAllActiveTriggers();
        // With the parent kinematic and both referenced colliders no longer triggers, the dresser
        // is solid for the player to land on.
        gameObject.transform.parent.gameObject.rigidbody.isKinematic = true;
        references[0].collider.isTrigger = false;
        references[1].collider.isTrigger = false;
        Player.disableInputAndCollision(true);
		Player.changeAnimation("ClimbUp");
        // This callback is the only shown path to onClimbAniFinished, so input stays disabled
        // until ClimbUp completes.
        Player.activeAniSpriteAnimator.AnimationCompleted = (animator, clip) => onClimbAniFinished();
	}
}
