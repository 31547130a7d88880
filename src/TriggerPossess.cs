using System;
using UnityEngine;

/// <summary>
/// Base for interactables: the human uses them, the ghost possesses them, and they glow for a
/// nearby ghost.
/// </summary>
[Serializable]
public class TriggerPossess : TriggerBasic   //this is an interactable object, the player can interact with (it makes memory flash, if auto, it performs actions for ghost player)
{
	public bool possessable=true;	//not inherited, this trigger can be possessed
	
	[HideInInspector]	//used inside
	public GameObject cameraFollowObj;
	
	public string msgHuman = "Human msg";
	public string msgHumanUse = string.Empty;
	public string msgHumanWhileUsing = string.Empty;
	public string msgGhost="Ghost msg";
	public string msgGhostUse = string.Empty;
	public string msgWhilePossesed = string.Empty;
	
	public TriggerMessage.buttonActivatesTrigger interactBtnHuman = TriggerMessage.buttonActivatesTrigger.NA;
	public TriggerMessage.buttonActivatesTrigger interactBtnGhost = TriggerMessage.buttonActivatesTrigger.O;
	public TriggerMessage.buttonActivatesTrigger ghostEndPossession = TriggerMessage.buttonActivatesTrigger.O;
			
	public AudioSource sndHumanUse;
	public AudioSource sndGhostUse;
	
	public GameObject glowSpriteAniGO;
	private tk2dSprite glowSprite;
		
	[HideInInspector]
	public string triggerMessage="show via screenmessage, when used";		//show this message, when button is pressed
	
	/// <summary>
	/// An active setter always refreshes the glow, so setting isActive also shows or hides the
	/// sprite.
	/// </summary>
	public override bool isPossessed { get { return _isPossessed; } set {_isPossessed = value; } }
	bool _isPossessed=false;
	
	public override bool isActive { 
		get { return _isActive; } 
		set { 
		_isActive = value; 
		showOrHideGlow(value);
		} 
	}
	
	[HideInInspector]
	public float usedPause = 0.3f; //nextKeystroke pause time
	
	string endPossesionLocalization = "POSSESION_END";
	
	//sounds
	public AudioSource soundPossess;
	public AudioSource soundDepossess;
	
	//larger actions, that can be read from EasyInspector system	
	public WW_Game_Action actionWhilePossessed;
	public WW_Game_Action actionTriggerHuman;
	public WW_Game_Action actionGhostPossess;	
	public WW_Game_Action actionGhostLeavePosItm;
	
	//for robots - to allow them leave via the 'change form' key
	public bool canLeaveToHuman = true;
	
	//---
	//layer mask to check para i na walls
	//---
	LayerMask wallsLayerMask;
	
	//------------------
	// INIT
	//------------------ 	
	public override void Start() {		
		
		// Masking the layer index with 31 keeps the shift inside 32 bits. NameToLayer returns -1
		// for an unknown name, which becomes layer 31.
		wallsLayerMask = 1 << (LayerMask.NameToLayer("WallsAndRoomsForMap") & 31);	//only mask this layer for collide with raycast in this special case
		
		// Start does not call the base, so subclasses that rely on base initialisation must call
		// it themselves.
		showOrHideGlow(isActive);
		
	}
	
	//------------------ 
	//-- MY UPDATE! this is custom update dispatched by teh player, that came into contact with the trigger
	//--      player.triggerIMContact.Purge(); ... from HandlePlayerInput
	//-- //
	//-- also declared in a parent class - same as that
	//-- it's here to declare - "ONLY WHILE THE MESSAGE IS DISPLAYED -> allows the player to interact with it"
	//------------------ 
	public override void Update () {
		// Inactive triggers skip possession handling, actions and glow updates.
		if(!isActive) return;
		
		if(isPossessed) whilePossessed();
				
		// Despite its name, this action runs every frame while active, possessed or not.
		if (actionWhilePossessed) actionWhilePossessed.perform();	//larger actions, that can be read from EasyInspector system
		
		//show/dissapear glowb sprite (only when not looking at the object (being possed), only when ghost is near enough)
		if(glowSprite){
			// The glow is hidden while possessed or when there is no ghost.
			if(!Player.ghostFormObject || isPossessed)
			{
				if(glowSprite) glowSprite.color = new Color(glowSprite.color.r,glowSprite.color.g,glowSprite.color.b,0);	//not visible by ghost
			}
			else
			{
				float dist = Vector2.Distance(Player.ghostFormObject.transform.position,this.transform.position);
				// Glow fades in over 3 units: dist 3 gives alpha 0, dist 2 gives 0.5, 1 or less
				// gives 1.
				if(dist<=3)			//up to this distance, trigger can be visible
				{
					//find if there is a wall obstacle between camera and object
					Vector3 camPos = cameraFollowObj.transform.position;//follow object is ROBER-CONTROLLED-GHOST and not HUMAN
			       	camPos.z = Player.ghostFormObject.transform.position.z;
			      	Vector3 direction = Player.ghostFormObject.transform.position - camPos;
			       	direction.Normalize();
					
			       	// Only the walls layer is tested, so other objects never hide the glow.
			       	if(Physics.Linecast(camPos, Player.ghostFormObject.transform.position, wallsLayerMask))
					{	
						Debug.DrawLine (camPos, Player.ghostFormObject.transform.position, Color.red);//hm, this should be drown in walls layer lined...
						
						if(glowSprite) glowSprite.color = new Color(glowSprite.color.r,glowSprite.color.g,glowSprite.color.b,0);	//not visible by ghost
					}
					else
					{
						dist-=1;
						if(dist<0) dist=0;
						
						float alpha = 1 - (dist/2); //***parse time var
					
						if(glowSprite) glowSprite.color = new Color(glowSprite.color.r,glowSprite.color.g,glowSprite.color.b,alpha);//increase color singal strength
					}
				}
				else
				{
					if(glowSprite) glowSprite.color = new Color(glowSprite.color.r,glowSprite.color.g,glowSprite.color.b,0);	//not visible by ghost
				}
			}
			
		}
		//-----------
	}
	
