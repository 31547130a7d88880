/*
 * Restores and completes the bench puzzle. Awake reads save slot 441: a missing record ("NA")
 * gives the glow its starting offset and 344° tilt; otherwise a first field of "y" straightens the
 * sprite, and a second field of "y" puts the bench straight into its placed state. perform places
 * the bench once its parent's x is at most 1.8, then releases the player, plays the parent
 * animation and saves "placed". benchPlaced is the shared end state for both paths.
 */
using System;
using System.Linq;

[System.Serializable]
public class ch2_garden_bench_fill_area : WW_Game_Action
{
	public UnityEngine.GameObject parentObj;
	public UnityEngine.BoxCollider colliderToTurnOff;
	public UnityEngine.GameObject glowToRotate;
	public UnityEngine.GameObject playerWalkBlock;
	public UnityEngine.GameObject spriteLink;
	private bool played;
	private TriggerMovable triggMovable;
	
	public override void  Awake()
	{
		triggMovable = GetComponent<TriggerMovable>();
		string[] savedValue = SavedData.getSavedValue(441);
		if (!(savedValue[0] == "NA"))
		{
			if (savedValue[0] == "y")
			{
				int angleZ = 0;
				UnityEngine.Vector3 spriteAngles = spriteLink.transform.localEulerAngles;
				spriteAngles.z = angleZ;
				spriteLink.transform.localEulerAngles = spriteAngles;
			}
			// A record may hold only one field; the length check keeps index 1 from being read
			// when it is absent.
			if (savedValue.Count() > 1)
			{
				if (savedValue[1] == "y")
				{
					benchPlaced();
				}
			}
		}
		else
		{
			float glowX = 0.045f;
			UnityEngine.Vector3 glowPosX = glowToRotate.transform.localPosition;
			glowPosX.x = glowX;
			glowToRotate.transform.localPosition = glowPosX;
			float glowY = 0.156f;
			UnityEngine.Vector3 glowPosY = glowToRotate.transform.localPosition;
			glowPosY.y = glowY;
			glowToRotate.transform.localPosition = glowPosY;
			int glowAngleZ = 344;
			UnityEngine.Vector3 glowAngles = glowToRotate.transform.localEulerAngles;
			glowAngles.z = glowAngleZ;
			glowToRotate.transform.localEulerAngles = glowAngles;
		}
	}
	
	
	public override void  perform()
	{
		if (!(parentObj.transform.position.x > 1.8f))
		{
			// benchPlaced also sets played during Awake, so a bench restored as placed ignores
			// perform.
			if (!played)
			{
				benchPlaced();
				triggMovable.leavePossessedItem(false);
				Player.disableInputAndCollision(false);
				parentObj.animation.Play();
				GetComponent<SavedData>().dispatchEvent("placed");
			}
		}
	}
	
	
	public virtual void  benchPlaced()
	{
		played = true;
		colliderToTurnOff.enabled = false;
		// Snaps the parent to exactly x 1.8, the threshold perform tests, whether it got there by
		// being moved or by loading.
		float placedX = 1.8f;
		UnityEngine.Vector3 parentPos = parentObj.transform.position;
		parentPos.x = placedX;
		parentObj.transform.position = parentPos;
		triggMovable.isActive = false;
		triggMovable.possessable = false;
		triggMovable.Start();
		playerWalkBlock.SetActive(false);
	}
}
