/*
 * When the garden door is used, leaves and sound play and the weather and player are both set to
 * scared. Three seconds later the bouquet pickup is used and the three flowers are taken from the
 * inventory. After ten more seconds this object is deactivated.
 */
using UnityEngine;
using System.Collections;

public class ch2_garden_dig : TriggerDoorUse {

	public ParticleSystem leaves;
	public AudioSource leavesSound;
	public weather_garden weatherSystem;
	public ItemPickup bouqeutItem;
	
	public override void useDoor(){
		leaves.Play(true);
		leavesSound.Play();
		weatherSystem.scareOn(true);
		Player.isScared = true;
		StartCoroutine(waitBeforeGivingMeBouqeut());
	}
	
	public virtual IEnumerator waitBeforeGivingMeBouqeut() {
	
		yield return new WaitForSeconds ( 3f );
		bouqeutItem.humanUsesItem();
		// The pickup has added the bouquet; the three flowers are taken out.
		Inventory.getInvItem(ItemPickup.itemType.FLOWER1.ToString(), false, true);
		Inventory.getInvItem(ItemPickup.itemType.FLOWER2.ToString(), false, true);
		Inventory.getInvItem(ItemPickup.itemType.FLOWER3.ToString(), false, true);
		Debug.Log("invoking in 3");
		yield return new WaitForSeconds ( 10 );	
		// Deactivating the object also ends this coroutine, because it runs on this MonoBehaviour.
		gameObject.SetActive(false);


	
	
	}
}
