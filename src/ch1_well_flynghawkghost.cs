/*
 * Drives the whisp that flashes in at the well, idles, then flashes out and hands the camera back
 * to the player. startAnimation puts it at local x 0, plays the flash clip and, through the
 * animator's completion callback, chains into turnToWhisp. flyingHawkOut, run as a coroutine,
 * replaces that callback so the next completed clip calls flyingHawkGone. flyingHawkGone parks the
 * object at x 100, adjusts the well's sounds and starts elenasDialog. Start must run first,
 * because every other method uses the cached animator.
 */
using System;

[System.Serializable]
public class ch1_well_flynghawkghost : UnityEngine.MonoBehaviour
{
	private tk2dSpriteAnimator animator;
	public TriggerDialog dialog;
	public UnityEngine.Animation animationLink;
	public ch1_well_move wellScript;
	public UnityEngine.GameObject partObj;
	public UnityEngine.ParticleSystem wooshPartcl;
	public UnityEngine.GameObject handObject;
	public TriggerDialog elenaDialog;
	
	public virtual void  Start()
	{
		animator = GetComponent<tk2dSpriteAnimator>();
	}
	
	
	public virtual void  startAnimation()
	{
		int posX = 0;
		UnityEngine.Vector3 position = transform.localPosition;
		position.x = posX;
		transform.localPosition = position;
		animator.Play("Animation_Whisp_Flash");
		// The callback is assigned, not added, so it replaces any earlier one; only the most
		// recently set target runs when a clip completes.
		animator.AnimationCompleted = (completedAnimator, completedClip) => turnToWhisp();
		MyCamera.objectToFollow = gameObject;
	}
	
	
	public virtual void  turnToWhisp()
	{
		animator.Play("Animation_Whisp_Idle");
		animationLink.Play();
	}
	
	
	public virtual System.Collections.IEnumerator flyingHawkOut()
	{
		yield return new UnityEngine.WaitForSeconds(0.5f);
		animator.Play("Animation_Whisp_Flash");
		animator.AnimationCompleted = (completedAnimator, completedClip) => flyingHawkGone();
		wellScript.flyingHawkBonesPickup.Play();
		// Lowers the descent sound by 0.2 here; flyingHawkGone later stops it altogether.
		wellScript.goingDownSound.volume = wellScript.goingDownSound.volume - 0.2f;
		wellScript.flyingHawkMusic.Stop();
		partObj.transform.position = gameObject.transform.position;
		wooshPartcl.Play(true);
		wooshPartcl.gameObject.audio.Play();
		handObject.SetActive(false);
	}
	
	
	public virtual void  flyingHawkGone()
	{
		// Moves the whisp to local x 100, away from the x 0 where startAnimation placed it.
		int posX = 100;
		UnityEngine.Vector3 position = transform.localPosition;
		position.x = posX;
		transform.localPosition = position;
		MyCamera.objectToFollow = Player.humanFormObject;
		wellScript.goingDownSound.Stop();
		wellScript.goingUpSound.volume = wellScript.goingUpSound.volume + 0.1f;
		StartCoroutine_Auto(elenasDialog());
	}
	
	
	public virtual System.Collections.IEnumerator elenasDialog()
	{
		// Leaves a two-second gap after the whisp leaves before Elena's dialog trigger fires.
		yield return new UnityEngine.WaitForSeconds(2f);
		elenaDialog.activateTrigger();
	}
}