	//-------
	// this has been displayed (player has made MEMORY FLASH on this trigger...) - now we can interact with it when near
	//-------
	public override void activateTrigger (){
		
		// Order matters: active state, then entered state, then the shared cooldown, which is only
		// refreshed once the first two pass.
		if(!isActive) return;	//trigger HAS to be both active AND able to be controlled!
		
		if(!triggerEntered) return;
		
		 //wait between trigs
		if (Time.time<Player.nextTriggTime) return;
		// The cooldown is global on Player, so one trigger firing delays every other trigger.
		Player.nextTriggTime = Time.time + Player.nextTriggTimePause;

		ScreenMessages.showShortMessage(triggerMessage);
		
		if (Player.activeForm == Player.FORM_HUMAN) {
			activateTriggerHuman();
		}
		else if (Player.activeForm == Player.FORM_GHOST) {
			// A ghost on a non-possessable trigger gets the message but no action.
			if(possessable)
				activateTriggerGhost();
		}
	}

	//-------
	// when player is human - dispatched by the trigger itself
	//-------
	public virtual void activateTriggerHuman(){
		base.activateTrigger();
		
		
		if (sndHumanUse) sndHumanUse.Play();
			
		if (actionTriggerHuman) actionTriggerHuman.perform(); //larger actions, that can be read from EasyInspector system
						
		humanUsesItem();														//this is a useful itme (door, flash, lever...)
	}
	
	//-------
	// when player is ghost - dispatched by the trigger itself
	//-------	
	public virtual void activateTriggerGhost() {
		
			// The possess action runs even when possessable is false.
			if (actionGhostPossess) actionGhostPossess.perform(); //larger actions, that can be read from EasyInspector system
		
		
			if(!possessable) return;
		
			isPossessed = true;
						
			//play envirument sound of using
			if (sndGhostUse) sndGhostUse.Play();
						
			//start some animation
			GameObject fadeEffect = Instantiate(Player.WhispFlahAni, gameObject.transform.position, transform.rotation) as GameObject;
			fadeEffect.GetComponent<AniElenaWhispFlashAni>().followObj = gameObject.transform;
			
			//disable player
			Player.disableInputAndCollision(true);
			
			//disable robot	for the time elena is possessing this median object
			Player.ghostFormObject.SetActive(false);
			
			//show message about leaving object
			myButtonMsg = ScreenMessages.getFormatedMessageWithColors(msgWhilePossesed);
			// The NA prompt is shown first, then replaced by the exit button prompt if one is set.
			myButton = TriggerMessage.buttonActivatesTrigger.NA+"";
			ScreenMessages.showInstruction(this,true);
			
			//allow tograbble things to be released when ... robert hold something in hand and elena pesesses smth
			//ghostEndPossession
			if(ghostEndPossession!=TriggerMessage.buttonActivatesTrigger.NA){
				myButtonMsg = ScreenMessages.getFormatedMessageWithColors(endPossesionLocalization, ghostEndPossession+"");
				myButton = ghostEndPossession+"";
				ScreenMessages.showInstruction(this,true);
			}
			
			//- camera must follow object, that ELENA HAS JUST POSSESED!
			if(!cameraFollowObj) Debug.LogError("Doesn't have 'cameraFollowObj' set! ["+this.transform.root.gameObject.name+"]",this.gameObject);
			// The camera is assigned even when cameraFollowObj is missing; the error is only
			// logged.
			MyCamera.objectToFollow = cameraFollowObj;
			
			//onPossess perform
			possessItem();
			
			// soundPossess is required; it is played without a null check.
			soundPossess.Play();
	}


