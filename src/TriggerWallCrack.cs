using UnityEngine;
using Holoville.HOTween;

[System.Serializable]
public class TriggerWallCrack : TriggerBasic
{
	public GameObject wallCrackFX;
	public AudioSource toWhispSnd;
	public AudioSource toGhostSnd;
	
	static public float origCapsColliderRadius = 0.32f;
	static public float origCapsColliderHeight = 1.21f;
	protected bool isInWallCrack = false;
	protected CapsuleCollider capsCollider;
	protected Tweener tweenRadius, tweenHeight;
	
	
	protected float lightOrigPointIntensity, lightOrigPointRange,  lightOrigLight2D;
	protected Rect myAreaRect;
	
	protected float pointLightIntensity_inside = 2f;
	protected float pointLightRange_inside = 0.9f;
	
	
	protected float light2dRadius_inside = 1f;
	
	public override bool isActive {
		get { return _isActive; }
		set { _isActive = value;  wallCrackFX.SetActive( value ); }
	}
	
	/// <summary>
	/// The button is set to the not-applicable key because entering the crack is triggered by the
	/// area alone, not by a key press.
	/// </summary>
	public override void Start() {
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		myButtonMsg = string.Empty;
		
		// The area rect is centred on the transform, with the scale read as width and height; for
		// example position (10, 2) and scale (4, 2) give a rect from x 8 to 12 and y 1 to 3.
		myAreaRect = new Rect(transform.position.x - transform.localScale.x/2, transform.position.y - transform.localScale.y/2, transform.localScale.x, transform.localScale.y);
		WW_Debug.drawRect( myAreaRect, Color.blue );
	}
	
	/// <summary>
	/// Entering switches to whisp form; the collider shrink and the light change wait for the
	/// "towhisp" clip to finish, via turnedToWhisp.
	/// </summary>
	public override bool triggerEnter() { if ( base.triggerEnter() ) {
			
		if ( ! capsCollider ) // since the player is initialized only once when arriving from the main menu, we have to fetch it everytime...	
			capsCollider = Player.activeFormObject.GetComponent<CapsuleCollider>();
		
		Player.inputDisabled = true; //no input and no velocity.. beretioned to no change in animation...
		Player.ghostFormObject.rigidbody.velocity = new Vector3(0, 0, 0);
		
		Player.animationHeldOffEnough(); 
		
		Debug.Log(":TRIGGERS WALLCRACK TRIGGER ENTER");
		Player.changeAnimation( "towhisp", true, true ); //received animation events if I hold ON the animation change
		
		Player.activeAniSpriteAnimator.AnimationCompleted = (animator, clip) => turnedToWhisp();
		
		// Any radius or height tween still running is killed so it cannot keep writing to the
		// collider after the form change.
		if ( tweenRadius != null ) tweenRadius.Kill();
		if ( tweenHeight != null ) tweenHeight.Kill();

		
		Player.activeForm = Player.FORM_WHISP;
		
		toWhispSnd.Play();

		return true; }
		return false;
	}
	
