/*
 * Opens a dialog box for a character, either on the use key or, when spatiallyTriggered is set, as
 * soon as the player enters. preActivateTrigger checks the inventory for a required item and
 * records the result in haveNeededItem. activateTrigger turns the speaker, locks input,
 * instantiates the dialog prefab, fills it from localized keys built from dialogID and picks a
 * finish callback. TriggerDialog_save remembers whether the item was used or a one-time dialog was
 * shown, and Start reads that state.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerDialog : TriggerBasic {
	
	public tk2dSpriteAnimator characterSprite ;
	public string dialogID ;
	public string thumbName ;
	public bool hideSpeakerFace;
	public TriggerDialogFinished FinishDiag;
	public TriggerDialogFinished FinishDiagItemYes;
	public TriggerDialogFinished FinishDiagItemNo;
	public GameObject dialogBoxPrefab ;
	public bool spatiallyTriggered ;
	public bool showOnlyOnce ;
	public bool saveShowOnlyOnce ;
	public bool hasBeenRead;
	[HideInInspector]
	public bool haveNeededItem ;

	private GameObject dBoxObj ;
	private DialogBox dBox ;
	
	public AudioClip dialogSound  ;
	public bool faceElena  ;
	
	[HideInInspector] 
	public TriggerDialog_save saveMe ;
	
	public TriggerDialog ()
    {
		faceElena = true  ;
	}
	// Use this for initialization
	public override void Start ()
	{
		
			myButton = HandlePlayerInput.KEY_O ;
			
		if(!spatiallyTriggered)
			myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_DIALOG_START" , myButton );
			else myButtonMsg = string.Empty ;
			
			
		// ~~~~~~ test if we have showed this trigger already ( @see pickup/letter)
		saveMe = GetComponent<TriggerDialog_save>() ;
		// A saved ITEM_USED state lifts the item requirement and marks the item as held, so the
		// USEDITEM text shows from then on.
		if( saveMe.getState() == TriggerDialog_save.ITEM_USED ){
			Debug.LogWarning("ITEM USED, CHANGE DIALOG!");
			needItemToActivate = false;
			haveNeededItem = true ;
		} else if (saveMe.getState() == TriggerDialog_save.ITEM_SHOWED_ONCE )  
		if (showOnlyOnce){
			destroy();
		}
	}
	
	public override bool triggerEnter ()
	{
		if ( base.triggerEnter () ) {

			// trigger automatically, without pressin a button
			if(spatiallyTriggered)
				activateTrigger ();
			return true; // OK got in
			
			
		}
		return false ;// fail to get inside
	}
	
	public override void  activateTrigger ()
	{
		if(dialogSound){
			audio.clip = dialogSound ;
			audio.Play();
		}
		
		if (characterSprite && faceElena){
			// The speaker's x scale is made negative when the player stands at or to the right of
			// the character, and positive otherwise. Its size is kept.
			if( Player.activeFormObject.transform.position.x >= gameObject.transform.position.x ){
				characterSprite.Sprite.scale = new Vector3( -Mathf.Abs( characterSprite.Sprite.scale.x ) , 
				                                                     characterSprite.Sprite.scale.y , 
				                                                     characterSprite.Sprite.scale.z );
			}else{
				characterSprite.Sprite.scale = new Vector3( Mathf.Abs( characterSprite.Sprite.scale.x ) , 
				                                                     characterSprite.Sprite.scale.y , 
				                                                     characterSprite.Sprite.scale.z );
			}
		}
		
		Player.disableInputAndCollision( true);
		Player.changeAnimation("Idle");
		
		
		dBoxObj = UnityEngine.Object.Instantiate( dialogBoxPrefab , new Vector3(1,1,1) , Quaternion.identity ) as GameObject ;
		dBox= dBoxObj.GetComponent<DialogBox>() ;
		
		// Keys are built as DIALOG_<id>_NAME, DIALOG_<id>_TEXT and DIALOG_<id>_USEDITEM_TEXT, so a
		// dialogID of cook reads DIALOG_cook_NAME.
		dBox.dialogName.text = ScreenMessages.getFormatedMessageWithColors( "DIALOG_"+dialogID+"_NAME" );
		dBox.dialogName.Commit();
		
		if( hideSpeakerFace ) dBox.dialogThumb.SetSprite( "UNKNOWN" );
		else dBox.dialogThumb.SetSprite( thumbName );
		
		if( !haveNeededItem ) 
			dBox.dialogWholeText = ScreenMessages.getFormatedMessageWithColors( "DIALOG_"+dialogID+"_TEXT" );
			else dBox.dialogWholeText = ScreenMessages.getFormatedMessageWithColors( "DIALOG_"+dialogID+"_USEDITEM_TEXT" );
        
        // Dialogs without an item requirement use FinishDiag. With a requirement, the held item
        // selects FinishDiagItemYes and a missing item selects FinishDiagItemNo.
        if(needItemToActivate )
		if(  haveNeededItem){ // bought items
			dBox.onDialogFinished = FinishDiagItemYes;
			hasBeenRead = false;
			// ITEM_USED is saved only while no state has been stored yet.
			if( saveMe && string.IsNullOrEmpty( saveMe.getState() ) ){ // only first time
				Debug.LogWarning("ITEM USED, SWITCHING SAVEDDATE!");
				saveMe.saveState( TriggerDialog_save.ITEM_USED );
			}
		} else{ // pressed x
			dBox.onDialogFinished = FinishDiagItemNo;
		} else 
			dBox.onDialogFinished = FinishDiag;
		
		dBox.haveNeededItem = haveNeededItem ;
		dBox.hasBeenRead = hasBeenRead ;
		// The box has already received the earlier value, so only the first showing passes false.
		hasBeenRead = true ;
		// A one-time dialog can save ITEM_SHOWED_ONCE before it is destroyed. Start then destroys
		// it on later loads.
		if(showOnlyOnce){
			if( saveShowOnlyOnce )
				saveMe.saveState( TriggerDialog_save.ITEM_SHOWED_ONCE );
			destroy();
		}
		deactivateTrigger() ; // must be for each dialog, can super OR this
	}
	
	public override void  preActivateTrigger ()
	{
		if(needItemToActivate ){
			// The item counts as held if the inventory has it or if it was granted earlier, for
			// example through a saved ITEM_USED state.
			if (  Inventory.getInvItem( itemUsedToActivate ) || haveNeededItem )   {
				if( itemSoundWhenYesItem ){
					audio.clip = itemSoundWhenYesItem ;
					audio.Play();
				}
				haveNeededItem = true ;
			}else {
				if( itemSoundWhenNoItem ){
				audio.clip = itemSoundWhenNoItem ;
				audio.Play();
				}
				haveNeededItem = false ;
			}
		}
		activateTrigger();
	}
}
