using HutongGames.PlayMaker;
using UnityEngine;

[System.Serializable()]
public class TriggerStairs : TriggerBasic {
	
	
	public bool cantWalkPastLadder;
	public bool topOfStairsLeft;
	public bool topOfStairsRight;
	public bool stairsBottom;
	bool climbing = false;
	
	
	public TriggerStairs stairsBottTrigg;
	public TriggerStairs stairsTopTrigg;

	
	[HideInInspector]
	public float posX;
	[HideInInspector]
	public float posY;
	
	int totalFrames  = 12;


	float distBetween2Rungs = 0.3380087f; //amount of units between each rung of the ladder
	[HideInInspector]
	public  float bottomOfStairs = 0.0f; //IMPORTANT - make sure to place this Trigger exactly where the platform stands, then get the ->.y value and place it in this variable !!
	
	float offsetToFloorFromTrigger = 0.669504f; //distance between trigger at middle of player and floor, divided by 2
	float offsetPlayerToFloor = 0.669504f; //distance between middle of player and feet of the player
	
	Vector3 virtualPosition;
	

	int currentFrame;
	
	public GameObject[] stairsTriggers; //for special case where ladder is higher than the width of trigger

	float triggSensitivity = 0.15f;
	
	
	public bool canClimbUp = true;
	public bool canClimbDown = true;
	

	public GameObject stairRailGo;
	
	public WW_Game_Action onReleaseAtTop;
	public WW_Game_Action onReleaseAtBot;
	

	string CLIMBDIRECTION_NONE = "NONE";
	string CLIMBDIRECTION_UP = "UP";
	string CLIMBDIRECTION_DOWN = "DOWN";
	string climbingDirection = null;
	
	
	public TriggerStairs(){
		climbingDirection = CLIMBDIRECTION_NONE;
	}
	
	public override void  Start (){
		
		if (!topOfStairsLeft && !topOfStairsRight){
			Debug.LogError("Select at least one stair top so direction of climb is known. GO:" + this.transform.root.gameObject.name,this.gameObject);
		}
		
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_STAIRS_CLIMB");
		
		if (stairsBottom){
		    bottomOfStairs = this.transform.position.y -  offsetToFloorFromTrigger +  offsetPlayerToFloor;
		}
		
		posX = this.transform.position.x;
		posY = this.transform.position.y;
		
	}
	
	
	
	public override void activateTrigger(){
		
		//p o s i t i o n    I T E M
		float newX = this.transform.position.x;
		Vector3 newPos = Player.humanFormObject.transform.position;
		newPos.x = newX;
		Player.humanFormObject.transform.position = newPos;
		
		
		
		//release closed triggers
		WW_ManageTriggersEvents.releaseAllActiveTriggers(); 
		
		

		Player.isClimbingStairs = true;
		Player.disableInputAndCollision(true);
		if (stairsBottom){

			Player.changeAnimation("Stairclimb_up");
			Player.activeAniSpriteAnimator.Stop();
			
			climbing = true;
			if (topOfStairsLeft){
				Vector3 scale = Player.activeAniSpriteAnimator.Sprite.scale;
				scale.x = -1;
				Player.activeAniSpriteAnimator.Sprite.scale = scale;
			} else {
				Vector3 scale = Player.activeAniSpriteAnimator.Sprite.scale;
				scale.x = 1;
				Player.activeAniSpriteAnimator.Sprite.scale = scale;
			}
			
			
			
		} else  {
			
			// Starting from the top, the player is placed at the top trigger height before
			// descending.
			newPos.y = stairsTopTrigg.posY; //set next to the top stair (climbing downwards)..
			Player.humanFormObject.transform.position = newPos;
			
			Player.changeAnimation("Stairclimb_down");
			climbing = true;

			
			if (topOfStairsLeft){
				Vector3 scale = Player.activeAniSpriteAnimator.Sprite.scale;
				scale.x = 1;
				Player.activeAniSpriteAnimator.Sprite.scale = scale;
			} else {
				Vector3 scale = Player.activeAniSpriteAnimator.Sprite.scale;
				scale.x = -1;
				Player.activeAniSpriteAnimator.Sprite.scale = scale;
			}
			
			
		}

		
		// Climbing moves this virtual position every frame; the real transform only follows it
		// when the animation frame changes, keeping position and frame in step.
		virtualPosition = Player.humanFormObject.transform.position;
		
		// 99 never matches a frame in 0..11, so the first climbing frame always snaps the sprite
		// and position.
		currentFrame = 99;
		

	}

