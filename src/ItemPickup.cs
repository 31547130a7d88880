/*
 * Lets an item in the world be picked up by the human form or possessed and steered by the ghost,
 * building on TriggerPossess. Start builds every prompt from the enum name, so each itemType needs
 * matching INV_ITEM_ message keys. On pickup the item goes into Inventory and a picture popup
 * appears. Its SavedData component is sent "done" so a reload hides it. The parent is hidden once
 * the pickup sound ends. A nonzero noteIDWhenPickedUp also opens a note window 2.5 seconds after
 * pickup or possession.
 */
using UnityEngine;
using System.Collections;

public class ItemPickup : TriggerPossess {
	/// <summary>
	/// Each name is used as written in message keys and in the InvItem..._big sprite name; NA skips
	/// the near-item and picked-up prompts.
	/// </summary>
	public enum itemType {
		CANDLE, KEYBRASS, KEYCRESCENT, BELL, CROWBAR, BUCKET, PEN, SHOVEL, LEATHERTUBE, SHEETMUSIC, FLYINGHAWK, PENDANT, FHBONES, BLOODYSHIRT, KEYBLOODY, FLOWER1, FLOWER2, FLOWER3, FLOWERBOUQUET, KEYGARDEN, KEYFOYER, KEYTROPHY, WORTHAMNOTE, KEYINSIDECONV, LOVELETTER, WORTHAMRING, BLOODYKNIFE, KEYCONSERVATORY, SUICIDENOTE, GARTER, TELESCOPE,
		KNIGHTWEAPON1, KNIGHTWEAPON2, KNIGHTWEAPON3, KNIGHTWEAPON4, KNIGHTWEAPON5, KNIGHTWEAPON6, KNIGHTWEAPON7, KNIGHTWEAPON8, KNIGHTWEAPON9, NA
	};
	
	public itemType selectedInvItem = itemType.KEYBRASS;
	[HideInInspector]
	public GameObject linkToAnimation;
	[HideInInspector]
	public string selectedItemID;
	string textDetails = "iitem details. This item will help you solve the game..";
	public Animation animationLink;
	int itmRotation;
	
	public bool rotatable = false;
	public WW_Game_Action actionAfterPickup;

	
	//note?
	public int noteIDWhenPickedUp;
	public GameObject linkToNewEntryPrefab;
	
	
	public override void Start() {
		cameraFollowObj = transform.parent.gameObject;
	
		base.Start ();
		// camera should only follow the ghost element
	
		myButton = HandlePlayerInput.KEY_O;

		selectedItemID = selectedInvItem.ToString();

		if(selectedInvItem != itemType.NA ) {
			msgHuman = ScreenMessages.getFormatedMessageWithColors ("INV_ITEM_"+selectedItemID+"_NEARITEM", myButton);
			msgHumanUse = ScreenMessages.getFormatedMessageWithColors ("INV_ITEM_"+selectedItemID+"_PICKEDUP");
		}
		msgWhilePossesed = ScreenMessages.getFormatedMessageWithColors ("INV_ITEM_"+selectedItemID+"_HOWTOUSE");
		msgGhost = ScreenMessages.getFormatedMessageWithColors ("INV_ITEM_"+selectedItemID+"_NEARITEM_GHOST", myButton);
		
	}
	
	public override void humanUsesItem () {
		// The wait runs on Elena: this object goes inactive before the note would open.
		Player.humanFormObject.GetComponent<Player>().StartCoroutine(readAttachedNote());
		
		if(actionAfterPickup)
			actionAfterPickup.perform();
		
		audioSourceLink.Play();
		
		// The popup spawns at (-100,-100,-100) and is then filled with the item's name message and
		// its big sprite.
		GameObject go = Instantiate(Inventory.itemUsedPrefab, new Vector3(-100,-100,-100), Quaternion.identity) as GameObject;
		itemUsedPrefab itemPicture = go.GetComponent<itemUsedPrefab>();
		itemPicture.itemName.text = ScreenMessages.getFormatedMessageWithColors("INV_ITEM_"+selectedItemID+"_NAME");
		itemPicture.itemName.Commit();
		itemPicture.itemSprite.SetSprite("InvItem"+selectedInvItem.ToString()+"_big");
	
		Inventory.addInvItem(selectedItemID);
		
		gameObject.GetComponent<SavedData>().dispatchEvent("done"); // remember that it was picked up
		
		base.destroy();
		
		animationLink.gameObject.SetActive(false);
		
		if(references.Length > 0)
			references[0].SetActive(false);
			
		// Hiding the parent waits for the pickup sound: a 2 s clip hides it 2.5 s later, and with
		// no clip it is hidden at once.
		if(audioSourceLink.clip)
			Invoke("destroy", audioSourceLink.clip.length + 0.5f);
		else destroy();
	}
	
	/// <summary>
	/// Deactivates the parent rather than this object, as ItemPickup_save also does on load, so the
	/// whole item disappears.
	/// </summary>
	public override void destroy (){
		transform.parent.gameObject.SetActive(false);
	}
	
	public override void possessItem () {
		StartCoroutine(readAttachedNote());
		base.possessItem();
		
		animationLink.Play();
	}

	public override void whilePossessed () {
		// Ghost input sets the parent's rigidbody velocity to a fixed 0.5 per axis; left wins over
		// right, up wins over down, and z is kept.
		Vector3 velocity = transform.parent.gameObject.rigidbody.velocity;
		
		if( HandlePlayerInput.FORCE_LEFT_GHOST != 0)
			velocity.x = -0.5f;
		else if( HandlePlayerInput.FORCE_RIGHT_GHOST != 0)
			velocity.x = 0.5f;
		else velocity.x = 0;
		
		if( HandlePlayerInput.FORCE_UP_GHOST != 0)
			velocity.y = 0.5f;
		else if( HandlePlayerInput.FORCE_DOWN_GHOST != 0)
			velocity.y = -0.5f;
		else velocity.y = 0;
		
		transform.parent.gameObject.rigidbody.velocity = velocity;
		
		base.whilePossessed();
	}
	
	//note
    public virtual IEnumerator readAttachedNote() {
		// A zero ID means no note is attached, so nothing is shown.
		if(noteIDWhenPickedUp == 0) yield break;

        yield return new WaitForSeconds(2.5f);
        showNoteWindow();
    }
	
	public virtual void showNoteWindow() {	
		GameObject go = Instantiate(linkToNewEntryPrefab, new Vector3(1,1,1), Quaternion.identity) as GameObject;
		NewEntryBox newEntryBox = go.GetComponent<NewEntryBox>();
		// Without GameData.Current the box still spawns, but the note is neither typed nor saved.
		if(GameData.Current) {
			newEntryBox.typeOfEntry = NewEntryBox.ENTRY_NOTE;
			GameData.Current.SaveNote(noteIDWhenPickedUp);
		}
	}
}
