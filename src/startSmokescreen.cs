/*
 * Plays a scripted smoke scene after a dialog: Wortham's eyes close, smoke sound and particles
 * start, the hawk and Wortham ghosts appear, wind rises and the smoke turns red. The coroutine
 * then branches on whether checkObject is still active to decide how the evilMartha scene ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class startSmokescreen : TriggerDialogFinished {
	
	public WW_Game_Action worthamCloseEyes;
	public AudioClip blueSmokeClip;
	public AudioClip redSmokeClip;
	public AudioSource startSmoking;
	public ParticleSystem particleSmoke;
	public GameObject flyingHawkGhost;
	public TriggerGhost flyingHawkTriggerGhost;
	public GameObject worthamGhost;
	public TriggerGhost worthamTriggerGhost;
	public Animation windAnimation;
	public AudioSource windSound;
	public GameObject checkObject;
	public start_dream_dialog dreamTriggers;
	public GameObject evilMartha;
	public Color startSmokeColor;
	public GameObject elenaMoveMsg;
	
	public override void Start() {
		// Keeps the inspector's start colour, so blueSmoke can restore it after redSmoke has
		// changed it.
		startSmokeColor = particleSmoke.startColor;
	}
	
	public override void dialogFinished() {
		
		StartCoroutine(startCoroutine());
	}
	
	public virtual void blueSmoke() {
		startSmoking.Stop();
		startSmoking.clip = blueSmokeClip;
		startSmoking.Play();
		particleSmoke.startColor = startSmokeColor;
	}
	
	public virtual void redSmoke() {
		startSmoking.Stop();
		startSmoking.clip = redSmokeClip;
		startSmoking.Play();
		particleSmoke.startColor = new Color(1f, 0.31764707f, 0.38431373f);
	}
	
	/// <summary>
	/// Times are measured from the end of the dialog. The eyes close at 1 s, the sound starts at 2
	/// s and the particles at 2.5 s. The hawk appears at 6.5 s and the Wortham ghost at 7.3 s. The
	/// wind starts at 11.4 s, the smoke turns red at 18.4 s and the branch runs at 23.4 s.
	/// </summary>
	public virtual IEnumerator startCoroutine() {
		
		yield return new WaitForSeconds(1f);
		worthamCloseEyes.perform();
		
		yield return new WaitForSeconds(1.0f);
		startSmoking.Play();
		
		yield return new WaitForSeconds(0.5f);
		particleSmoke.Play();
		
		//hawk
		yield return new WaitForSeconds(4f);
		flyingHawkGhost.SetActive(true);
		// Around each ghost activation, the disable flag is cleared for 0.1 s and set again right
		// after the trigger fires.
		Player.disableInputAndCollision(false);
		yield return new WaitForSeconds(0.1f);
		flyingHawkTriggerGhost.activateTrigger();
		
		Player.disableInputAndCollision(true);
		yield return new WaitForSeconds(0.7f);
		
		//wortham
		worthamGhost.SetActive(true);
		Player.disableInputAndCollision(false);
		yield return new WaitForSeconds(0.1f);
		worthamTriggerGhost.activateTrigger();
		
		Player.disableInputAndCollision(true);
		yield return new WaitForSeconds(4f);
		windAnimation.Play();
		windSound.Play();
		
		yield return new WaitForSeconds(7f);
		redSmoke();
		yield return new WaitForSeconds(5f);
		
		// If checkObject is still active, it is hidden and only the animation plays, so the player
		// stays disabled. Otherwise martha2 is set and the player is re-enabled one second later.
		if(checkObject.activeInHierarchy)
		{
			checkObject.SetActive(false);
			evilMartha.animation.Play();
		}
		else
		{
			ani_evilmartha marthaScript = evilMartha.GetComponent<ani_evilmartha>();
			marthaScript.martha2 = true;
			Debug.Log("chaging flagas for martha");
			evilMartha.animation.Play();
			
			yield return new WaitForSeconds(1f);
			Player.disableInputAndCollision(false);
			elenaMoveMsg.SetActive(true);
			dreamTriggers.enableTriggers();
		}
	}
}