	public override void Update()
	{
		
		if (HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_A)
		{
			if(Player.pauseNow()){
				return; //can't do anything while paused
			}
		} 
		
		
		//make sure rail is in the back when the player is at the lowest level
		if (stairRailGo){
			if (     (Player.humanFormObject.transform.position.y - stairsBottTrigg.transform.position.y) > 0.1f  || climbing){
				//player is way above floor so put rail at front
				Vector3 newPos = stairRailGo.transform.position;
				// Dividing the stair height by 5000 gives each staircase a small depth offset
				// inside its layer so rails at different heights do not fight.
				newPos.z = WW_ZOrder.getZ(WW_ZOrder.Z._7) + posY/5000;
				stairRailGo.transform.position = newPos;
			} else {
				//player is around floor level - put rail behind player
				Vector3 newPos = stairRailGo.transform.position;
				newPos.z = WW_ZOrder.getZ(WW_ZOrder.Z._8) + posY/5000;
				stairRailGo.transform.position = newPos;
			}
		}
		

		
		
		//  P R E P A R E     T O     C L I M B     S T A I R S
		
		if (triggerEntered && !climbing  && !Player.inputDisabled) {

			if (stairsBottom){//bottom of stairs
				if (cantWalkPastLadder){
					if (topOfStairsLeft){
						if (HandlePlayerInput.FORCE_LEFT_HUMAN != 0) activateTrigger(); 
						else if (HandlePlayerInput.FORCE_UP_HUMAN != 0 && HandlePlayerInput.FORCE_RIGHT_HUMAN == 0) activateTrigger();
					} else { //ladder goes right and up
						if (HandlePlayerInput.FORCE_RIGHT_HUMAN != 0) activateTrigger(); 
						else if (HandlePlayerInput.FORCE_UP_HUMAN != 0 && HandlePlayerInput.FORCE_LEFT_HUMAN == 0) activateTrigger();
					}
				} else {
					if (topOfStairsLeft){
						if (HandlePlayerInput.FORCE_UP_HUMAN != 0 && HandlePlayerInput.FORCE_RIGHT_HUMAN == 0) activateTrigger();
					} else {
						if (HandlePlayerInput.FORCE_UP_HUMAN != 0 && HandlePlayerInput.FORCE_LEFT_HUMAN == 0) activateTrigger();
					}
				}
				
			} else {//top of stairs
				if (cantWalkPastLadder){
					
					if (topOfStairsLeft){
						if (HandlePlayerInput.FORCE_RIGHT_HUMAN != 0) activateTrigger(); 
						else if (HandlePlayerInput.FORCE_DOWN_HUMAN != 0 && HandlePlayerInput.FORCE_LEFT_HUMAN == 0) activateTrigger();
					} else { //ladder goes right and down
						
						if (HandlePlayerInput.FORCE_LEFT_HUMAN != 0) activateTrigger(); 
						else if (HandlePlayerInput.FORCE_DOWN_HUMAN != 0 && HandlePlayerInput.FORCE_RIGHT_HUMAN == 0) activateTrigger();
					}
				} else {
					if (topOfStairsLeft){
						if (HandlePlayerInput.FORCE_DOWN_HUMAN != 0 && HandlePlayerInput.FORCE_LEFT_HUMAN == 0) activateTrigger();
					} else {
						if (HandlePlayerInput.FORCE_DOWN_HUMAN != 0 && HandlePlayerInput.FORCE_RIGHT_HUMAN == 0) activateTrigger();
					}
				}
				
			} 
			
			
		} 
		
		
		
			//  C L I M B    S T A I R S
		if (climbing && !Player.isDead){

			
			// Reset each frame so the up/down keys only act when no sideways key was pressed this
			// frame.
			climbingDirection = CLIMBDIRECTION_NONE;
			
			if (topOfStairsRight){ //swap controls, people complain of unintuitive control (swap up/down)
				if (HandlePlayerInput.FORCE_LEFT_HUMAN != 0) {
					goDownStairs();
				}
				if (HandlePlayerInput.FORCE_RIGHT_HUMAN != 0) {
					goUpStairs();
				}
			} else { //stairs are left
				if (HandlePlayerInput.FORCE_LEFT_HUMAN != 0) {
					goUpStairs();
				}
				if (HandlePlayerInput.FORCE_RIGHT_HUMAN != 0) {
					goDownStairs();
				}
			}
	
			
			
			// fail safe mode so x,y equal always!!!!
			if (climbingDirection == CLIMBDIRECTION_NONE) {
				if (HandlePlayerInput.FORCE_UP_HUMAN != 0) {
					goUpStairs();
				}
				if (HandlePlayerInput.FORCE_DOWN_HUMAN != 0) {
					goDownStairs();
				}
			}	
			
			
			
			float floorLevel = virtualPosition.y - stairsBottTrigg.bottomOfStairs;
			// Height above the bottom, wrapped to one rung spacing and scaled to 12 frames, e.g.
			// 0.5 above the floor gives 0.162 into a rung and frame 5.
			floorLevel =  Mathf.FloorToInt((floorLevel % distBetween2Rungs) / distBetween2Rungs * totalFrames);


			
			//release if triggers are active (when ladder is higher than the trigger width)
			foreach (GameObject tr in stairsTriggers){
				// Only a middle trigger within 0.15 of the player's height is handled; others are
				// skipped.
				if (Player.humanFormObject.transform.position.y -triggSensitivity >= tr.transform.position.y){ continue ;} //below
				if (Player.humanFormObject.transform.position.y +triggSensitivity <= tr.transform.position.y){ continue ;} //above
				
				TriggerBasic tb = tr.GetComponent<TriggerBasic>();
				tb.activateTrigger();	
				// If the middle trigger stays inactive after activation, climbing stops here with
				// input disabled and the sprite frozen on the climb animation.
				if (!tb.isActive) { //next ladder rung
					Player.inputDisabled = true;
					
					if (climbingDirection == CLIMBDIRECTION_DOWN){
						Player.changeAnimation("Stairclimb_down");
					} else {  // climbup
						Player.changeAnimation("Stairclimb_up");
					}
						
					Player.activeAniSpriteAnimator.Stop();
					climbing = false;
					return;
				}
			}
			
	
			


			if (floorLevel != currentFrame){

		
				Player.activeAniSpriteAnimator.Stop();
				Player.activeAniSpriteAnimator.SetFrame((int)Mathf.Abs(floorLevel));
		
		
				
				Player.humanFormObject.transform.position = virtualPosition;
				currentFrame = (int)floorLevel;
				
				
				//play stair climb sounds
				int floorSoundCodeToPlay = 0;
				if (climbingDirection == CLIMBDIRECTION_DOWN){
						if (floorLevel == 2)floorSoundCodeToPlay=1;
						if (floorLevel == 8)floorSoundCodeToPlay=2;
				} else if (climbingDirection == CLIMBDIRECTION_UP) {  // climbup
						if (floorLevel == 3)floorSoundCodeToPlay=1;
						if (floorLevel == 9)floorSoundCodeToPlay=2;
				}
				
				if (floorSoundCodeToPlay !=0){
					// Each floor type owns a block of 8 sounds and a step picks one of its first
					// 3, e.g. type 2 uses indices 16 to 18.
					int impactSoundArrayOffset = Player.floorSoundType * 8; //step sounds are offset by 8 each
					
					if (floorSoundCodeToPlay == 1){
						Player.floorAudio1Src.clip = Player.floorSounds[impactSoundArrayOffset + Random.Range(0, 3)];
						Player.floorAudio1Src.Play();
					} else if (floorSoundCodeToPlay == 2){
						Player.floorAudio2Src.clip = Player.floorSounds[impactSoundArrayOffset + Random.Range(0, 3)];
						Player.floorAudio2Src.Play();
					}
				}

				
	
			}
			

			if (climbingDirection == CLIMBDIRECTION_NONE) {
				Player.activeAniSpriteAnimator.Stop(); //don't move if no input
			}
			
			
		}
		
	}
	

	
	public virtual void goDownStairs(){
		climbingDirection = CLIMBDIRECTION_DOWN;
		Player.changeAnimation( "Stairclimb_down");
		
		if (topOfStairsLeft){
			Vector3 scale = Player.activeAniSpriteAnimator.Sprite.scale;
			scale.x = 1;
			Player.activeAniSpriteAnimator.Sprite.scale = scale;
		} else {
			Vector3 scale = Player.activeAniSpriteAnimator.Sprite.scale;
			scale.x = -1;
			Player.activeAniSpriteAnimator.Sprite.scale = scale;
		}
		
		
		// Each climb step moves on both axes, vertical scaled by 0.62 and horizontal by 0.78 of
		// the stairs speed.
		virtualPosition.y = virtualPosition.y - Player.stairsSpeed * posScalerY * Time.deltaTime;
		
		
		if (topOfStairsLeft){
			virtualPosition.x = virtualPosition.x + Player.stairsSpeed  * posScalerX * Time.deltaTime;
		} else {
			virtualPosition.x = virtualPosition.x - Player.stairsSpeed  * posScalerX * Time.deltaTime;
		}
		
		
		// Clamped to the bottom trigger height so release leaves the player exactly on the floor.
		if (virtualPosition.y < stairsBottTrigg.posY){ 
			virtualPosition.y = stairsBottTrigg.posY; //save the exact lowest position
			
			
			
			Player.humanFormObject.transform.position = virtualPosition;
			releaseLadder("bott");
		}
		
		
		
	}
	
