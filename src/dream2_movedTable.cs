/*
 * Plays the moved-table sequence when the table is possessed and switched up. It plays the sound,
 * clears the prompt, and then a coroutine runs the table and cup1 animations. The coroutine then
 * starts cupfall1 falling, performs changeAnimation, and finally opens the wortham dialog 4.6
 * seconds after SwitchUp.
 */
using UnityEngine;
using System.Collections;

public class dream2_movedTable : TriggerSwitchUse {

public TriggerDialog worthamDialog;

	
	public AudioSource moveTableSound;
	
	public cup_fall1 cupfall1;
	public tk2dSpriteAnimator cup1_ani;
	
	public cup_fall1 cupfall2;
	public tk2dSpriteAnimator cup2_ani;
	
	public TriggerSwitch trigger;
	
	public Animation tableAnimation;
	public changeAnimationTo changeAnimation;

	/// <summary>
	/// The empty override replaces the base Start, so the base Start does not run for this
	/// component.
	/// </summary>
	public override void Start(){

	}
	
	public override void SwitchUp(){
		SwitchUp(false);
	}

	public	override void SwitchUp(bool forced){
		moveTableSound.Play();
		Player.canLeavePossessedImmediately = false;
		
		trigger.myButtonMsg = "";
		trigger.myButton = TriggerMessage.buttonActivatesTrigger.O.ToString();
		
		ScreenMessages.showInstruction(trigger, false);
		trigger.myButton = TriggerMessage.buttonActivatesTrigger.NA.ToString();
		
		ScreenMessages.showInstruction(trigger, false);
		
		StartCoroutine(waitAndGo());
	}
	

    public virtual IEnumerator waitAndGo() {
		
    yield return new WaitForSeconds(0.2f);
  	tableAnimation.Play();
  	cup1_ani.Play("cup1");
  	
  	// cupfall1 starts 0.6 seconds after SwitchUp, which is 0.4 seconds after the cup1 animation
  	// begins.
  	yield return new WaitForSeconds(0.4f);
  	cupfall1.startFalling();
    yield return new WaitForSeconds(2);
    changeAnimation.perform();
    yield return new WaitForSeconds(2);
    worthamDialog.activateTrigger();
    }}