	public override void Update() {
		// Each frame the ghost is steered at half the input speed, for example key_x 1 gives a
		// velocity of 0.5.
		if ( isInWallCrack && Player.ghostFormObject ) { //cannot control ghost until it's initialized
			Vector3 v = new Vector3( Player.key_x, Player.key_y, 0 ) / 2;
			Player.ghostFormObject.rigidbody.velocity = v;
			
			
			if ( HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_U || HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_CHANGEFORM ) {//step out of the wall crack!!
				if ( Player.canSwitchForm ) { //tween sound up/down - profitable if this was in the aniEvent...
					isInWallCrack = false;
					Player.humanFormObject.GetComponent<Player>().fromGhostToHuman(); 
				}
			
			}
			
			// Leaving the rect ends the crack state, so the rect must cover the whole crack
			// passage.
			if ( ! myAreaRect.Contains(new Vector2( Player.ghostFormObject.transform.position.x, Player.ghostFormObject.transform.position.y )) ) //you are flying out, do not exist in this trigger anymore!
				deactivateTrigger();
		}
		
		
	}
	
	
	/// <summary>
	/// Runs from the animation-completed callback, so capsCollider must already have been fetched
	/// in triggerEnter.
	/// </summary>
	public virtual void turnedToWhisp() {
		Debug.Log("WALLCRACK turnedToWhisp");
		
		capsCollider.radius = 0.06f; 
		
		capsCollider.direction = 2; //define the height again using the ghost form object collider (as they are now forced to be the same)
		
		isInWallCrack = true;
		
		
		Player.animationHeldOffEnough();
		Player.inputDisabled = true;
		
		CapsuleCollider ghostCapsCollider = Player.ghostFormObject.collider as CapsuleCollider;
		
		
		// Each child of the ghost is expected to carry either a Light or a Light2D; a child with
		// neither makes light_2d null and throws here.
		foreach ( var obj in Player.ghostFormObject.transform ) {
			Transform child = obj as Transform;
			Debug.Log("NI>>>" + child.gameObject.name);
			Light pointLight = child.gameObject.GetComponent<Light>();
			if ( pointLight != null ) {
				// The original light values are stored here and tweened back to in
				// turnedBackToGhost, so this must run before that.
				lightOrigPointIntensity = pointLight.intensity;
				lightOrigPointRange = pointLight.range;
				
				pointLight.intensity = pointLightIntensity_inside;
				HOTween.To(pointLight, 1f, "range", pointLightRange_inside);
			}
			else {
				Light2D light_2d = child.gameObject.GetComponent<Light2D>();
				lightOrigLight2D = light_2d.LightRadius;
				HOTween.To(light_2d, 1f, "LightRadius", light2dRadius_inside);
			}
			
		}
		
	}

	public virtual void turnedBackToGhost() {
		Debug.Log("WALLCRACK turnedBackToGhost");
		Player.activeForm = Player.FORM_GHOST;
		
		CapsuleCollider ghostCapsCollider = Player.ghostFormObject.collider as CapsuleCollider;
		
		foreach ( var obj in Player.ghostFormObject.transform ) { //to get point lights
			Transform child = obj as Transform;
			Light pointLight = child.gameObject.GetComponent<Light>();
			if ( pointLight != null ) {
				HOTween.To(pointLight, 1f, "intensity", lightOrigPointIntensity);
				HOTween.To(pointLight, 1f, "range", lightOrigPointRange);
			}
			else {
				Light2D light_2d = child.gameObject.GetComponent<Light2D>();
				HOTween.To(light_2d, 1f, "LightRadius", lightOrigLight2D);
			}
		} 
		
		Player.animationHeldOffEnough();
	}
	
	
	
	public override void deactivateTrigger() {
	 	base.deactivateTrigger();
		
		// While dead, only the animation hold and callback are cleared and the collider is left
		// unchanged, because respawn restores it.
		if ( Player.isDead ) {
			Player.holdOffAnimationChange = false; //respawn will change it back..
			Player.activeAniSpriteAnimator.AnimationCompleted = null;
			return;
		}
		
		Player.animationHeldOffEnough(); //there will be no more events (in case the player has interuppted the animation)..
		
		// Without the isInWallCrack flag, the exit sound, animation and collider reset would run
		// twice when two crack triggers overlap.
		if ( ! isInWallCrack ) //the event are already happened in another trigger ( func. turnedBackToGhost() )
			return;
			
		isInWallCrack = false;
		
		toGhostSnd.Play();
		
		
		if(Player.ghostFormObject) //if ghostFormObject to active, we cannot msanipulate with them...
			Player.ghostFormObject.rigidbody.velocity = new Vector3(0, 0, 0); //stop!!
		
		
		Player.inputDisabled = true; //no input and no velocity.. beretioned to no change in animation...
		Player.changeAnimation( "outwhisp", true, false ); //make tis false again: no more animationevents
		// The old callback is cleared first so turnedToWhisp cannot fire again on the "outwhisp"
		// clip.
		Player.activeAniSpriteAnimator.AnimationCompleted = null;
		Player.activeAniSpriteAnimator.AnimationCompleted = (animator, clip) => turnedBackToGhost();
		
		// This height is overwritten three lines later; the final size comes from the
		// WindowEntrenchedSpace values.
		capsCollider.height = 0.15f;
		capsCollider.direction = 1; //go back to normal feet-based collider
		//defined in Player.cs, overidden in 'entrenched space type collider (windows)'
		capsCollider.radius = WindowEntrenchedSpace.origCapsColliderRadius;
		capsCollider.height = WindowEntrenchedSpace.origCapsColliderHeight;
	}
	
}
