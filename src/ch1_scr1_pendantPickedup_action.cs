/*
 * This undoes what the linked pendant action set: it puts the two layers back on the light,
 * reactivates crawl and shake, silences the tunnel message and locks input. After 2.7 seconds it
 * shows the inventory instruction and makes the inventory button glow; Update then waits for Y to
 * open the inventory and hide the instruction.
 */
using System.Collections;
using UnityEngine;
[System.Serializable]
public class ch1_scr1_pendantPickedup_action : WW_Game_Action
{
	public ch1_scr1_pendant_action linkToAction;
	public TriggerMessage useInventory;
	
	private bool turnOn;

	public ch1_scr1_pendantPickedup_action() : base()
	{
	}
	public override void perform()
	{
		Player.disableInputAndCollision(true);
		// ORing in each layer's bit adds it back to the light's culling mask, and repeating this
		// is harmless.
		linkToAction.mainLight.cullingMask |= 1 << LayerMask.NameToLayer("PlayerOnly");
		linkToAction.mainLight.cullingMask |= 1 << LayerMask.NameToLayer("text_mid");
		linkToAction.crawlTrig.isActive = true;
		linkToAction.shakeTrig.isActive = true;
		linkToAction.tunnelMessage.isActive = false;
		StartCoroutine(howToUseInventory());
		
		Player.inputDisabled = true;
	}

	public virtual IEnumerator howToUseInventory()
	{
		yield return new WaitForSeconds(2.7f);
		useInventory.activateTrigger();
		turnOn = true;
		ScreenMessages.showInstruction(useInventory, true);
		var virt = HandlePlayerInput.Current.VirtualController.GetComponent(typeof(VirtualController)) as VirtualController;
		virt.InventoryButton.ShowGlow();
	}

	public override void Update()
	{
		if (turnOn && HandlePlayerInput.CURRENT_BUTTON_DOWN == HandlePlayerInput.KEY_Y)
		{
			turnOn = false;
			Player.disableInputAndCollision(true);
			Inventory.makeVisible(true);
			Player.changeAnimation("Idle");
			ScreenMessages.showInstruction(useInventory, false);
		}
	}
}
