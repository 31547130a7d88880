/*
 * Brackets Buford's run animation. Enabling the object turns off the ghost trigger and its object.
 * animationEnded hides this object, returns input and the camera's ghost-form focus to the player,
 * and, for the second Buford, saves "done".
 */
using System;

[System.Serializable]
public class ch2_garden_buford_run : UnityEngine.MonoBehaviour
{
	public TriggerGhost trigGhostLink;
	public UnityEngine.GameObject trigGhostObj;
	public bool buford2 = false;
	private bool started;
	
	public virtual void  OnEnable()
	{
		trigGhostLink.isActive = false;
		trigGhostObj.SetActive(false);
	}
	
	
	public virtual void  animationEnded()
	{
		gameObject.SetActive(false);
		Player.disableInputAndCollision(false);
		MyCamera.objectToFollow = Player.ghostFormObject;
		if (buford2)
		{
			GetComponent<SavedData>().dispatchEvent("done");
		}
	}
}
