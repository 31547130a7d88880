using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Ch1_scr1_caveinTrigger : TriggerBasic
{
	public GameObject caveinGraphics;
	public ParticleSystem quakeFX;
	[HideInInspector]
	public float startY;
	[HideInInspector]
	public float endY;
	public Ch1_scr1_caveinTrigger()
	{
		startY = 2.029758f;
		endY = 0.9339666f;
	}

	/*
	 *
	 *
	* THIS FUNCTION SETS THE SCENE GRAPHICS ON THE SCENE STARTUP ACCORDING TO A CURRENT STATE OF THE TRIGGER
	*
	*/
	public override void Start ()
	{
		myButton = HandlePlayerInput.KEY_O;
		myButtonMsg = string.Empty;
		
		// Only an active trigger raises the rubble to startY; a trigger already used stays where
		// the loaded state put it.
		if (isActive) {
			var graphicsPos = caveinGraphics.transform.localPosition;
			graphicsPos.y = startY;
			caveinGraphics.transform.localPosition = graphicsPos;
		}
	}

	public override bool triggerEnter ()
	{
		if (base.triggerEnter ()) {
			//saving the state of the trigger
			GetComponent<SavedData> (). dispatchEvent ("done");
			// Darkening starts at once, and the 0.7 s wait in callTheRestAfterYield is meant to
			// match it before the rubble drops.
			MyCamera.darkenCamera (1, 0.2f, 0.7f, 1,0);
			// The event is saved before destroy, so the cave-in stays done even if the coroutine
			// never finishes.
			destroy ();
			StartCoroutine (callTheRestAfterYield ());
			return true;
		} else {
			return false;
		}
	}

	/*
	 *
	 *
	* THIS FUNCTION IS CALLED TO DO THE TASKS AFTER CERTAIN DELAY
	*
	*/
	public virtual IEnumerator callTheRestAfterYield ()
	{
		yield return new WaitForSeconds (0.7f);
		//all done with yielding
		var graphicsPos = caveinGraphics.transform.localPosition;
		graphicsPos.y = endY;
		caveinGraphics.transform.localPosition = graphicsPos;
		MyCamera.shakeCamera (0.03f,2.5f,0);
		audioSourceLink.Play ();
		quakeFX.Play (true);
	}
}
