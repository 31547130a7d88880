/*
 * Moves this object down to y -7 at start unless both the FLOWER1 and FLOWER2 inventory lookups
 * succeed; failing either lookup is enough to move it.
 */
using System;

[System.Serializable]
public class ch2_garden_buford_showup : UnityEngine.MonoBehaviour
{
	
	public virtual void  Start()
	{
		if (!Inventory.getInvItem(ItemPickup.itemType.FLOWER1.ToString(), true) || !Inventory.getInvItem(ItemPickup.itemType.FLOWER2.ToString(), true))
		{
			int hiddenY = -7;
			UnityEngine.Vector3 position = transform.position;
			position.y = hiddenY;
			transform.position = position;
		}
	}
	
	
	public virtual void  Update()
	{
	}
}
