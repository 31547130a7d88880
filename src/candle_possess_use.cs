/*
 * Handles lighting one of three candles while the player possesses it. SwitchUp clears the
 * instruction prompt and, if leaving is allowed, starts waitThenLeave. That coroutine plays the
 * light and sound, deactivates this candle's TriggerSwitch, and then checks all three candle
 * triggers. When none is active, evil Martha fades out with blue smoke, good Martha appears and
 * her dialog opens. Otherwise the player leaves the candle and regains control.
 */
using UnityEngine;
using System.Collections;

public class candle_possess_use : TriggerSwitchUse {

public TriggerSwitch triggerMe;

	public ParticleSystem  candleLight;
	
	public AudioSource candleLightSnd;
	
	public TriggerSwitch candle1Trigg;
	public TriggerSwitch candle2Trigg;
	public TriggerSwitch candle3Trigg;

	public GameObject evilMartha;

	public startSmokescreen getBlueSmokeColor;
	
	public GameObject goodMartha;
	
	public  TriggerDialog marthaDialog;

	
	public override void SwitchUp(bool forced){
	
		
		// The prompt is shown twice with an empty message, first with button O and then with NA.
		triggerMe.myButtonMsg = "";
		triggerMe.myButton = TriggerMessage.buttonActivatesTrigger.O.ToString();
		
		ScreenMessages.showInstruction(triggerMe, false);
		triggerMe.myButton = TriggerMessage.buttonActivatesTrigger.NA.ToString();
		
		ScreenMessages.showInstruction(triggerMe, false);

		// waitThenLeave clears this flag at once, so repeated SwitchUp calls before it finishes
		// start no second coroutine.
		if (Player.canLeavePossessedImmediately) StartCoroutine (waitThenLeave());
	
	}
	
	
	 public virtual IEnumerator waitThenLeave() {
	 Player.canLeavePossessedImmediately = false;

    yield return new WaitForSeconds(0.25f);
    candleLightSnd.Play();
    	candleLight.Play(true);
    	yield return new WaitForSeconds(1.25f);
    		GetComponent<TriggerSwitch>().isActive = false;
    	
    	
    	// Example: with candles 1 and 2 already inactive and this candle 3 now inactive, all three
    	// checks pass and the ending runs. With only one inactive, the else branch returns
    	// control.
    	if (candle1Trigg.isActive == false && candle2Trigg.isActive == false && candle3Trigg.isActive == false){
    	Debug.Log(":GAME All candles are lit!", gameObject);
    	// Unlike the else branch, this branch does not re-enable input.
    	Player.canLeavePossessedImmediately = false;
    	evilMartha.animation.Stop();


    	getBlueSmokeColor.blueSmoke();
    	yield return new WaitForSeconds(3);
    	evilMartha.animation.Play("martha_evil_ani_gone"); //play her disappearance
    	evilMartha.GetComponent<ani_evilmartha>().fadeOutEvilSnd.Play();
    	yield return new WaitForSeconds(2);
    	
    	
    	goodMartha.SetActive(true);
    	yield return new WaitForSeconds(2);
    	marthaDialog.activateTrigger();
    	
    	} else {
    		// Setting the flag back to true lets the next candle be possessed and lit in the same
    		// way.
    		GetComponent<TriggerSwitch>().leavePossessedItem(false);
   	 		Player.disableInputAndCollision(false);
   	 		Player.canLeavePossessedImmediately = true;
    	}
    	
    	
    	
    	}
    	
    	

  	
  	public override void SwitchDown(bool forced){
  	
  	}
	

}
