using System;
using UnityEngine;
/*
 *  LEVEL 2 : CHAPTER 2
 */
[Serializable]
public class mansion_1_table_fall : WW_Game_Action
{
	// Private because every chatpter has its own trigger script with its own values
	private float leftBoundary = -10.17f;

	// 2.1 give the trigger an ID and so on.
	public GameObject parentGO;

	// 2.2 disable the collider
	public BoxCollider boxCollider;
	
	// 2.3 disable the player obj
	public GameObject playerBlock; // This also Messed up the camera so i could no longer target
	public GameObject playerMessageHole;
	
	// 2.4 disable the movemove script
	private TriggerMovable triggMovable;
	
	/// <summary>
	/// Set once by deactivateDesk; perform checks it so the drop, animation and input lock run only
	/// the first time the desk crosses the boundary.
	/// </summary>
	private bool deactivated = false; // if it has been deactivated, to only being deactivated once.
	
	// 2.5 Show the ghost that is holding the desk
	public GameObject ghostWallCrack;
	
	// 2.6 Deactivate ghost thats holding the desk
	public GameObject ghostBlock;

	// 0. do a save function
	public override void Awake()
	{
		triggMovable = GetComponent<TriggerMovable>();
		// Slot 252 holds the saved desk x position, or "NA" when nothing was saved yet.
		String[] arr = SavedData.getSavedValue(252); // mansion_1_table_fall
		if( arr[0] != "NA")
		{
			// A saved x at or left of the boundary means the desk already fell, so it is restored
			// as fallen without replaying the animation.
			if( UnityScript.Lang.UnityBuiltins.parseFloat(arr[0]) <= leftBoundary)
			{				
				deactivateDesk();
				playerMessageHole.SetActive(false);
			}
		}
	}
	
	// 1. When the player is a ghost and walk up to the desk, it should literally fall in this order
	//  - Since this is a world trigger and the ghost cant reach it
	public override void perform()
	{
		if(!deactivated)
		{
			// The player pushes the desk left; once its x reaches -10.17 or less the fall starts.
			if( parentGO.transform.position.x <= leftBoundary)
			{
				deactivateDesk();

				// 2.7 Drop the desk is here
				parentGO.animation.Play();
				
				// 2.8 Return the player to "life"
				Player.disableInputAndCollision(true); // This is done to stop a bug where YOU CAN LEAVE POSSESION while the chest is falling
				
				// 2.9 Disable reading input
				triggMovable.readInput = false; 
				playerMessageHole.SetActive(false);
			}	
		}
	}
	
	// 2 Called in perform and in awake()
	public virtual void deactivateDesk()
	{
		// 2.1.1 Deactive script
		triggMovable.isActive = false;  
		triggMovable.possessable = false;

				// this will disable glow. ( Disappear red mark )
				triggMovable.showOrHideGlow( triggMovable.isActive );			
				
		// 2.2.1 Disable this collider
		boxCollider.enabled = false;
		
		// 2.3.1 Disable the player collider
		playerBlock.SetActive(false);
		
		// 2.6.1 Disable the ghost that is holding the desk
		ghostWallCrack.SetActive(false);
		
		// 2.7.1 Show the actual player
		ghostBlock.SetActive(true);
	
		// Must stay last so a repeated perform call cannot replay the fall.
		deactivated = true;
	}
}
