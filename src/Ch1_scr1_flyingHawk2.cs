/*
 * When its dialog ends, this removes the three triggers, hides the hawk link object and activates
 * the hawk item for human form. It then plays a whisp flash that hides itself once its animation
 * completes.
 */
using UnityEngine;

[System.Serializable]
public class Ch1_scr1_flyingHawk2 : TriggerDialogFinished
{
	public TriggerBasic amulTrigg;
	public TriggerBasic dialogTrigg;
	public TriggerBasic ghostTrigg;
	public GameObject linkToFlyingHawk;
	public ItemPickup flyingHawkItem;
	public GameObject whispFlashAni;

	public Ch1_scr1_flyingHawk2() : base()
	{
	}
	public override void dialogFinished()
	{
		base.dialogFinished();
		amulTrigg.destroy();
		dialogTrigg.destroy();
		ghostTrigg.destroy();
		linkToFlyingHawk.SetActive(false);
		flyingHawkItem.activateTriggerHuman();
		whispFlashAni.SetActive(true);
		var anim = whispFlashAni.GetComponent<tk2dSpriteAnimator>();
		anim.Play("Animation_Whisp_Flash");
		// Assigning rather than adding replaces any earlier completion handler on this animator.
		anim.AnimationCompleted = (animator, clip) => flashDone();
	}

	public virtual void flashDone()
	{
		whispFlashAni.SetActive(false);
	}
}