	//------------------
	// ghost can leave!
	//------------------
	public virtual void leavePossessedItem (bool toHuman){
		// Used both to return to the ghost (toHuman false) and to switch to human (toHuman true).
		Debug.Log(":PLAYER leavePossessedItem ("+toHuman+")");
		
		isPossessed=false;
		// The trigger is deactivated and exited before the ghost is repositioned, so the drag
		// object and velocity are already cleared.
		deactivateTrigger();
		
		triggerExit();
		
		// The cooldown stops the same key press from possessing again at once.
		Player.nextTriggTime = Time.time + Player.nextTriggTimePause; //pause before continue				
		
		//- leave it
		if(!Player.ghostFormObject) 
		{
			Debug.LogWarning("Player.ghostFormObject is !true");
			return;
		}
		
		if (actionGhostLeavePosItm) actionGhostLeavePosItm.perform();
		
		//place back ghost robot
		Vector3 ghostPos = Player.ghostFormObject.transform.position;
		ghostPos.x = this.transform.position.x; 		//***player XY coords to cause trigger?
		ghostPos.y = this.transform.position.y; 		//***player XY coords to cause trigger?
		// The ghost is placed at this trigger's XY, using the possess-item depth layer.
		ghostPos.z = WW_ZOrder.getZ(WW_ZOrder.Z.POSSESS_ITEM); 	//NEW ELENA LAYER (behind Robert's head)
		Player.ghostFormObject.transform.position = ghostPos;
				
		if(!toHuman)
		{
			//show only if leaving to ghost (switching to human is not so strange/magical)
			GameObject fadeEffect = Instantiate(Player.WhispFlahAni, Player.ghostFormObject.transform.position, transform.rotation) as GameObject;
			fadeEffect.GetComponent<AniElenaWhispFlashAni>().followObj = Player.ghostFormObject.transform;
					
			//- reset shape size! (it's probably changed by robot/human switching)
			CapsuleCollider cC =	Player.ghostFormObject.GetComponent<CapsuleCollider>();
			// The first height assignment is overwritten below; the final height comes from
			// TriggerWallCrack.
			cC.height = 0.15f;
			cC.direction = 1;
			cC.radius = TriggerWallCrack.origCapsColliderRadius;
			cC.height = TriggerWallCrack.origCapsColliderHeight;
		}
		
		//render ghost robot
		Player.ghostFormObject.SetActive(true);
		
		//restore player state
		Player.humanFormObject.GetComponent<Player>().enterGhostRealm(!(toHuman&&(Player.humanFormObject.GetComponent<Player>().human_ghostFormFailSafe)));		//without fadeout (go to last state in teh ghost realm)
		
		
		//robot show his msg
		if(ghostEndPossession!=TriggerMessage.buttonActivatesTrigger.NA){
			// The exit prompt is hidden first, then the ghost interaction prompt is hidden.
			myButtonMsg = ScreenMessages.getFormatedMessageWithColors(endPossesionLocalization);
			myButton = ghostEndPossession+"";
			ScreenMessages.showInstruction(this,false);
		}
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors(msgGhost, interactBtnGhost+"");
		myButton = TriggerMessage.buttonActivatesTrigger.NA+"";
		ScreenMessages.showInstruction(this,false);
		
		//! after that, highlight isnt allways removed (maybe when high :o)
		HandlePlayerInput.CURRENT_BUTTON_DOWN = string.Empty;
		//-
		MyCamera.objectToFollow = Player.ghostFormObject;		//let camera focus robert
		
		// soundDepossess is required and has no null check.
		soundDepossess.Play();
		
		//! switch off triggerEntered flag, allow player to trigger again...
		triggerEntered = false;
	}
	
	//------------------
	// to extend - when robert activates something usefull (press it etc)
	//------------------
	public virtual void humanUsesItem(){
		//to extend..
	}

	//------------------
	// to extend - onPossess perform. Elena hsa just started to posess this object
	//------------------
	public virtual void possessItem(){
		//to extend..
	}


