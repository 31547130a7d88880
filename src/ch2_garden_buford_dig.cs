/*
 * Sequences Buford's digging. startDigging plays the scratch clip and the object's sound. digOver
 * switches to walking, shows the crawl space and hides the vine message. hideAnimatedShowGhost
 * swaps the animated sprite for its ghost trigger, and backToPlayer returns input and the camera
 * to the player's ghost form.
 */
using System;

[System.Serializable]
public class ch2_garden_buford_dig : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject crawlSpace;
	public UnityEngine.GameObject buford3;
	public TriggerGhost buford3TriggerGhost;
	public TriggerMessage vineDialog;
	
	public virtual void  focusCameraOnBuford()
	{
	}
	
	
	public virtual void  startDigging()
	{
		GetComponent<tk2dSpriteAnimator>().Play("Buford_Scratch");
		audio.Play();
	}
	
	
	public virtual void  digOver()
	{
		GetComponent<tk2dSpriteAnimator>().Play("Buford_Walk");
		crawlSpace.SetActive(true);
		vineDialog.gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Moves buford3 to the same y, -0.04368335, that the load scripts use, then sets its ghost
	/// active, deactivates its trigger and hides this object's renderer.
	/// </summary>
	public virtual void  hideAnimatedShowGhost()
	{
		float hiddenY = -0.04368335f;
		UnityEngine.Vector3 position = buford3.transform.position;
		position.y = hiddenY;
		buford3.transform.position = position;
		buford3TriggerGhost.setGhostActive(true);
		buford3TriggerGhost.deactivateTrigger();
		gameObject.renderer.enabled = false;
	}
	
	
	public virtual void  backToPlayer()
	{
		Player.disableInputAndCollision(false);
		MyCamera.objectToFollow = Player.ghostFormObject;
	}
}
