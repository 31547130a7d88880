/*
 * When a well dialog ends, lets the well move again. At the bottom, it instead starts the flying
 * hawk sequence with music and sound changes. Either way, the player is then locked in the Bucket
 * animation.
 */
using UnityEngine;

using System;

[Serializable]
public class ch1_well_dialogsFinished : TriggerDialogFinished
{
    public bool bottom;

    public ch1_well_move wellScript;

    public ch1_well_flynghawkghost flyinghawkBody;

    // 1 execute log scene
    public override void dialogFinished()
    {
        wellScript.canMove = true;

        if (bottom)
        {
            Inventory.getInvItem("FLYINGHAWK");

            wellScript.flyingHawkMusic.Play();

            wellScript.goingDownSound.volume -= 0.5f;

            wellScript.toWhispSound.Play();
            wellScript.goingUpSound.Play();
            wellScript.goingUpSound.volume -= 0.2f;

            // At the bottom, canMove is reset to false, so the well stays still there.
            wellScript.canMove = false;
                     
            flyinghawkBody.startAnimation();
        }

        Player.disableInputAndCollision(true);
        Player.changeAnimation("Bucket");
        Player.activeAniSpriteAnimator.Stop();
	}
}
