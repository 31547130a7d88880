/*
 * Opens the cupboard when possessed and switched up. It plays the sound, shows closedCupboard,
 * hides the open sprite, and clears the prompt. Five seconds later it starts the fleurDiag dialog.
 */
using UnityEngine;
using System.Collections;

public class dream1_cupboard : TriggerSwitchUse {

public TriggerDialog fleurDiag;

	public GameObject closedCupboard;
	public GameObject openCupboardSprite;

	public AudioSource openCupboardSound;

	public override void Start(){
		// closedCupboard stays hidden until SwitchUp shows it.
		closedCupboard.SetActive(false);
	}
	
	/// <summary>
	/// Forwards with forced false, so both overloads run the same sequence.
	/// </summary>
	public override void SwitchUp(){
		SwitchUp(false);
	}

	public	override void SwitchUp(bool forced){
		openCupboardSound.Play();
		closedCupboard.SetActive(true);
		openCupboardSprite.SetActive(false);
		// This class never sets the flag back to true.
		Player.canLeavePossessedImmediately = false;
		
		trigger.myButtonMsg = "";
		trigger.myButton = TriggerMessage.buttonActivatesTrigger.O.ToString();
		
		ScreenMessages.showInstruction(trigger, false);
		trigger.myButton = TriggerMessage.buttonActivatesTrigger.NA.ToString();
		
		ScreenMessages.showInstruction(trigger, false);
		
		StartCoroutine(waitAndGo());
	}
	
	
	public tk2dSpriteAnimator worthamAni;
	
	public TriggerSwitch trigger;
    public virtual IEnumerator waitAndGo() {
		


    // The two waits total five seconds before the dialog.
    yield return new WaitForSeconds(3);
  	yield return new WaitForSeconds(2);
    fleurDiag.activateTrigger();
    }}
