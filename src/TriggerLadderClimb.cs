/*
 * Moves the player up and down a ladder that is defined by a bottom trigger and a top trigger.
 * Activating either trigger snaps the player to the ladder's x, locks input and sets climbing; the
 * top trigger first plays a climb-off-back animation. Update then moves the player by
 * FORCE_UP_HUMAN or FORCE_DOWN_HUMAN and sets the animation frame from height. It also plays rung
 * sounds from the bottom trigger's audio sources and ends the climb at either end through
 * releaseLadder. The two ends share state through ladderBottTrigg and ladderTopTrigg, so each
 * trigger must link to both.
 */
using UnityEngine;

[System.Serializable]
public class TriggerLadderClimb : TriggerBasic
{
	public bool ladderBottom;
	private bool climbing;
	public GameObject test;
		
	public TriggerLadderClimb ladderBottTrigg;
	public TriggerLadderClimb ladderTopTrigg;
	public float posY ;

	/// <summary>
	/// totalFrames and distBetween2Rungs map one rung spacing onto animation frames 0 to 15.
	/// </summary>
	private int totalFrames = 16;
	private float distBetween2Rungs = 0.531757f;
	private int lastFrame = -1;

	public float bottomOfLadder;

	private float offsetToFloorFromTrigger = 0.681946f;
	private float offsetPlayerToFloor = 0.669504f;
	private float offsetPlayerFromTopTriggerStartClimbOff = 0.87879f;

	public GameObject[] ladderTriggers;
	
	private float triggSensitivity = 0.15f;
	
	public bool canClimbUp = true;
	public bool canClimbDown = true;
	
	public AudioClip[] ladderSounds;
	public AudioSource audioSource1;
	public AudioSource  audioSource2;
	public AudioSource climbOntoLadder;
	
	private bool saveDontShowCantRun;

	public override void Start ()
	{
		if ( ladderBottom == true)
		{
			myButton = HandlePlayerInput.KEY_TRIGGER_UP;
			// Example: a bottom trigger at y 2.0 gives bottomOfLadder 2.0 - 0.681946 + 0.669504 =
			// 1.987558.
			bottomOfLadder = this.transform.position.y - offsetToFloorFromTrigger + offsetPlayerToFloor;
		}
		else
		{
			myButton = HandlePlayerInput.KEY_TRIGGER_DOWN;
		}

		myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_LADDER_CLIMB");
		
		posY = this.transform.position.y;
		lastFrame = -1;
	}
	
	public override void activateTrigger ()
	{
		// Start runs again on both ends, so posY, myButton and bottomOfLadder reflect where those
		// triggers are now.
		ladderTopTrigg.GetComponent<TriggerLadderClimb>().Start();
		ladderBottTrigg.GetComponent<TriggerLadderClimb>().Start();

		Debug.Log(":TRIGGERS Act climb:"+ladderBottom+">"+myButton);

		// The player's dontShowCantRun is saved here, and releaseLadder restores it.
		saveDontShowCantRun = Player.dontShowCantRun;
		Player.dontShowCantRun = true;

		Vector3 pos;
		pos = Player.humanFormObject.transform.position;
		pos.x = this.transform.position.x;
		Player.humanFormObject.transform.position = pos;

		WW_ManageTriggersEvents.releaseAllActiveTriggers();

		Player.disableInputAndCollision(true);

			// for bottom trigger
		if (ladderBottom == true)
		{
			Player.changeAnimation("Ladder");

			// Stopping the animator leaves frame control to Update, which sets frames from height.
			Player.activeAniSpriteAnimator.Stop();
			
			climbing = true;
		}
		else // top of ladder, arrived by up arrow
		{
			// Example: a top posY of 10 puts the player at 10 - 0.87879 = 9.12121, the same height
			// Update uses as the top end.
			float pos_y = ladderTopTrigg.posY - offsetPlayerFromTopTriggerStartClimbOff ;
			
			Vector3 vect3 = Player.humanFormObject.transform.position ;
			vect3.y = pos_y ;
			
			Player.humanFormObject.transform.position = vect3  ;				

			Player.changeAnimation("Ladder_off_back",true,true);

			// For the top trigger, climbing begins only after the climb-off-back animation has
			// completed.
			Player.activeAniSpriteAnimator.AnimationCompleted = (animator, clip) =>
			{
				Player.animationHeldOffEnough();
				Player.disableInputAndCollision(true);

				Player.changeAnimation("Ladder");

				Player.activeAniSpriteAnimator.Stop();
				
				climbing = true;
				};
		}
	}
	
