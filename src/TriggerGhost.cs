/*
 * Swaps a whisp sprite for a ghost sprite when the player enters, and swaps back when the trigger
 * is deactivated. Each swap plays the whisp flash animation and finishes in an AnimationCompleted
 * callback. ghostFormActive is set as soon as a swap toward the ghost starts and is cleared only
 * when the reverse swap ends. Entries during either animation therefore start nothing new.
 */
using UnityEngine;

[System.Serializable]
public class TriggerGhost : TriggerBasic
{
	public GameObject ghostSpriteGhost;
	public GameObject ghostSpriteWhisp;
	
	private tk2dSpriteAnimator ghostSpriteGhostTK2D;
	private tk2dSpriteAnimator ghostSpriteWhispTK2D;
		
	private bool ghostFormActive = false;

	public AudioSource whispToGhostSnd;
	public AudioSource ghostToWhispSnd;

	
	public override void Start()
	{		
		ghostSpriteGhost.SetActive(false);
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		myButtonMsg = string.Empty;
		ghostSpriteGhostTK2D = ghostSpriteGhost.GetComponent<tk2dSpriteAnimator>();
		ghostSpriteWhispTK2D = ghostSpriteWhisp.GetComponent<tk2dSpriteAnimator>();

		if (ghostSpriteGhostTK2D.CurrentClip.name != "New Clip")
			Debug.LogWarning("Have to change this ghost's animation (except if buford)!" + this.gameObject.transform.root.gameObject.name, this.gameObject);
	}

	public override bool  triggerEnter()
	{
		if (base.triggerEnter() && !Player.inputDisabled)
		{
			if (!(ghostFormActive == true))
			{
				Debug.Log(":TRIGGERS whisp to ghost start"+ghostFormActive);
				ghostSpriteWhispTK2D.Play("Animation_Whisp_Flash");
				// turnFromWhispToGhost clears this callback, so later clips on the same animator
				// do not repeat the swap.
				ghostSpriteWhispTK2D.AnimationCompleted = (animator, clip) => turnFromWhispToGhost();
				ghostFormActive = true;
				audioSourceLink.Play();
				whispToGhostSnd.Play();
			}
			return true;
		}
		return false;
	}

	public virtual void turnFromWhispToGhost ()
	{
		ghostSpriteWhispTK2D.AnimationCompleted = null;
		ghostSpriteWhisp.SetActive(false);
		ghostSpriteGhost.SetActive(true);
	}

	public override void deactivateTrigger()
	{
		base.deactivateTrigger();
		
		if (ghostFormActive == true)
		{
			Debug.Log(":TRIGGERS ghost to whisp start" + ghostFormActive);
			ghostSpriteWhisp.SetActive(true);
			ghostSpriteGhost.SetActive(false);
			ghostSpriteWhispTK2D.Play("Animation_Whisp_Flash");
			// The audioSourceLink that was started on entry stops here, as the reverse swap
			// begins.
			ghostSpriteWhispTK2D.AnimationCompleted = (animator, clip) => turnFromGhostToWhisp();
			audioSourceLink.Stop();
			ghostToWhispSnd.Play();
		}
	}

	public virtual void turnFromGhostToWhisp ()
	{
		Debug.Log(":TRIGGERS ghost to whisp end"+ghostFormActive);
		ghostSpriteWhispTK2D.Play("Animation_Whisp_Idle");
		ghostSpriteWhispTK2D.AnimationCompleted = null;

		ghostFormActive = false;

		// If triggerEntered is still set, clearing it and calling triggerEnter again restarts the
		// whisp-to-ghost sequence, provided base.triggerEnter accepts the re-entry.
		if (triggerEntered)
		{
			triggerEntered = false;
			triggerEnter();
		}		
	}

	public virtual void setGhostActive (bool flag)
	{
		ghostFormActive = flag;
	}


}
