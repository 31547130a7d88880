/*
 * A trigger with no button prompt that is active only when saved slot 12 holds something other
 * than "NA". On entry it sets the active flag of both fog elements to makeFowActive.
 */
using UnityEngine;

[System.Serializable]
public class Ch1_scr2_fow_crypt : TriggerBasic
{
	public bool makeFowActive;
	public FogOfWar_element fowLink;
	public FogOfWar_element fowLinkRoom;

	public Ch1_scr2_fow_crypt() : base()
	{
	}
	public override void Start()
	{
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		myButtonMsg = string.Empty;
		if (SavedData.getSavedValue(12)[0] != "NA")
			isActive = true;
		else
			isActive = false;
	}
	public override bool triggerEnter()
	{
		if (base.triggerEnter())
		{
			fowLink.isActive = makeFowActive;
			fowLinkRoom.isActive = makeFowActive;
			return true;
		}
		return false;
	}
}
