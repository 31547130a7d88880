/*
 * Switches the player's footstep surface as the player leaves the trigger. The side the human form
 * ends up on selects groundLeft or groundRight, which is stored as an int in
 * Player.floorSoundType.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerFloorSound : TriggerBasic {
	
	public groundType groundLeft ;
	public groundType groundRight;
	
	public object[] myClips ;
	public TriggerFloorSound ()
    {
		groundLeft = groundType.Stone ;
		groundRight = groundType.Indoor ;
		}
	// Use this for initialization
	public override void  Start ()
	{
		myButton = HandlePlayerInput.KEY_TRIGGER_NA;
		
		// Every AudioClip under a Resources folder path Sounds/Footsteps is loaded into myClips at
		// start.
		myClips = Resources.LoadAll("Sounds/Footsteps", typeof(AudioClip) );
	}

    public override bool triggerExit()
    {
        if (base.triggerExit()){
            Debug.Log(":TRIGGERS Changing floor sound... [" + Player.humanFormObject.transform.position.x + "] [" + transform.position.x + "]");
            // A position exactly at the trigger's x counts as the right side.
            if (Player.humanFormObject.transform.position.x < transform.position.x)
                Player.floorSoundType = (int)groundLeft;
            else
                Player.floorSoundType = (int)groundRight;
            return true;
		}return false ;
	}
	
    public override bool triggerEnter()
    {
        // Entry only sets the flag. The first call returns true, and later calls return false
        // while the player is still inside.
        if (!triggerEntered){
            triggerEntered = true;
            Debug.Log("(+)triggerEnter" + " (" + this.GetType().ToString() + ")");
            return true;
            }
        return false;
    }

	[Serializable]
	public enum groundType
{
		/// <summary>
		/// Stone, Indoor and Grass cast to 0, 1 and 2 when stored in floorSoundType.
		/// </summary>
		Stone ,
		Indoor ,
		Grass ,
	}
}