	//------------------
	// to extend - onPossess perform. Elena hsa just started to posess this object
	//------------------
	public virtual void whilePossessed(){
		
		//wait some time, allow player to choose?
		if (Time.time<=Player.nextTriggTime) return;
				
		// Leaving is only checked once the cooldown has passed and canLeavePossessedImmediately
		// allows it.
		if (Player.canLeavePossessedImmediately){
		
		  if(HandlePlayerInput.CURRENT_BUTTON_DOWN == ghostEndPossession.ToString()){
			leavePossessedItem(false);
			// Input is re-enabled after leaving, because possession disabled it.
			Player.disableInputAndCollision(false);
		  }
			
		  else if(HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_CHANGEFORM && canLeaveToHuman){
			leavePossessedItem(true);
			// The human switch runs after leaving, so the ghost is already restored when it
			// starts.
			Player.humanFormObject.GetComponent<Player>().fromGhostToHuman();
		  }		
		}
	}
	
	//------------------
	// when player is trigerring something
	//------------------
	public override bool triggerEnter(){

		//freedom for ghost - if doesn't pass, it is attracted by him!
		if (Player.activeForm == Player.FORM_GHOST && !possessable){
			// Returns false for a ghost on a non-possessable trigger, so no prompt appears.
			return false;
		}
		
		// Runs once per entry; later calls return false until triggerEntered is cleared.
		if (!triggerEntered)
		{
			(HandlePlayerInput.Current.VirtualController.GetComponent<VirtualController>()).InspectButton.SwitchToUseButton();
			
			//test if trigger is visible - not behinda wall etc
			Vector3 camPos = cameraFollowObj.transform.position;//follow object is ROBER-CONTROLLED-GHOST and not HUMAN
			camPos.z = Player.activeFormObject.transform.position.z;
			Vector3 direction = Player.activeFormObject.transform.position - camPos;
			direction.Normalize();								
			
			Debug.DrawLine (camPos, Player.activeFormObject.transform.position, Color.magenta);
			
			//raycast between camera and calling object (HUMAN/ROBERT or ELENA/GHOST)
			if(Physics.Linecast(camPos, Player.activeFormObject.transform.position, wallsLayerMask))
			{	
				//not visible (behind a wall..)
				myButton = HandlePlayerInput.KEY_TRIGGER_NA;
				// When a wall is in the way the button is set to NA and the entry is not recorded,
				// so the test runs again on the next call.
				triggerEntered = false;
				
				return false;
			}
			
			triggerEntered = true;
			
			if (Player.activeForm == Player.FORM_HUMAN) {
				myButtonMsg = ScreenMessages.getFormatedMessageWithColors(msgHuman, interactBtnHuman+"" );
				triggerMessage = ScreenMessages.getFormatedMessageWithColors(msgHumanUse);
				myButton = interactBtnHuman+"";	//replace by message
			}
			else if (Player.activeForm == Player.FORM_GHOST) {
				myButtonMsg = ScreenMessages.getFormatedMessageWithColors(msgGhost, interactBtnGhost+"" );
				triggerMessage = ScreenMessages.getFormatedMessageWithColors(msgGhostUse, interactBtnGhost+"" );
				myButton = interactBtnGhost+"";	//replace by message
			}

			//dispatch sound (Elena...) - if it hasn't been dispatched within teh trigger animation before
			if(emoteOnTriggerEnter && !emoteOnTriggerEnterPlayed){
				Player.playEmoteSound(emoteOnTriggerEnter);
				// The emote plays once per trigger for its lifetime.
				emoteOnTriggerEnterPlayed = true;
			}
			
			ScreenMessages.showInstruction(this,true);
			
			Debug.Log (":TRIGGERS (+)triggerEnter ["+Player.activeForm+"] ("+this.GetType()+") {"+isPossessed+"}");
			
			return true;
		}		
		return false;
	}


	//------------------
	// we must deactivate icons ...
	//------------------
	public override void deactivateTrigger () {
		
		// Any drag is released, even one started by another trigger.
		if (Player.dragObject!=null) {
			Debug.Log(":PLAYER PLAYER DRAG?Y");
			Player.dragObject.rigidbody.velocity = new Vector3(0,0,0);
			Player.dragObject = null;
			Player.speed = Player.speed_walk;
		}
		if (this.transform.parent.gameObject.rigidbody)
		this.transform.parent.gameObject.rigidbody.velocity = new Vector3(0,0,0);
		
		
		//dissapear glowb sprite
		showOrHideGlow( isActive );
					
		base.deactivateTrigger();
	}
	
	//--------------
	// show/dissapear glow for this interactable object
	//--------------
	public virtual void showOrHideGlow(bool flag){
		
		//if is not possessable, doesn't have glow sprite - must be switced off
		if(!possessable || !flag)
		{
			if(glowSpriteAniGO) glowSpriteAniGO.SetActive(false);
		}
		else
		{
			// The glow sprite is cached here, and Update runs at once so the alpha is correct
			// without waiting a frame.
			glowSpriteAniGO.SetActive(true);
			glowSprite = glowSpriteAniGO.GetComponent<tk2dSprite>();			
			Update();//OR right here, hm
		}				
	}

}