	const float posScalerX = 0.78f; // scaling down x speeds agains top-ladder navigational issue (dragging the player-up, etc..)
	const float posScalerY = 0.62f; // scaling down y speed, because of added x speed the climb looked strange (it was too fast, compared with the walk-on-ladder)

	
	public virtual void goUpStairs() {
		climbingDirection = CLIMBDIRECTION_UP;
		Player.changeAnimation("Stairclimb_up");
		
		if (topOfStairsLeft){
			Vector3 scale = Player.activeAniSpriteAnimator.Sprite.scale;
			scale.x = -1;
			Player.activeAniSpriteAnimator.Sprite.scale = scale;
		} else {
			Vector3 scale = Player.activeAniSpriteAnimator.Sprite.scale;
			scale.x = 1;
			Player.activeAniSpriteAnimator.Sprite.scale = scale;
		}
		

		virtualPosition.y = virtualPosition.y + Player.stairsSpeed * posScalerY * Time.deltaTime;
		
		if (topOfStairsLeft){
			virtualPosition.x = virtualPosition.x - Player.stairsSpeed * posScalerX * Time.deltaTime;
		} else {
			virtualPosition.x = virtualPosition.x + Player.stairsSpeed * posScalerX * Time.deltaTime;
		}
		
		
		// Clamped to the top trigger height; releaseLadder then copies the virtual position to the
		// player.
		if (virtualPosition.y > stairsTopTrigg.posY){ 
			virtualPosition.y = stairsTopTrigg.posY; //save the exact top position

			releaseLadder("top");
		}
		
	}
	
	public virtual void releaseLadder(string TopOrBottom){

		Player.humanFormObject.transform.position = virtualPosition;
		
		base.actionComplete();
		
		

		// Other triggers are released after the action completes so no other trigger stays active
		// once the climb ends.
		WW_ManageTriggersEvents.releaseAllActiveTriggers(); 
		
		
		if (TopOrBottom == "top"){
			if (onReleaseAtTop) onReleaseAtTop.perform();
		} else if (TopOrBottom == "bott"){
			if (onReleaseAtBot) onReleaseAtBot.perform();
		} else {
			Debug.LogError("Neither Top OR Bottom! Fix please.");
		}
		
		
		Player.holdOffAnimationChange = false; //so other player animations can change again
		Player.inputDisabled = false;
		
		climbing = false;
		Player.isClimbingStairs = false;
		
		
		// Middle triggers get an exit so they can be entered again on the next climb.
		foreach (GameObject tr in stairsTriggers){
			tr.GetComponent<TriggerBasic>().triggerExit();
		}
		
		
		
	}
	
}
