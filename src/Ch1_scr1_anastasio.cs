using System;
using UnityEngine;
using Boo.Lang.Runtime;

/// <summary>
/// Ghost that trails the heroine along X after its dialog ends, and returns to its start point as
/// soon as her Y changes.
/// </summary>
[Serializable]
public class Ch1_scr1_anastasio : TriggerDialogFinished
{
	public GameObject anastasioObject;
	public tk2dAnimatedSprite ghostSprite;
	public GameObject lanternLight;
	public Ch1_scr1_anastasio()
	{
		anastasio_speed = 2;
	}

	float lantern_zcoord;
	public override void Awake ()
	{
		lanternLight.SetActive (false);
		lantern_zcoord = lanternLight.transform.position.z;
	}
	 public GameObject blockerObject1;
	public TriggerDialog disableDialog;
	public TriggerBasic disableMsg1;
	public GameObject rememberItemUsed;

	public override void  dialogFinished ()
	{
		followElena = true;
		Player.inputDisabled = false;
		// Y and start position are taken at this moment, so stopFollowing puts the ghost back
		// where it stood when the talk ended.
		anastasio_ycoord = anastasioObject.transform.position.y;
		anastasio_orig_pos = anastasioObject.transform.position;
		lanternLight.SetActive (true);
		// Baseline for the jump check in Update; a later change in her Y ends the follow.
		elenas_y = Player.humanFormObject.transform.position.y;
		blockerObject1.SetActive (false);
		disableDialog.triggerExit ();
		disableDialog.isActive = false;
		disableMsg1.triggerCollider = TriggerBasic.triggerReactsWith.none;
		// Only reports "done" to SavedData once the dialog trigger already holds the needed item.
		if (disableDialog.haveNeededItem) {
			GetComponent<SavedData> (). dispatchEvent ("done");
		}
	}

	Vector3 anastasio_orig_pos;
	int anastasio_speed;
	float anastasio_ycoord;
	bool followElena;
	float elenas_y;

	/*
	 *
	 *
	* THIS FUNCTION UPDATES EVERY FRAME THE MOVEMENT OF ANASTASIO GHOST
	*
	*/
	public override void Update ()
	{
		// Following runs only between dialogFinished and stopFollowing; before the dialog the
		// ghost stays still.
		if (followElena) {

			
			//Moving the anastasio after Elena keeping system sychronised with Elena's Update function:

			var translate = Mathf.Lerp (anastasioObject.transform.position.x, Player.humanFormObject.transform.position.x, Time.deltaTime * anastasio_speed);
			var ghostPos = anastasioObject.transform.position;
			ghostPos.x = translate;
			anastasioObject.transform.position = ghostPos;
			
			//Mirroring the anastasio to look in the direction of moving:
			
			if (anastasioObject.transform.position.x <= Player.humanFormObject.transform.position.x) {
				var spriteScale = ghostSprite.scale;
				spriteScale.x = 1;
				ghostSprite.scale = spriteScale;
				//Translating the lantern light:
				var lanternTranslate = Mathf.Lerp (lanternLight.transform.localPosition.x, -0.4680786f, Time.deltaTime * anastasio_speed);
				var lanternPos = lanternLight.transform.localPosition;
				lanternPos.x = lanternTranslate;
				lanternLight.transform.localPosition = lanternPos;
			} else {
				var spriteScale2 = ghostSprite.scale;
				spriteScale2.x = -1;
				ghostSprite.scale = spriteScale2;
				//Translating the lantern light:
				var lanternTranslate2 = Mathf.Lerp (lanternLight.transform.localPosition.x, 0.4680786f, Time.deltaTime * anastasio_speed);
				var lanternPos2 = lanternLight.transform.localPosition;
				lanternPos2.x = lanternTranslate2;
				lanternLight.transform.localPosition = lanternPos2;
			}
			
			//Creating stop event for anastasio when Elena jumps (movement along the Y axis):
			
			if (elenas_y != Player.humanFormObject.transform.position.y) {
				stopFollowing ();
			}
		}
	}

	/// <summary>
	/// Undoes dialogFinished: the blocker and dialog trigger come back, and the message again
	/// reacts to the human form.
	/// </summary>
	public virtual void stopFollowing ()
	{
		followElena = false;
		lanternLight.SetActive (false);
		//for now the solution to the problem with flickering ghosts that do not disappear from the screen
		anastasioObject.transform.position = anastasio_orig_pos;																   
		blockerObject1.SetActive (true);
		disableDialog.isActive = true;
		disableMsg1.triggerCollider = TriggerBasic.triggerReactsWith.human;
	}
}
