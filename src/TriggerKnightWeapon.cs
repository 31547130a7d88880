/*
 * Controls a weapon slot that must hold an item before the linked knight puzzle can be used.
 * disableWeaponEnablePuzzle moves activity between this slot and the puzzle. When no item is
 * needed, the slot hands over at once. Otherwise, entry checks the inventory to choose a message,
 * and activation places the item, shows its sprite and hands over.
 */
using UnityEngine;

[System.Serializable]
public class TriggerKnightWeapon : TriggerBasic
{

	public TriggerKnightPuzzle linkToKnightPuzzle; 
	public tk2dSprite linkToWeaponSprite;
	public tk2dSprite weaponSprite;
	
	private bool justPlacedWeapon;
	
	public override void Start ()
	{
		if (needItemToActivate == false)
		{
			disableWeaponEnablePuzzle(true);
		}
		else
		{
			weaponSprite.spriteId = weaponSprite.GetSpriteIdByName("KNIGHTWEAPON0");
			disableWeaponEnablePuzzle(false);
			itemMsgWhenNoItem = ScreenMessages.getFormatedMessageWithColors("TRIGGER_KNIGHTPUZZLE_NO_WEAPON_INSPECTED");
		}
	}
	
	public virtual void disableWeaponEnablePuzzle ( bool flag )
	{
		Debug.Log(":TRIGGERS disableWeaponEnablePuzzle..."+flag);
		// After this call exactly one of the slot and the puzzle is active, and handing over also
		// unregisters the slot from the active trigger list.
		this.isActive = !flag;
		linkToKnightPuzzle.isActive = flag;
		
		if (flag)
			WW_ManageTriggersEvents.linkToInstance.unregisterActiveTrigger(this);
	}
	
	public override bool triggerEnter()
	{
		bool result=false;
		
		if (triggerEntered == false)
		{
			if (needItemToActivate == false)
			{
				disableWeaponEnablePuzzle(true);
				result = true;
				return result;
			}
			else
			{
				// Entering the slot turns the puzzle off until the weapon has been placed.
				linkToKnightPuzzle.isActive = false;
				if (Inventory.getInvItem(itemUsedToActivate, true)==true)
				{
					playInspectAnimation = false;
					myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_KNIGHTPUZZLE_YES_WEAPON", myButton);
					justPlacedWeapon = true;
				}
				else
				{
					playInspectAnimation = true;
					myButtonMsg = ScreenMessages.getFormatedMessageWithColors("TRIGGER_KNIGHTPUZZLE_NO_WEAPON_INSPECT", myButton);
				}
				disableWeaponEnablePuzzle(false);
				result = base.triggerEnter();
			}
		}
		
		return result ;
	}
	
	public override void preActivateTrigger ()
	{
		doPlayInspectAnimation ();
		activateTrigger ();
	}
	
	public override void activateTrigger ()
	{		
		if (justPlacedWeapon)
		{
			Inventory.getInvItem(itemUsedToActivate);
			// The sprite is looked up by using the item's name as a string.
			weaponSprite.spriteId = weaponSprite.GetSpriteIdByName(""+itemUsedToActivate);
			disableWeaponEnablePuzzle(true);
			if (itemSoundWhenYesItem)
			{
				audio.clip = itemSoundWhenYesItem;
				audio.Play();
			}
		}
		else
		{
			ScreenMessages.showShortMessage(itemMsgWhenNoItem);
			if (itemSoundWhenNoItem)
			{
				audio.clip = itemSoundWhenNoItem;
				audio.Play();
			}
		}		
	}
}