	public override void Update ()
	{
		
		if ( (climbing == true) && (Player.isDead==false) )
		{
			// While A is down and Player.pauseNow returns true, the frame does nothing.
			if ( (HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_A) && Player.pauseNow()) 
			{
				return;
			}

			
			
			// Only one direction is handled per frame, and up wins when both forces are set.
			if ( (HandlePlayerInput.FORCE_UP_HUMAN != 0) && (this.canClimbUp==true) ) // goes up, got to the end
			{
				float pos_y = Player.humanFormObject.transform.position.y + Player.ladderSpeed * Time.deltaTime ;
				
				Vector3 vect3 = Player.humanFormObject.transform.position ;
				vect3.y = pos_y ;
				
				Player.humanFormObject.transform.position = vect3  ;	
				
				// Past this height the player is clamped, released and shown Ladder_off, and the
				// completion handler then sets y to posY - 0.011068.
				if ( Player.humanFormObject.transform.position.y > (this.ladderTopTrigg.posY - offsetPlayerFromTopTriggerStartClimbOff) )
				{
					if (ladderBottTrigg.climbOntoLadder.clip)
						ladderBottTrigg.climbOntoLadder.Play();
					
					pos_y = ladderTopTrigg.posY - offsetPlayerFromTopTriggerStartClimbOff ;
					
					vect3 = Player.humanFormObject.transform.position ;
					vect3.y = pos_y ;
					
					Player.humanFormObject.transform.position = vect3  ;				

					releaseLadder();
					
					Player.disableInputAndCollision(true);
					Player.changeAnimation("Ladder_off",true,true);

					Player.activeAniSpriteAnimator.AnimationCompleted = (animator, clip) =>
					{
						pos_y = ladderTopTrigg.posY - 0.011068f ;
						
						vect3 = Player.humanFormObject.transform.position ;
						vect3.y = pos_y ;
						
						Player.humanFormObject.transform.position = vect3  ;	
						Player.animationHeldOffEnough();
					};
					return;
				}
			}
			
			
			else if ( (HandlePlayerInput.FORCE_DOWN_HUMAN != 0) && (this.canClimbDown==true) ) // goes down, got to the end
			{	
				float pos_y = Player.humanFormObject.transform.position.y - Player.ladderSpeed * Time.deltaTime ;
				
				Vector3 vect3 = Player.humanFormObject.transform.position ;
				vect3.y = pos_y ;
				
				Player.humanFormObject.transform.position = vect3  ;	
				
				// Going below the bottom trigger's posY clamps the player there and releases the
				// ladder with no extra animation.
				if ( Player.humanFormObject.transform.position.y < ladderBottTrigg.posY )
				{
					pos_y = ladderBottTrigg.posY ;
					
					vect3 = Player.humanFormObject.transform.position ;
					vect3.y = pos_y ;
					
					Player.humanFormObject.transform.position = vect3  ;		
				
					Debug.Log(Player.humanFormObject.transform.position.y+">"+ladderBottTrigg.posY);
					
					releaseLadder();
					return;
				}
			}
			
			// loop over other ladder tiles and check activeness, exit if one is inactive
			foreach ( GameObject lTrigg in ladderTriggers )
			{
				if ( Player.humanFormObject.transform.position.y - triggSensitivity >= lTrigg.transform.position.y )
				{
					// go down
				}
				else if ( Player.humanFormObject.transform.position.y + triggSensitivity <= lTrigg.transform.position.y )
				{
					// go up
				}
				else
				{
					// Each tile within 0.15 of the player's y is activated on every frame the
					// player is in that band. If a tile ends up inactive, climbing stops with
					// input still disabled and the Ladder animation stopped.
					TriggerBasic ladderTrigger =  lTrigg.GetComponent<TriggerBasic>();	
					ladderTrigger.activateTrigger();
					if (!ladderTrigger.isActive )
					{
						Player.inputDisabled = true;
						Player.changeAnimation("Ladder");
						Player.activeAniSpriteAnimator.Stop();
						climbing = false;
						return;
					}
				}
				
			}

			// Example: a height of 0.8 above bottomOfLadder gives 0.8 % 0.531757 = 0.268243, which
			// divided by 0.531757 and times 16 is 8.07, so frame 8. A height of -0.1 gives -3.009,
			// which is floored to -4 and shown as frame 4.
			float frame = Player.humanFormObject.transform.position.y - ladderBottTrigg.bottomOfLadder ;			

			frame = Mathf.Abs(Mathf.FloorToInt(frame % distBetween2Rungs / distBetween2Rungs * totalFrames));

			Player.activeAniSpriteAnimator.SetFrame((int)frame);

			// The sound plays once per band; lastFrame keeps the two bands taking turns. frame
			// only reaches 0..15, so 16 and 17 never match.
			if (frame == 14 || frame == 15 || frame == 16 || frame == 17)
			{
				if (lastFrame != 16)
				{
					ladderBottTrigg.audioSource1.Stop() ;
					// Random.Range with ints excludes the upper bound, so any clip can be picked,
					// but ladderSounds must not be empty.
					ladderBottTrigg.audioSource1.clip = ladderBottTrigg.ladderSounds[Random.Range(0,ladderBottTrigg.ladderSounds.Length)];
					ladderBottTrigg.audioSource1.Play() ;
					lastFrame = 16;
				}
			}
			else if ( frame == 6 || frame == 7 || frame == 8 || frame == 9 )
			{
				if (lastFrame != 8)
				{
					ladderBottTrigg.audioSource2.Stop() ;
					ladderBottTrigg.audioSource2.clip = ladderBottTrigg.ladderSounds[Random.Range(0,ladderBottTrigg.ladderSounds.Length)];
					ladderBottTrigg.audioSource2.Play() ;
					lastFrame = 8;
				}
			}

            
		}
		
	}
	
	public virtual void releaseLadder ()
	{
		// Undoes what activateTrigger set: it re-centres the player on the ladder x, re-enables
		// input, clears climbing and restores dontShowCantRun.
		base.actionComplete();
		WW_ManageTriggersEvents.releaseAllActiveTriggers();
		
		Vector3 pos;
		pos = Player.humanFormObject.transform.position;
		pos.x = this.transform.position.x;
		Player.humanFormObject.transform.position = pos;
				
		Player.holdOffAnimationChange = false;
		Player.inputDisabled = false;
				
		climbing = false;

		Player.dontShowCantRun = saveDontShowCantRun;
	}
}
