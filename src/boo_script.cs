/*
 * Plays an idle animation until the ghost form comes within 2.5 units horizontally. After that,
 * every frame it either hides or chases, depending on the player sprite's facing sign and which
 * side of the player it is on.
 */
using UnityEngine;

public class boo_script : MonoBehaviour {
	public tk2dSpriteAnimator animator;
	public bool closeEnough;
	private float closeDistance = 2.5f;
	public void Start () {
		animator.Play("Idle");
		if(audio != null)
			audio.Play();
	}
	
	public void Update () {
		// closeEnough latches, since nothing resets it; after that the facing checks run against
		// whichever form is active.
		if(!closeEnough && Player.activeForm == Player.FORM_GHOST)
			if (closeDistance > Mathf.Abs(Player.activeFormObject.transform.position.x - gameObject.transform.position.x))
				closeEnough = true;
		
		if (closeEnough == true)
			if (Player.activeAniSpriteAnimator.Sprite.scale.x < 0) {
				if (gameObject.transform.position.x < Player.activeFormObject.transform.position.x) {
					facingGhost(true, 1);
				} else {
					facingGhost(false, -1);
				}
			} else {
				if (gameObject.transform.position.x > Player.activeFormObject.transform.position.x){
					facingGhost(true, -1);
				} else {
					facingGhost(false, 1);
				}
			}
	}
	
	/// <summary>
	/// hide picks Hide when true and Chase when false; the ghost scale value becomes this
	/// sprite's x scale.
	/// </summary>
	public virtual void facingGhost (bool hide, int ghostXScale) {
		int valX = ghostXScale;
		
		Vector3 scale = animator.Sprite.scale;
		scale.x = valX;
		animator.Sprite.scale = scale;
		
		if(hide)
			animator.Play("Hide");
		else {
			animator.Play("Chase");
			// Moves a tenth of the gap per second: at x 10 with the player at 0 and a deltaTime of
			// 0.02, the new x is 9.98.
			float pan = gameObject.transform.position.x - Time.deltaTime * ((gameObject.transform.position.x - Player.activeFormObject.transform.position.x)/10);
			gameObject.transform.position = new Vector3 (pan, gameObject.transform.position.y, gameObject.transform.position.z);
		}
	}
}
