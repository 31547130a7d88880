/*
 * Forces the player into a crouched crawl inside the trigger area. The first entry caches the
 * player's box collider and its original size. Update then starts CrouchDown once, shrinks and
 * lowers the collider and sets the crouch form. crouched() switches to crawl speed when the
 * animation ends. Leaving restores the human form, walk speed and collider, and plays CrouchUp.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

[Serializable]
public class TriggerCrawl : TriggerBasic {
	private bool isAnimating;
	private BoxCollider boxCollider;
	private Holoville.HOTween.Tweener tweenSize;
	private Holoville.HOTween.Tweener tweenPosition;
	
	private Vector3 origBoxColliderSize;
	public AudioSource intoCrawlPosition;
	public AudioSource outoffCrawlPosition;

	public TriggerCrawl ()
    {
	}
	// Use this for initialization
	public override void Start ()
	{
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		myButtonMsg = string.Empty;
	}

	public override bool triggerEnter ()
	{
		if ( base.triggerEnter () ) {
			// The original size is cached only on the first entry, before any shrink, so every
			// exit restores the full size.
			if (!boxCollider) {
				boxCollider= Player.activeFormObject.GetComponent<BoxCollider>();
				origBoxColliderSize = boxCollider.size;
			}
			return true;
		}
		return false;
	}

	
	
	// Update is called once per frame
	public override void Update ()
	{
		
		
		// isAnimating stops CrouchDown from restarting every frame until crouched() clears it. The
		// form check stops the block once the player is crouching.
		if(triggerEntered && !isAnimating  && Player.activeForm != Player.FORM_CROUCH) {
			Player.isRunning = false ;

			isAnimating = true ;

			Player.changeAnimation("CrouchDown", true,true);

            Player.activeAniSpriteAnimator.AnimationCompleted = (animator, clip) => crouched(); // react on animation completed
			if(intoCrawlPosition.clip)
				intoCrawlPosition.Play();
				
			// Any running size or position tween is stopped before the collider is resized below.
			if(tweenSize!=null) tweenSize.Kill();
			if(tweenPosition !=null) tweenPosition.Kill();
			// The collider's height drops to 0.34 so the player fits under low passages while
			// crawling.
			boxCollider.size =new Vector3(1.12f, 0.34f , 0.96f );

			Player.activeForm = Player.FORM_CROUCH ;
			
		}
		if(triggerEntered && Player.activeForm == Player.FORM_CROUCH) {
			if ( (Player.activeAniSpriteAnimator.Sprite.scale.x > 0) )
                boxCollider.center = new Vector3(0, -0.34f  , 0);
			 else  
				boxCollider.center = new Vector3(0, -0.34f  , 0);

		}
	}
	

	public virtual void crouched ()
	{
		isAnimating = false ;
		Player.speed = Player.speed_crawl ;
		Player.animationHeldOffEnough() ;
		Player.changeAnimation("Idle");


	}
	
	public override void deactivateTrigger ()
	{
		base.deactivateTrigger();
		isAnimating = false ;
		Player.activeForm = Player.FORM_HUMAN ;
		Player.animationHeldOffEnough() ;
		Player.changeAnimation("CrouchUp",true,true);
		// Standing up only ends the hold: crouched() must not run again and set the crawl speed.
		Player.activeAniSpriteAnimator.AnimationCompleted = (animator, clip) => { Player.activeAniSpriteAnimator.AnimationCompleted = null; Player.animationHeldOffEnough(); };

        
		if(outoffCrawlPosition.clip)
			outoffCrawlPosition.Play();
		
		Player.speed = Player.speed_walk ;
		// boxCollider stays null if base.triggerEnter never admitted the player, so the restore is
		// skipped.
		if(boxCollider){
			boxCollider.center = Vector3.zero;
			boxCollider.size  = origBoxColliderSize;
		}

	}


}
